/// <summary>
/// Holds a two-valued switch state; Off is zero and therefore the default.
/// </summary>
internal enum ToggleState
{
    Off,
    On
}
