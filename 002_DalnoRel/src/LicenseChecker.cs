using GalneRa.Types;

/// <summary>
/// The app's licence gate, through the same licence file and check as the plug-in's.
/// </summary>
internal class LicenseChecker
{
	public static bool Validate()
	{
		return LicenseInfo.alu();
	}

	public static string GetLicenseUser()
	{
		return LicenseInfo.Load()?.Customer is Customer customer ? $"{customer.Name} {customer.Surname}" : "";
	}
}
