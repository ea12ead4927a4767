/*
 * Data contract pairing a customer with a serial record, so one serialized license carries both
 * the holder's data and the serial's limits.
 */
using System.Runtime.Serialization;
using GalneRa.Constants;

namespace GalneRa.Types
{
	[DataContract(Name = "License")]
	internal class License
		: LicenseBase
		, System.Runtime.Serialization.IExtensibleDataObject
	{
		/*----------------------------------------------------*/

		#region Members...

		private CustomerBase mCustomer;
		/// <summary>
		/// Both members are typed by base classes, so any subclass instance can be held, and either
		/// may be null.
		/// </summary>
		private SerialBase mSerial;

		private System.Runtime.Serialization.ExtensionDataObject extensionDataObject;

		#endregion Members...

		/*----------------------------------------------------*/

		#region Properties...

		/// <summary>
		/// Customer data.
		/// </summary>
		[DataMember(Name = "Customer")]
		public CustomerBase Customer
		{
			get { return this.mCustomer; }
			set { this.mCustomer = value; }
		}

		/// <summary>
		/// Tool serial data.
		/// </summary>
		[DataMember(Name = "Serial")]
		public SerialBase Serial
		{
			get { return this.mSerial; }
			set { this.mSerial = value; }
		}

		/// <summary>
		/// Keeps members the contract does not declare across a deserialize and serialize cycle.
		/// </summary>
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return this.extensionDataObject; }
			set { this.extensionDataObject = value; }
		}


		#endregion Properties...
	}
}
