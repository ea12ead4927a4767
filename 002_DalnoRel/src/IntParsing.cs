/// <summary>
/// Returns int.Parse of the text, or the default on null, malformed or overflowing input.
/// </summary>
internal static class IntParsing
{
	public static int ParseOrDefault(string str, int defaultValue)
	{
		try
		{
			return int.Parse(str);
		}
		catch
		{
			return defaultValue;
		}
	}
}
