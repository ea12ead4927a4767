/// <summary>
/// Value type of two public integer fields, copied whole on assignment.
/// </summary>
internal struct IntPair
{
    public int First;
    public int Second;
}
