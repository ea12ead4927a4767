using System.IO;

/// <summary>
/// The app's folder and files: the exchange with the plug-in (the same as the plug-in's Storage),
/// the appearances and the settings file that keeps the last appearance file.
/// </summary>
internal class AppConfig
{
	private static string lastFilePath;

	public static string UserDirectory => Storage.DataFolder;

	public static string RemoteFile => Path.GetFileName(Storage.PluginFile);

	public static string RutaPluginCommand => Storage.PluginFile;

	public static string gf_CarpetaPlugin => Storage.ScreenshotDirectory;

	public static string gf_ArchivoExportacion => Storage.ScreenshotFileName;

	public static string gf_ArchivoImagenPlugin => Path.Combine(gf_CarpetaPlugin, "screencapture.png");

	public static string AppearancesFolder => Path.Combine(UserDirectory, "Appearances");

	private static string SettingsFile => Path.Combine(UserDirectory, "settings.txt");

	public static string GetAppearanceFilePath()
	{
		if (lastFilePath == null && File.Exists(SettingsFile))
			lastFilePath = File.ReadAllText(SettingsFile);
		return string.IsNullOrEmpty(lastFilePath) ? null : lastFilePath;
	}

	public static void SetLastFilePath(string path)
	{
		lastFilePath = path;
	}

	public static void Save()
	{
		Directory.CreateDirectory(UserDirectory);
		File.WriteAllText(SettingsFile, GetAppearanceFilePath() ?? "");
	}
}
