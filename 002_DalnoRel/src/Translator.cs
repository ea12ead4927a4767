/*
 * Holds the process-wide table of display strings keyed by ETranslation names. One of two language
 * loaders fills it, and each loader runs only while the table is still null. Keys are the enum
 * members' ToString names, so renaming a member changes its key, and a member missing from the
 * table falls back to its name in CommandMessages.Translate.
 */
using System.Collections.Generic;

internal static class Translator
{
	/// <summary>
	/// Shared by every caller; it is null until a loader runs, and setting it back to null lets a
	/// loader fill it again.
	/// </summary>
	private static Dictionary<string, string> _data;
	public static Dictionary<string, string> Strings
	{
		get
		{
			return _data;
		}
		set
		{
			_data = value;
		}
	}

	/// <summary>
	/// Only some members have text: English covers 18 of them and leaves test, fontSize and every
	/// ly member out, while Spanish covers two.
	/// </summary>
	public enum ETranslation
	{
		command,
		Command_Ok,
		Command_CancelledByUser,
		Command_IncorrectParameter,
		Command_Error,
		Comando_Desconocido_EscribeAyudaYPulsaEnter,
		error,
		errorEn,
		errorDesconocido,
		NotLynxLicenseActivated,

		test,
		fontSize,

		lyAddVerticalPlane,
		lyHardwareId,
		lyUpdateSun,
		lyScreenCapture,
		lyViewCaptureLynxToRhino,
		lyViewCaptureRhinoToLynx,
		lySaveFile,
		lyExportFile,
		lyImportFile,
		lyExportImage,
		lyImportImage,
		lyPrintImage,
		lyReset,

		Apariencia_GuardadaSatisfactoriamente,
		Apariencia_ErrorGuardandoArchivo,
		Archivo_Extension_Lynx4D_Apariencia,
		MaximoPoligonosExcedido,
		Processing,
		PuntoDentroDeObjeto,
		Quemar_Satisfactoriamente,
		TituloVentana_AbrirArchivo,
	}

	public static void LoadEnglish()
	{
		// The early return makes loading one-shot: whichever loader runs first wins, and a second
		// call to either one keeps the existing table.
		if (Strings != null)
		{
			return;
		}
		// Dictionary.Add throws on a repeated key, so each member can be added only once per
		// loader.
		Strings = new Dictionary<string, string>();

		Strings.Add(ETranslation.command.ToString(), "command");
		Strings.Add(ETranslation.Command_Ok.ToString(), "command finished successfully");
		Strings.Add(ETranslation.Command_CancelledByUser.ToString(), "command cancelled by user");
		Strings.Add(ETranslation.Command_IncorrectParameter.ToString(), "incorrect parameters");
		Strings.Add(ETranslation.Command_Error.ToString(), "error in command");
		Strings.Add(ETranslation.Comando_Desconocido_EscribeAyudaYPulsaEnter.ToString(), "unknown command. Type help and [Enter]");
		Strings.Add(ETranslation.errorEn.ToString(), "error in");
		Strings.Add(ETranslation.errorDesconocido.ToString(), "error unknown");
		Strings.Add(ETranslation.error.ToString(), "error: ");
		Strings.Add(ETranslation.NotLynxLicenseActivated.ToString(), "the license is not activated. You can buy a license at https://solar-tool.example/sales.aspx");

		Strings.Add(ETranslation.Apariencia_GuardadaSatisfactoriamente.ToString(), "saved successfully as default");
		Strings.Add(ETranslation.Apariencia_ErrorGuardandoArchivo.ToString(), "error saving file");
		// This value is a description|pattern pair in the format that file dialog filters use.
		Strings.Add(ETranslation.Archivo_Extension_Lynx4D_Apariencia.ToString(), "appearance|*.lynxui");
		Strings.Add(ETranslation.MaximoPoligonosExcedido.ToString(), "warning: maximum polygon count exceeded. Limited version. You can buy a license at https://solar-tool.example/sales.aspx");
		Strings.Add(ETranslation.Processing.ToString(), "processing...");
		Strings.Add(ETranslation.PuntoDentroDeObjeto.ToString(), "the point to analyze is localized inside a object");
		Strings.Add(ETranslation.Quemar_Satisfactoriamente.ToString(), "baked successfully");
		Strings.Add(ETranslation.TituloVentana_AbrirArchivo.ToString(), "open file");
	}

	public static void LoadSpanish()
	{
		if (Strings != null)
		{
			return;
		}
		// Spanish has only two entries, so every other key shows as its enum name.
		Strings = new Dictionary<string, string>();

		Strings.Add(ETranslation.MaximoPoligonosExcedido.ToString(), "aviso: número máximo de polígonos excedido. Esta es una versión limitada. Una licencia puede ser comprada en https://solar-tool.example/sales.aspx.");
		Strings.Add(ETranslation.Quemar_Satisfactoriamente.ToString(), "horneado satisfactoriamente");
	}
}
