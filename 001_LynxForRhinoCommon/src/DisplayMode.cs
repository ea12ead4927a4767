/// <summary>
/// Nine positional modes valued zero through eight; an unassigned field defaults to First.
/// </summary>
internal enum DisplayMode
{
    First,
    Second,
    Third,
    Fourth,
    Fifth,
    Sixth,
    Seventh,
    Eighth,
    Ninth
}
