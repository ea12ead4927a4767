/*
 * Data contract describing a license serial: its id, owning customer id, license type, and
 * creation and update dates. It also holds limits by expiry date, day count and node count, and
 * each limit has a matching bool flag. The limit values are nullable, so an absent value is
 * distinct from zero, while the flags default to false. No property here checks or compares these
 * values; each one only stores what it is given.
 */
using System.Runtime.Serialization;
using System;
using GalneRa.Constants;

namespace GalneRa.Types
{
	[DataContract(Name = "Serial")]
	internal class Serial
		: SerialBase
		, System.Runtime.Serialization.IExtensibleDataObject
	{
		/*----------------------------------------------------*/

		#region Members...

		private string mId;
		private string mCustomerId;
		/// <summary>
		/// Null means no license type was set or the serialized data left it out.
		/// </summary>
		private ELicenseType? mLicenseType;

		/// <summary>
		/// These are plain bools, so they stay false when a member is missing from the input,
		/// because DataContractSerializer does not run constructors or field initializers.
		/// </summary>
		private bool mCheckExpireDate;
		private bool mCheckExpireDays;
		private bool mCheckNodes;

		#region Datetime Members...

		/// <summary>
		/// Both timestamps are nullable, and no property here sets them automatically on creation
		/// or update.
		/// </summary>
		private DateTime? mCreationDate;
		private DateTime? mUpdateDate;
		private DateTime? mExpireDate;
		/// <summary>
		/// A count of days, not a date; null leaves it undefined, unlike 0.
		/// </summary>
		private int? mExpireDays;

		#endregion Datetime Members...

		private int? mMaxNodes;
		/// <summary>
		/// Nothing here keeps ActiveNodes at or below MaxNodes; both are stored as assigned.
		/// </summary>
		private int? mActiveNodes;

		/// <summary>
		/// Holds serialized members this contract does not declare so they are written back
		/// unchanged.
		/// </summary>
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

		[DataMember(Name = "CustomerId")]
		public string CustomerId
		{
			get { return this.mCustomerId; }
			set { this.mCustomerId = value; }
		}

		[DataMember(Name = "LicenseType")]
		public ELicenseType? LicenseType
		{
			get
			{
				return this.mLicenseType;
			}
			set
			{
				this.mLicenseType = value;
			}
		}

		#region Datetime Members...

		/// <summary>
		/// Check the expire date license to use the tool.
		/// </summary>
		[DataMember(Name = "CheckExpireDate")]
		public bool CheckExpireDate
		{
			get
			{
				return this.mCheckExpireDate;
			}
			set
			{
				this.mCheckExpireDate = value;
			}
		}

		/// <summary>
		/// Check the expire number of days to use the tool.
		/// </summary>
		[DataMember(Name = "CheckExpireDays")]
		public bool CheckExpireDays
		{
			get
			{
				return this.mCheckExpireDays;
			}
			set
			{
				this.mCheckExpireDays = value;
			}
		}

		[DataMember(Name = "CheckNodes")]
		public bool CheckNodes
		{
			get
			{
				return this.mCheckNodes;
			}
			set
			{
				this.mCheckNodes = value;
			}
		}

		[DataMember(Name = "CreationDate")]
		public DateTime? CreationDate
		{
			get
			{
				return this.mCreationDate;
			}
			set
			{
				this.mCreationDate = value;
			}
		}

		[DataMember(Name = "UpdateDate")]
		public DateTime? UpdateDate
		{
			get
			{
				return this.mUpdateDate;
			}
			set
			{
				this.mUpdateDate = value;
			}
		}

		/// <summary>
		/// Expire date license to use the tool.
		/// </summary>
		[DataMember(Name = "ExpireDate")]
		public DateTime? ExpireDate
		{
			get
			{
				return this.mExpireDate;
			}
			set
			{
				this.mExpireDate = value;
			}
		}

		/// <summary>
		/// Expire number of days to use the tool.
		/// </summary>
		[DataMember(Name = "ExpireDays")]
		public int? ExpireDays
		{
			get
			{
				return this.mExpireDays;
			}
			set
			{
				this.mExpireDays = value;
			}
		}

		#endregion Datetime Members...

		/// <summary>
		/// Max nodes for the tool.
		/// </summary>
		[DataMember(Name = "MaxNodes")]
		public int? MaxNodes
		{
			get
			{
				return this.mMaxNodes;
			}
			set
			{
				this.mMaxNodes = value;
			}
		}

		/// <summary>
		/// Active nodes for the tool.
		/// </summary>
		[DataMember(Name = "ActiveNodes")]
		public int? ActiveNodes
		{
			get
			{
				return this.mActiveNodes;
			}
			set
			{
				this.mActiveNodes = value;
			}
		}

		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get { return this.extensionDataObject; }
			set { this.extensionDataObject = value; }
		}

		#endregion Properties...
	}
}
