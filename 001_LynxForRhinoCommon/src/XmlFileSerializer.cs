using System.IO;
using System.Xml.Serialization;

/// <summary>
/// XML serialization to files and strings.
/// </summary>
/// <typeparam name="T">The serialized type.</typeparam>
internal class XmlFileSerializer<T>
	where T : class
{
	/// <summary>
	/// Saves an object to a file.
	/// </summary>
	/// <param name="value">The object.</param>
	/// <param name="path">The file path.</param>
	public static void SaveToFile(T value, string path)
	{
		// XmlSerializer needs T to be public with a parameterless constructor, or this constructor
		// throws.
		XmlSerializer xml = new XmlSerializer(typeof(T));
		using Stream file = new FileStream(path, FileMode.Create);
		xml.Serialize(file, value);
		// Close and the using declaration both release the file. FileStream allows repeated
		// disposal.
		file.Close();
		file.Dispose();
	}

	/// <summary>
	/// Serializes an object to a string.
	/// </summary>
	/// <param name="value">The object.</param>
	/// <returns>The XML text.</returns>
	public static string SerializeToString(T value)
	{
		XmlSerializer xml = new XmlSerializer(typeof(T));
		// StringWriter is UTF-16, so the XML declaration in the result names utf-16.
		StringWriter sw = new StringWriter();
		xml.Serialize(sw, value);
		return sw.ToString();
	}

	/// <summary>
	/// Loads an object from a file.
	/// </summary>
	/// <param name="path">The file path.</param>
	/// <returns>The object.</returns>
	public static T LoadFromFile(string path)
	{
		XmlSerializer xml = new XmlSerializer(typeof(T));
		using Stream file = new FileStream(path, FileMode.Open);
		// Unlike the other helpers, exceptions from a missing file or bad XML propagate to the
		// caller.
		T o = xml.Deserialize(file) as T;
		file.Close();
		file.Dispose();
		return o;
	}

	/// <summary>
	/// Deserializes an object from a string.
	/// </summary>
	/// <param name="text">The XML text.</param>
	/// <returns>The object.</returns>
	public static T DeserializeFromString(string text)
	{
		XmlSerializer xml = new XmlSerializer(typeof(T));
		StringReader file = new StringReader(text);
		return xml.Deserialize(file) as T;
	}
}
