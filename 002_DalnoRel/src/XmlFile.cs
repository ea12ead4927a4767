using System.IO;
using System.Xml.Serialization;

internal class XmlFile<T> where T : class
{
	#region Files.

	/// <summary>
	/// Delete contents and saves an instance of the class to the specified path. The object parameter is not protected at all.
	/// </summary>
	public static void SaveXml(T objectToSerialize, string path)
	{
		// FileMode.Create truncates any existing file. XmlSerializer requires T to have a public
		// parameterless constructor.
		XmlSerializer serializer = new XmlSerializer(typeof(T));

		using Stream fs = new FileStream(path, FileMode.Create);
		serializer.Serialize(fs, objectToSerialize);
		fs.Close();
		fs.Dispose();
	}

	/// <summary>
	/// Serializes an instance of the class to a string.
	/// </summary>
	public static string ToXml(T objectToSerialize)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));

		StringWriter textWriter = new StringWriter();
		serializer.Serialize(textWriter, objectToSerialize);

		return textWriter.ToString();
	}

	/// <summary>
	/// Read the content of a file and restore objects from it.
	/// </summary>
	public static T LoadXml(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using Stream reader = new FileStream(path, FileMode.Open);
		// A missing file or invalid XML throws to the caller, because nothing is caught here.
		T result = serializer.Deserialize(reader) as T;
		reader.Close();
		reader.Dispose();

		return result;
	}

	/// <summary>
	/// Restore objects from a string.
	/// </summary>
	public static T FromXml(string data)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		// data must not be null, since StringReader rejects null.
		StringReader reader = new StringReader(data);

		return serializer.Deserialize(reader) as T;
	}
	#endregion Files.
}
