/// <summary>
/// Discard ignores its text, giving callers a logger that records nothing.
/// </summary>
internal class NullLogger
{
	public static void Discard(string text)
	{
	}
}
