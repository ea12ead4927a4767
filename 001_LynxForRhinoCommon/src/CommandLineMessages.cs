/// <summary>
/// Command line messages.
/// </summary>
internal class CommandLineMessages
{
	public const string NothingSelected = "Nothing selected.";
}
