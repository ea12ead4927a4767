/// <summary>
/// Registry access.
/// </summary>
internal class RegistryStore
{
	/// <summary>
	/// Sets a registry value.
	/// </summary>
	/// <param name="name">The value name.</param>
	/// <param name="value">The value.</param>
	/// <param name="root">The root.</param>
	/// <param name="subKey">The sub key.</param>
	/// <returns>Whether the value was set.</returns>
	public static bool SetRegistryValue(string name, object value, string root = "HKEY_CURRENT_USER", string subKey = @"Software")
	{
		try
		{
			// Registry.SetValue takes a full key path that starts with a root name, and creates
			// the key if it is missing. The defaults give HKEY_CURRENT_USER\Software.
			Microsoft.Win32.Registry.SetValue(root + "\\" + subKey, name, value);
			return true;
		}
		catch { return false; }
	}

	/// <summary>
	/// Gets a registry value.
	/// </summary>
	/// <param name="name">The value name.</param>
	/// <param name="defaultValue">The default value.</param>
	/// <param name="root">The root.</param>
	/// <param name="subKey">The sub key.</param>
	/// <returns>The value, or null on error.</returns>
	public static object GetRegistryValue(string name, object defaultValue, string root = "HKEY_CURRENT_USER", string subKey = @"Software")
	{
		try
		{
			// Registry.GetValue returns null when the key is missing and defaultValue when only
			// the name is missing. Errors also give null.
			return Microsoft.Win32.Registry.GetValue(root + "\\" + subKey, name, defaultValue);
		}
		catch { return null; }
	}
}
