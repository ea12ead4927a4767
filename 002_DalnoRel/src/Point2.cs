/// <summary>
/// Holds two integer coordinates in mutable fields; the default value is (0, 0).
/// </summary>
internal struct Point2
{
    public int X;
    public int Y;
}
