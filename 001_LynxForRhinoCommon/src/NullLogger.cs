/// <summary>
/// Logger that discards messages.
/// </summary>
internal class NullLogger
{
	/// <summary>
	/// Discards a message.
	/// </summary>
	/// <param name="message">The message.</param>
	public static void Log(string message)
	{
	}
}
