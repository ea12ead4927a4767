/// <summary>
/// Command line messages.
/// </summary>
internal class Messages2
{
	public const string NothingSelected = "Nothing selected.";
}
