/*
 * Data contract record holding a customer's id, names and email as strings. It keeps extension
 * data so that serialized members it does not recognize are preserved when the object is written
 * back.
 */
using System.Runtime.Serialization;
using GalneRa.Constants;

namespace GalneRa.Types
{
	[DataContract(Name = "Customer")]
	internal class Customer
		: CustomerBase
		, System.Runtime.Serialization.IExtensibleDataObject
	{
		/*----------------------------------------------------*/

		#region Members...

		private string mId;
		private string mName;
		private string mSurname;
		/// <summary>
		/// Stored as given; nothing here checks the format.
		/// </summary>
		private string mEmail;

		private System.Runtime.Serialization.ExtensionDataObject extensionDataObject;

		#endregion Members...

		/*----------------------------------------------------*/

		#region Properties...

		[DataMember(Name = "Id")]
		public string Id
		{
			get { return this.mId; }
			set { this.mId = value; }
		}

		[DataMember(Name = "Name")]
		public string Name
		{
			get { return this.mName; }
			set { this.mName = value; }
		}

		[DataMember(Name = "Surname")]
		public string Surname
		{
			get { return this.mSurname; }
			set { this.mSurname = value; }
		}

		[DataMember(Name = "Email")]
		public string Email
		{
			get { return this.mEmail; }
			set { this.mEmail = value; }
		}

		/// <summary>
		/// DataContractSerializer fills this with members it cannot map to the properties above and
		/// writes them out again on serialization.
		/// </summary>
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return this.extensionDataObject; }
			set { this.extensionDataObject = value; }
		}


		#endregion Properties...

	}
}
