/*
 * Reads and writes named registry values under a key path built as the root plus a backslash plus
 * the subkey, which defaults to HKEY_CURRENT_USER\Software.
 */
using Microsoft.Win32;

internal class RegistryStore
{
	public static bool SetRegistryValue(string name, object value, string userRootKey = "HKEY_CURRENT_USER", string subKey = "Software")
	{
		try
		{
			Registry.SetValue(userRootKey + "\\" + subKey, name, value);
			return true;
		}
		catch
		{
			return false;
		}
	}

	public static object GetRegistryValue(string name, object defaultValue, string userRootKey = "HKEY_CURRENT_USER", string subKey = "Software")
	{
		try
		{
			return Registry.GetValue(userRootKey + "\\" + subKey, name, defaultValue);
		}
		catch
		{
			// On an exception the method returns null, not defaultValue.
			return null;
		}
	}
}
