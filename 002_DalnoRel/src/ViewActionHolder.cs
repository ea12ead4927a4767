/// <summary>
/// Declares an internal class with no members, fields or behavior.
/// </summary>
internal class ViewActionHolder
{
}
