/// <summary>
/// Three positional priority levels valued zero to two; First is the default.
/// </summary>
internal enum PriorityLevel
{
    First,
    Second,
    Third
}
