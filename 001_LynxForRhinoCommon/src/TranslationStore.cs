/*
 * Holds one shared key-to-text dictionary that Messages.Translate reads, keyed by the names of the
 * ETranslation members. LoadEnglish or LoadSpanish fills it. The first loader to run creates the
 * dictionary, and any later call to either loader returns at once, so the language stays fixed
 * unless Translations is set back to null. A key missing from the loaded table makes
 * Messages.Translate return the member name itself. That happens, for example, for test, fontSize
 * and the ly members, which neither loader adds.
 */
using System.Collections.Generic;
using GalneRa.Constants;

/// <summary>
/// Translation texts.
/// </summary>
static internal class TranslationStore
{
	/// <summary>
	/// Backing store of the translations.
	/// </summary>
	private static Dictionary<string, string> translations;

	/// <summary>
	/// Loaded translations by key.
	/// </summary>
	public static Dictionary<string, string> Translations { get { return translations; } set { translations = value; } }

	/// <summary>
	/// Translation keys.
	/// </summary>
	public enum ETranslation
	{
		/// <summary>
		/// command.
		/// </summary>
		command = 0,
		///<inheritdoc cref="command"/>
		Command_Ok = 1,
		///<inheritdoc cref="command"/>
		Command_CancelledByUser = 2,
		///<inheritdoc cref="command"/>
		Command_IncorrectParameter = 3,
		///<inheritdoc cref="command"/>
		Command_Error = 4,
		///<inheritdoc cref="command"/>
		Comando_Desconocido_EscribeAyudaYPulsaEnter = 5,
		///<inheritdoc cref="command"/>
		error = 6,
		///<inheritdoc cref="command"/>
		errorEn = 7,
		///<inheritdoc cref="command"/>
		errorDesconocido = 8,
		///<inheritdoc cref="command"/>
		NotLynxLicenseActivated = 9,
		///<inheritdoc cref="command"/>
		test = 10,
		///<inheritdoc cref="command"/>
		fontSize = 11,
		///<inheritdoc cref="command"/>
		lyAddVerticalPlane = 12,
		///<inheritdoc cref="command"/>
		lyHardwareId = 13,
		///<inheritdoc cref="command"/>
		lyUpdateSun = 14,
		///<inheritdoc cref="command"/>
		lyScreenCapture = 15,
		///<inheritdoc cref="command"/>
		lyViewCaptureLynxToRhino = 16,
		///<inheritdoc cref="command"/>
		lyViewCaptureRhinoToLynx = 17,
		///<inheritdoc cref="command"/>
		lySaveFile = 18,
		///<inheritdoc cref="command"/>
		lyExportFile = 19,
		///<inheritdoc cref="command"/>
		lyImportFile = 20,
		///<inheritdoc cref="command"/>
		lyExportImage = 21,
		///<inheritdoc cref="command"/>
		lyImportImage = 22,
		///<inheritdoc cref="command"/>
		lyPrintImage = 23,
		///<inheritdoc cref="command"/>
		lyReset = 24,
		///<inheritdoc cref="command"/>
		Apariencia_GuardadaSatisfactoriamente = 25,
		///<inheritdoc cref="command"/>
		Apariencia_ErrorGuardandoArchivo = 26,
		///<inheritdoc cref="command"/>
		Archivo_Extension_Lynx4D_Apariencia = 27,
		///<inheritdoc cref="command"/>
		MaximoPoligonosExcedido = 28,
		///<inheritdoc cref="command"/>
		Processing = 29,
		///<inheritdoc cref="command"/>
		PuntoDentroDeObjeto = 30,
		///<inheritdoc cref="command"/>
		Quemar_Satisfactoriamente = 31,
		///<inheritdoc cref="command"/>
		TituloVentana_AbrirArchivo = 32
	}

	/// <summary>
	/// DefaultKeyValuePairs en.
	/// </summary>
	public static void LoadEnglish()
	{
		// Once-only guard: after LoadEnglish has run, a call to LoadSpanish keeps the English
		// texts.
		if (TranslationStore.Translations != null)
		{
			return;
		}

		// Dictionary.Add throws on a repeated key, so each member can be added only once. The key
		// is the member's ToString name, so renaming a member changes the lookup key.
		TranslationStore.Translations = new Dictionary<string, string>();
		TranslationStore.Translations.Add(TranslationStore.ETranslation.command.ToString(), "command");
		// On Success this follows the command text, giving X command finished successfully for a
		// command X.
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Command_Ok.ToString(), "command finished successfully");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Command_CancelledByUser.ToString(), "command cancelled by user");
		// On IncorrectParameter the command text gets a colon first, giving X: incorrect
		// parameters.
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Command_IncorrectParameter.ToString(), "incorrect parameters");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Command_Error.ToString(), "error in command");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Comando_Desconocido_EscribeAyudaYPulsaEnter.ToString(), "unknown command. Type help and [Enter]");
		// Used first on Failure: JoinWithSeparator builds a leading space followed by error in X
		// command, then trims the space away.
		TranslationStore.Translations.Add(TranslationStore.ETranslation.errorEn.ToString(), "error in");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.errorDesconocido.ToString(), "error unknown");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.error.ToString(), "error: ");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.NotLynxLicenseActivated.ToString(), "the license is not activated. You can buy a license at https://shop.example/sales.aspx");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Apariencia_GuardadaSatisfactoriamente.ToString(), "saved successfully as default");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Apariencia_ErrorGuardandoArchivo.ToString(), "error saving file");
		// Written in the description|pattern form that FileHelper passes to a dialog's Filter
		// property.
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Archivo_Extension_Lynx4D_Apariencia.ToString(), "appearance|*.lynxui");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.MaximoPoligonosExcedido.ToString(), "warning: maximum polygon count exceeded. Limited version. You can buy a license at https://shop.example/sales.aspx");
		// Returned on its own for the Processing state, without the command text.
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Processing.ToString(), "processing...");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.PuntoDentroDeObjeto.ToString(), "the point to analyze is localized inside a object");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Quemar_Satisfactoriamente.ToString(), "baked successfully");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.TituloVentana_AbrirArchivo.ToString(), "open file");
	}

	/// <summary>
	/// DefaultKeyValuePairs es.
	/// </summary>
	public static void LoadSpanish()
	{
		// Same once-only guard as in LoadEnglish.
		if (TranslationStore.Translations != null)
		{
			return;
		}

		// Only two keys are filled here, so every other key translates to its member name while
		// this table is loaded.
		TranslationStore.Translations = new Dictionary<string, string>();
		TranslationStore.Translations.Add(TranslationStore.ETranslation.MaximoPoligonosExcedido.ToString(), "aviso: número máximo de polígonos excedido. Esta es una versión limitada. Una licencia puede ser comprada en https://shop.example/sales.aspx.");
		TranslationStore.Translations.Add(TranslationStore.ETranslation.Quemar_Satisfactoriamente.ToString(), "horneado satisfactoriamente");
	}
}
