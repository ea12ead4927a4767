/// <summary>
/// Integer parsing.
/// </summary>
static internal class IntParser
{
	/// <summary>
	/// Parses an integer or returns a default value.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <returns>The parsed value or the default value.</returns>
	public static int ParseIntOrDefault(string text, int defaultValue)
	{
		// Null, non-numeric and out-of-range text all make int.Parse throw, so each returns
		// defaultValue.
		try { return int.Parse(text); }
		catch { return defaultValue; }
	}
}
