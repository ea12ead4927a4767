using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GalneRa.Types;

/// <summary>
/// License.
/// </summary>
[DataContract(Name = "License")]
internal class License : LicenseBase, IExtensibleDataObject
{
	/// <summary>
	/// Declared as base types. A different runtime type must be a known type for
	/// DataContractSerializer to write it.
	/// </summary>
	private CustomerBase customer;

	/// <summary>
	/// Customer of the license.
	/// </summary>
	[DataMember(Name = "Customer")]
	public CustomerBase Customer { get { return customer; } set { customer = value; } }

	private SerialBase serial;

	/// <summary>
	/// Serial of the license.
	/// </summary>
	[DataMember(Name = "Serial")]
	public SerialBase Serial { get { return serial; } set { serial = value; } }

	/// <summary>
	/// Keeps unknown elements across a round trip.
	/// </summary>
	private ExtensionDataObject extensionData;

	/// <summary>
	/// Extension data.
	/// </summary>
	public ExtensionDataObject ExtensionData { get { return extensionData; } set { extensionData = value; } }
}
