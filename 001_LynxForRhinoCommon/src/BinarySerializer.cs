using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// Binary serialization to files.
/// </summary>
internal class BinarySerializer
{
	/// <summary>
	/// Saves an object to a file.
	/// </summary>
	/// <param name="value">The object.</param>
	/// <param name="path">The file path.</param>
	/// <returns>Whether the file was saved.</returns>
	public static bool SaveToFile(object value, string path)
	{
		try
		{
			IFormatter formater = new BinaryFormatter();
			// FileMode.Create replaces any existing file at the path, so a serialize that fails
			// midway can leave a partial file behind.
			using (Stream file = new FileStream(path, FileMode.Create))
			{
				formater.Serialize(file, value);
			}
			return true;
		}
		catch { return false; }
	}

	/// <summary>
	/// Loads an object from a file.
	/// </summary>
	/// <param name="path">The file path.</param>
	/// <returns>The object, or false on error.</returns>
	public static object LoadFromFile(string path)
	{
		try
		{
			IFormatter formater = new BinaryFormatter();
			// Any failure, including a missing file, returns the boxed bool false, never null, so
			// callers must check the type of the result.
			using (Stream file = new FileStream(path, FileMode.Open))
			{
				return formater.Deserialize(file);
			}
		}
		catch { return false; }
	}
}
