using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

/// <summary>
/// Data contract serialization.
/// </summary>
internal class DataContractHelper
{
	/// <summary>
	/// Serializes an object to a data contract string.
	/// </summary>
	/// <param name="value">The object.</param>
	/// <returns>The serialized text, or null on error.</returns>
	public static string SerializeDataContract(object value)
	{
		try
		{
			using (MemoryStream ms = new MemoryStream())
			using (StreamReader sr = new StreamReader(ms))
			{
				// The serializer is built from the runtime type, so a null value throws and the
				// method returns null.
				DataContractSerializer serializer = new DataContractSerializer(value.GetType());
				serializer.WriteObject(ms, value);
				// Rewound so the reader starts at the bytes WriteObject just wrote.
				ms.Position = 0;
				return sr.ReadToEnd();
			}
		}
		catch { return null; }
	}

	/// <summary>
	/// Deserializes a data contract string.
	/// </summary>
	/// <param name="text">The serialized text.</param>
	/// <param name="type">The type.</param>
	/// <returns>The object, or null on error.</returns>
	public static object DeserializeDataContract(string text, Type type)
	{
		try
		{
			using (Stream sr = new MemoryStream())
			{
				// The text is encoded as UTF-8 and rewound before reading. Null text or XML that
				// does not match the type gives null.
				byte[] data = System.Text.Encoding.UTF8.GetBytes(text);
				sr.Write(data, 0, data.Length);
				sr.Position = 0;
				DataContractSerializer serializer = new DataContractSerializer(type);
				return serializer.ReadObject(sr);
			}
		}
		catch { return null; }
	}
}
