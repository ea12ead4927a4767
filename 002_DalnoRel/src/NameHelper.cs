/*
 * String helpers that build dotted qualified names and split text into lowercase keyword lists.
 */
using System;
using System.Collections.Generic;

internal static class NameHelper
{
	public static string QualifyName(string name, string withText)
	{
		if (string.IsNullOrEmpty(name))
		{
			return null;
		}

		string text = GetLegalText(withText);
		if (string.IsNullOrEmpty(text))
		{
			return name;
		}

		// Example: the name "Sun" with "A__B" gives "A.B.Sun", and an empty prefix returns the
		// name alone.
		return text + "." + name;
	}

	public static List<string> SplitKeywords(string text)
	{
		//Error.
		if (string.IsNullOrEmpty(text))
		{
			return new List<string>();
		}

		//Remove empty items.
		string[] words = text.Split(new char[] { ' ', ',', ':' });
		System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
		foreach (string item in words)
		{
			//Not string empty or null.
			if (item.Trim() != "")
			{
				list.Add(item.ToLower());
			}
		}

		return list;
	}

	#region Private members...

	private static string GetLegalText(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}

		return text.Replace("__", ".");
	}

	#endregion Private members...
}
