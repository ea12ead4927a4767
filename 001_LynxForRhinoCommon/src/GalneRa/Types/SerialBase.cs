using System.Runtime.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Base of Serial, through which it is serialised.
/// </summary>
[DataContract(Name = "SerialBase")]
[KnownType(typeof(Serial))]
internal abstract class SerialBase
{
}
