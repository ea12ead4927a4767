/*
 * Converts data-contract objects to XML text and back with DataContractSerializer, working through
 * a MemoryStream and returning null instead of throwing on any error.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;

internal class ContractSerializer
{
	/// <summary>
	/// Serialize a object to 'string' using DataContractSerializer.
	/// </summary>
	public static string SerializeToText(object dataContract)
	{
		try
		{
			using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream())
			using (StreamReader reader = new StreamReader(memoryStream))
			{
				// The serializer is built from the runtime type, so a null argument throws here
				// and the method returns null.
				DataContractSerializer serializer = new DataContractSerializer(dataContract.GetType());
				serializer.WriteObject(memoryStream, dataContract);
				// Rewinding is required; without it the reader starts at the end and returns an
				// empty string.
				memoryStream.Position = 0;

				return reader.ReadToEnd();
			}
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Deserialize a object from 'string' using DataContractSerializer.
	/// </summary>
	public static object DeserializeFromText(string data, System.Type dataContractType)
	{
		try
		{
			using (Stream stream = new MemoryStream())
			{
				// The text is encoded as UTF-8 and the stream is rewound, so ReadObject parses it
				// from the start.
				byte[] datosTexto = Encoding.UTF8.GetBytes(data);
				stream.Write(datosTexto, 0, datosTexto.Length);
				stream.Position = 0;
				DataContractSerializer dataContractSerializer = new DataContractSerializer(dataContractType);

				return dataContractSerializer.ReadObject(stream);
			}
		}
		catch
		{
			return null;
		}
	}
}
