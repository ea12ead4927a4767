/// <summary>
/// Five positional view states valued zero through four; First is the default.
/// </summary>
internal enum ViewState
{
    First,
    Second,
    Third,
    Fourth,
    Fifth
}
