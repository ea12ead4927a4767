/// <summary>
/// The panel's view model; the panel holds no data of its own.
/// </summary>
internal class EmptyHolder
{
}
