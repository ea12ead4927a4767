using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using GalneRa.Constants;

namespace GalneRa.Types;

/// <summary>
/// Serial.
/// </summary>
[DataContract(Name = "Serial")]
internal class Serial : SerialBase, IExtensibleDataObject
{
	private string id;

	/// <summary>
	/// Serial id.
	/// </summary>
	[DataMember(Name = "Id")]
	public string Id { get { return id; } set { id = value; } }

	private string customerId;

	/// <summary>
	/// Customer id.
	/// </summary>
	[DataMember(Name = "CustomerId")]
	public string CustomerId { get { return customerId; } set { customerId = value; } }

	/// <summary>
	/// Nullable, so a missing license type stays null instead of taking the enum's zero value.
	/// </summary>
	private ELicenseType? licenseType;

	/// <summary>
	/// License type.
	/// </summary>
	[DataMember(Name = "LicenseType")]
	public ELicenseType? LicenseType { get { return licenseType; } set { licenseType = value; } }

	/// <summary>
	/// The three check flags are plain bools and read as false when absent from the data.
	/// </summary>
	private bool checkExpireDate;

	/// <summary>
	/// Whether the expire date is checked.
	/// </summary>
	[DataMember(Name = "CheckExpireDate")]
	public bool CheckExpireDate { get { return checkExpireDate; } set { checkExpireDate = value; } }

	private bool checkExpireDays;

	/// <summary>
	/// Whether the expire days are checked.
	/// </summary>
	[DataMember(Name = "CheckExpireDays")]
	public bool CheckExpireDays { get { return checkExpireDays; } set { checkExpireDays = value; } }

	private bool checkNodes;

	/// <summary>
	/// Whether the nodes are checked.
	/// </summary>
	[DataMember(Name = "CheckNodes")]
	public bool CheckNodes { get { return checkNodes; } set { checkNodes = value; } }

	/// <summary>
	/// The dates are nullable, so an unset date is stored as nil rather than as DateTime.MinValue.
	/// </summary>
	private DateTime? creationDate;

	/// <summary>
	/// Creation date.
	/// </summary>
	[DataMember(Name = "CreationDate")]
	public DateTime? CreationDate { get { return creationDate; } set { creationDate = value; } }

	private DateTime? updateDate;

	/// <summary>
	/// Update date.
	/// </summary>
	[DataMember(Name = "UpdateDate")]
	public DateTime? UpdateDate { get { return updateDate; } set { updateDate = value; } }

	private DateTime? expireDate;

	/// <summary>
	/// Expire date.
	/// </summary>
	[DataMember(Name = "ExpireDate")]
	public DateTime? ExpireDate { get { return expireDate; } set { expireDate = value; } }

	/// <summary>
	/// The counts are nullable. Null means no value was stored, which is distinct from zero.
	/// </summary>
	private int? expireDays;

	/// <summary>
	/// Expire days.
	/// </summary>
	[DataMember(Name = "ExpireDays")]
	public int? ExpireDays { get { return expireDays; } set { expireDays = value; } }

	private int? maxNodes;

	/// <summary>
	/// Maximum number of nodes.
	/// </summary>
	[DataMember(Name = "MaxNodes")]
	public int? MaxNodes { get { return maxNodes; } set { maxNodes = value; } }

	private int? activeNodes;

	/// <summary>
	/// Number of active nodes.
	/// </summary>
	[DataMember(Name = "ActiveNodes")]
	public int? ActiveNodes { get { return activeNodes; } set { activeNodes = value; } }

	/// <summary>
	/// Keeps unknown elements across a round trip.
	/// </summary>
	private ExtensionDataObject extensionData;

	/// <summary>
	/// Extension data.
	/// </summary>
	public ExtensionDataObject ExtensionData { get { return extensionData; } set { extensionData = value; } }
}
