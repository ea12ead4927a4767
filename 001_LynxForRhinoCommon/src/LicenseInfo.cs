/*
 * Reads the licence file back as a License and judges whether it is valid: Load yields null when
 * the file is missing, IsExpired applies the Serial's date rules, and alu and GetSummary build on
 * both.
 */
using System;
using System.IO;
using GalneRa.Types;

/// <summary>
/// The licence file named by the app information, read back as a License and checked against its
/// Serial's dates. Both parts compile this file.
/// </summary>
internal class LicenseInfo
{
	public static License Load()
	{
		string path = AppInfo.GetInfo().PathLicense;
		if (!File.Exists(path))
			return null;
		return DataContractHelper.DeserializeDataContract(File.ReadAllText(path), typeof(License)) as License;
	}

	public static bool IsExpired(Serial serial)
	{
		DateTime now = DateTime.Now;
		// With a date check switched on, a missing date counts as expired.
		if (serial.CheckExpireDate && (serial.ExpireDate == null || serial.ExpireDate < now))
			return true;
		// Example: created ten days ago with ExpireDays 7 puts the limit three days in the past,
		// so the serial is expired.
		if (serial.CheckExpireDays && (serial.CreationDate == null || serial.ExpireDays == null || serial.CreationDate.Value.AddDays(serial.ExpireDays.Value) < now))
			return true;
		return false;
	}

	public static bool alu()
	{
		return Load() is License license && license.Customer is Customer && license.Serial is Serial serial && !IsExpired(serial);
	}

	public static string alv()
	{
		return "Lynx4D:: " + Messages.Translate(TranslationStore.ETranslation.NotLynxLicenseActivated);
	}

	public static string GetSummary()
	{
		License license = Load();
		// No file, or a licence without Serial or Customer, gives alv's message.
		if (license?.Serial is not Serial serial || license.Customer is not Customer customer)
			return alv();
		string state = IsExpired(serial) ? "expired" : "active";
		return $"Lynx4D:: license {serial.Id} ({serial.LicenseType}) for {customer.Name} {customer.Surname}, expires {serial.ExpireDate:d}: {state}";
	}
}
