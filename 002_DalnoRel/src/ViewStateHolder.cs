/// <summary>
/// An internal class declared with no members, so it holds no state.
/// </summary>
internal class ViewStateHolder
{
}
