/// <summary>
/// Two-valued option where First is zero and therefore the default.
/// </summary>
internal enum ToggleOption
{
    First,
    Second
}
