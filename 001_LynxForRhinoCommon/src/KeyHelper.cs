using System;
using System.Collections.Generic;

/// <summary>
/// Command keys and tags.
/// </summary>
static internal class KeyHelper
{
	/// <summary>
	/// Builds a key from a name and a namespace.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="nameSpace">The namespace.</param>
	/// <returns>The key.</returns>
	public static string BuildKey(string name, string nameSpace)
	{
		// Without a name there is no key. Null is returned here, and GetKeySafe maps it to an
		// empty string.
		if (string.IsNullOrEmpty(name))
			return null;

		var sNamespace = ToNamespace(nameSpace);

		if (string.IsNullOrEmpty(sNamespace))
			return name;

		// Example: name "Save" with namespace "Ly__File" gives "Ly.File.Save".
		return $"{sNamespace}.{name}";
	}

	/// <summary>
	/// Splits a text into lower case tags.
	/// </summary>
	/// <param name="text">The text.</param>
	/// <returns>The tags.</returns>
	public static List<string> SplitTags(string text)
	{
		if (string.IsNullOrEmpty(text))
			return new List<string>();

		// Repeated separators leave empty entries, which are skipped below. Example: "Foo,
		// bar:Baz" gives foo, bar and baz.
		string[] strings = text.Split(new char[] { ' ', ',', ':' });
		var aliases = new List<string>();
		foreach (string s in strings)
		{
			if (s.Trim() == "") continue;
			string lower = s.ToLower();
			aliases.Add(lower);
		}
		return aliases;
	}

	/// <summary>
	/// Converts a namespace written with double underscores to dotted form.
	/// </summary>
	/// <param name="nameSpace">The namespace.</param>
	/// <returns>The dotted namespace.</returns>
	private static string ToNamespace(string nameSpace)
	{
		if (string.IsNullOrEmpty(nameSpace))
			return string.Empty;

		// Replacement runs left to right, so "a___b" gives "a._b".
		return nameSpace.Replace("__", ".");
	}
}
