/// <summary>
/// Six positional steps valued zero through five; an unassigned field defaults to First.
/// </summary>
internal enum SequenceStep
{
    First,
    Second,
    Third,
    Fourth,
    Fifth,
    Sixth
}
