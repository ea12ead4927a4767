using System;
using System.IO;
using GalneRa.Types;

/// <summary>
/// Product, version and build date of the running part. Both parts compile this file, so the
/// plug-in's version and the version that the app requires agree.
/// </summary>
internal class AppInfo
{
	private const string Version = "1.0.0";

	public static App GetInfo()
	{
		var assembly = typeof(AppInfo).Assembly;
		return new App
		{
			Product = assembly.GetName().Name,
			Version = Version,
			Date = File.GetLastWriteTime(assembly.Location),
			PathLicense = Path.Combine(Storage.DataFolder, "license.xml")
		};
	}

	public static App GetSettings()
	{
		return GetInfo();
	}

	public static App VersionPluginRequired()
	{
		return new App { Product = "LynxForRhinoCommon", Version = Version };
	}
}
