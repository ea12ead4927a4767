/*
 * Data contract record for an application entry with product, version, date and license path. It
 * is serialized under fixed member names and keeps unknown members through IExtensibleDataObject.
 */
using System.Runtime.Serialization;
using System;
using GalneRa.Constants;

namespace GalneRa.Types
{
	/// <summary>
	/// The contract name fixes the XML element name, so renaming the class does not change the
	/// serialized form.
	/// </summary>
	[DataContract(Name = "App")]
	internal class App
		: AppInfoBase
		, System.Runtime.Serialization.IExtensibleDataObject
	{
		/*----------------------------------------------------*/

		#region Members...

		private string mProduct;
		private string mVersion;
		/// <summary>
		/// A non-nullable DateTime, so a missing Date reads back as DateTime.MinValue.
		/// </summary>
		private DateTime mDate;
		private string mPathLicense;

		private System.Runtime.Serialization.ExtensionDataObject extensionDataObject;

		#endregion Members...

		/*----------------------------------------------------*/

		#region Properties...

		[DataMember(Name = "Product")]
		public string Product
		{
			get { return this.mProduct; }
			set { this.mProduct = value; }
		}

		[DataMember(Name = "Version")]
		public string Version
		{
			get { return this.mVersion; }
			set { this.mVersion = value; }
		}

		[DataMember(Name = "Date")]
		public DateTime Date
		{
			get { return this.mDate; }
			set { this.mDate = value; }
		}

		[DataMember(Name = "PathLicense")]
		public string PathLicense
		{
			get { return this.mPathLicense; }
			set { this.mPathLicense = value; }
		}

		/// <summary>
		/// This is not a DataMember; the serializer fills and writes it through the interface, so
		/// members from newer data survive a round trip.
		/// </summary>
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return this.extensionDataObject; }
			set { this.extensionDataObject = value; }
		}


		#endregion Properties...
	}
}
