using System;
using System.IO;

/// <summary>
/// The folder and files through which the plug-in and the desktop app exchange requests and images.
/// </summary>
internal class Storage
{
	public static string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DalnoRel");

	public static string PluginFile => Path.Combine(DataFolder, "plugin.json");

	public static string ScreenshotDirectory => Path.Combine(DataFolder, "Plugin");

	public static string ScreenshotFileName => "viewcapture.bmp";

	/// <summary>
	/// Drops a request that the app has not read yet.
	/// </summary>
	public static void Close()
	{
		if (File.Exists(PluginFile))
			File.Delete(PluginFile);
	}
}
