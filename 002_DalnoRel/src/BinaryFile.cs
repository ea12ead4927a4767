/*
 * Saves an object graph to a file with BinaryFormatter and loads it back, turning every exception
 * into a return value.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

internal class BinaryFile
{
	public static bool SaveBinary(object obj, string path)
	{
		try
		{
			IFormatter formatter = new BinaryFormatter();
			using (Stream stream = new FileStream(path, FileMode.Create))
			{
				formatter.Serialize(stream, obj);
			}

			return true;
		}
		catch
		{
			return false;
		}
	}

	public static object LoadBinary(string path)
	{
		try
		{
			IFormatter formatter = new BinaryFormatter();
			using (Stream stream = new FileStream(path, FileMode.Open))
			{
				return formatter.Deserialize(stream);
			}
		}
		catch
		{
			// On any failure the result is the boxed bool false, not null, so callers must test
			// the type of what comes back.
			return false;
		}
	}
}
