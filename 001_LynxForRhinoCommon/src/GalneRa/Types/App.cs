using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Application information.
/// </summary>
[DataContract(Name = "App")]
internal class App : AppInfoBase, IExtensibleDataObject
{
	/// <summary>
	/// The DataMember names form the serialized contract. Renaming a property is harmless, but
	/// changing a Name string breaks data already written.
	/// </summary>
	private string product;

	/// <summary>
	/// Product name.
	/// </summary>
	[DataMember(Name = "Product")]
	public string Product { get { return product; } set { product = value; } }

	private string version;

	/// <summary>
	/// Product version.
	/// </summary>
	[DataMember(Name = "Version")]
	public string Version { get { return version; } set { version = value; } }

	private DateTime date;

	/// <summary>
	/// Date.
	/// </summary>
	[DataMember(Name = "Date")]
	public DateTime Date { get { return date; } set { date = value; } }

	private string pathLicense;

	/// <summary>
	/// Path of the license file.
	/// </summary>
	[DataMember(Name = "PathLicense")]
	public string PathLicense { get { return pathLicense; } set { pathLicense = value; } }

	/// <summary>
	/// Not a data member. It keeps elements the contract does not know, so a round trip preserves
	/// them.
	/// </summary>
	private ExtensionDataObject extensionData;

	/// <summary>
	/// Extension data.
	/// </summary>
	public ExtensionDataObject ExtensionData { get { return extensionData; } set { extensionData = value; } }
}
