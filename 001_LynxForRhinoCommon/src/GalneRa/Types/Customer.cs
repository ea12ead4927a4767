using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Customer.
/// </summary>
[DataContract(Name = "Customer")]
internal class Customer : CustomerBase, IExtensibleDataObject
{
	/// <summary>
	/// Wire names come from the attributes. Changing one breaks customers serialized earlier.
	/// </summary>
	private string id;

	/// <summary>
	/// Customer id.
	/// </summary>
	[DataMember(Name = "Id")]
	public string Id { get { return id; } set { id = value; } }

	private string name;

	/// <summary>
	/// Name.
	/// </summary>
	[DataMember(Name = "Name")]
	public string Name { get { return name; } set { name = value; } }

	private string surname;

	/// <summary>
	/// Surname.
	/// </summary>
	[DataMember(Name = "Surname")]
	public string Surname { get { return surname; } set { surname = value; } }

	private string email;

	/// <summary>
	/// Email.
	/// </summary>
	[DataMember(Name = "Email")]
	public string Email { get { return email; } set { email = value; } }

	/// <summary>
	/// Keeps unknown elements from incoming data so they survive a deserialize followed by a
	/// serialize.
	/// </summary>
	private ExtensionDataObject extensionData;

	/// <summary>
	/// Extension data.
	/// </summary>
	public ExtensionDataObject ExtensionData { get { return extensionData; } set { extensionData = value; } }
}
