using System.Runtime.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Base of License, through which it is serialised.
/// </summary>
[DataContract(Name = "LicenseBase")]
[KnownType(typeof(License))]
internal abstract class LicenseBase
{
}
