/// <summary>
/// Names page loading states; Idle is zero, so a new value starts Idle.
/// </summary>
internal enum PageState
{
    Idle,
    Loading,
    Loaded,
    Failed,
    Cancelled
}
