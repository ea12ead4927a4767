using System;
using System.Linq;
using GalneRa.Constants;

/// <summary>
/// Translated messages.
/// </summary>
internal class Messages
{
	/// <summary>
	/// Loads the translations of a language.
	/// </summary>
	/// <param name="language">The language.</param>
	public static void LoadLanguage(StartupStage language = StartupStage.Ing)
	{
		// Any stage other than Esp loads English. Both loaders return early once translations
		// exist, so the first language loaded stays.
		if (language == StartupStage.Esp)
			TranslationStore.LoadSpanish();
		else
			TranslationStore.LoadEnglish();
	}

	/// <summary>
	/// Translates a key.
	/// </summary>
	/// <param name="translation">The translation key.</param>
	/// <returns>The translated text, or the key when there is none.</returns>
	public static string Translate(TranslationStore.ETranslation translation)
	{
		string dictionaryValue;
		// Null Translations counts as a miss, and the enum name is returned instead.
		if (TranslationStore.Translations?.TryGetValue(translation.ToString(), out dictionaryValue) == true)
		{
			return TranslationStore.Translations[translation.ToString()];
		}

		return translation.ToString();
	}

	/// <summary>
	/// Translates a key and formats it with the command state.
	/// </summary>
	/// <param name="translation">The translation key.</param>
	/// <param name="state">The command state.</param>
	/// <returns>The formatted text.</returns>
	public static string TranslateCommand(TranslationStore.ETranslation translation, ECommandState state)
	{
		return FormatCommandResult(Translate(translation), state);
	}

	/// <summary>
	/// Formats a command text with the command state.
	/// </summary>
	/// <param name="command">The command text.</param>
	/// <param name="state">The command state.</param>
	/// <returns>The formatted text.</returns>
	public static string FormatCommandResult(string command, ECommandState state)
	{
		switch (state)
		{
			case ECommandState.Success:
				// With English loaded, "Save" gives "Save command finished successfully".
				return JoinWithSeparator(" ", command, Translate(TranslationStore.ETranslation.Command_Ok));
			case ECommandState.Processing:
				return Translate(TranslationStore.ETranslation.Processing);
			case ECommandState.Cancel:
				return JoinWithSeparator(" ", command, Translate(TranslationStore.ETranslation.Command_CancelledByUser));
			case ECommandState.IncorrectParameter:
				// The colon attaches to the command text. Example: "Save: incorrect parameters".
				return JoinWithSeparator(" ", command + ":", Translate(TranslationStore.ETranslation.Command_IncorrectParameter));
			case ECommandState.Failure:
				// Reads as "error in Save command" with English loaded.
				return JoinWithSeparator(" ", Translate(TranslationStore.ETranslation.errorEn), command, Translate(TranslationStore.ETranslation.command));
			case ECommandState.NotLicense:
				return $"Beta expired. Please download the last Beta version from shop.example";
			// Nothing and any state not listed give null.
			case ECommandState.Nothing:
				break;
		}
		return null;
	}

	/// <summary>
	/// Joins texts with a separator.
	/// </summary>
	/// <param name="separator">The separator.</param>
	/// <param name="texts">The texts.</param>
	/// <returns>The joined text.</returns>
	public static string JoinWithSeparator(string separator, params string[] texts)
	{
		string result = "";
		for (int i = 0; i < texts.Length; i++)
		{
			// Every text is prefixed by the separator. TrimStart removes only whitespace, so only
			// a space separator disappears from the front. Example: " ", "a", "b" gives "a b".
			result += $"{separator}{texts[i]}";
		}
		return result.TrimStart();
	}
}
