/*
 * Turns translation keys and command states into status text for the user, reading the shared
 * Translator.Strings table that Initialize fills. Until a loader has run, every key comes back as
 * its enum name.
 */
using GalneRa.Constants;
using System;

internal class CommandMessages
{
	/// <summary>
	/// Only the first load takes effect, because each loader returns early once Strings is set; a
	/// later call with another language keeps the first table.
	/// </summary>
	public static void Initialize(Language language = Language.English)
	{
		switch (language)
		{
			case Language.English:
				Translator.LoadEnglish();
				break;
			case Language.Spanish:
				Translator.LoadSpanish();
				break;
			default:
				break;
		}
	}

	public static string Translate(Translator.ETranslation translation)
	{
		string value;
		// When Strings is null or lacks the key, the enum name itself is returned, for example
		// "Command_Ok" under the Spanish table.
		if (Translator.Strings?.TryGetValue(translation.ToString(), out value) ?? false)
		{
			return Translator.Strings[translation.ToString()];
		}

		return translation.ToString();
	}

	public static string TranslateWithState(Translator.ETranslation translation, ECommandState commandResult)
	{
		return FormatResult(Translate(translation), commandResult);
	}

	/// <summary>
	/// Example with the English table: Success with "Save" gives "Save command finished
	/// successfully", and Failure gives "error in Save command". Processing ignores the text, and
	/// Nothing returns null.
	/// </summary>
	public static string FormatResult(string text, ECommandState commandResult)
	{
		switch (commandResult)
		{
			case ECommandState.Success:
				return Join(" ", text, Translate(Translator.ETranslation.Command_Ok));
			case ECommandState.Processing:
				return Translate(Translator.ETranslation.Processing);
			case ECommandState.Cancel:
				return Join(" ", text, Translate(Translator.ETranslation.Command_CancelledByUser));
			case ECommandState.IncorrectParameter:
				return Join(" ", text + ":", Translate(Translator.ETranslation.Command_IncorrectParameter));
			case ECommandState.Failure:
				return Join(" ", Translate(Translator.ETranslation.errorEn), text, Translate(Translator.ETranslation.command));
			case ECommandState.NotLicense:
				return "Beta expired. Please download the last Beta version from solar-tool.example";

			case ECommandState.Nothing:
				return null;
			default:
				return null;
		}
	}

	public static string Join(string separator, params string[] parts)
	{
		string result = "";
		foreach (string item in parts)
		{
			result += separator + item;
		}

		// Each part is prefixed with the separator, and TrimStart then strips the leading
		// whitespace, so the first separator goes along with any leading spaces of the first part.
		return result.TrimStart();
	}
}
