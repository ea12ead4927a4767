using System.Runtime.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Base of Customer, through which it is serialised.
/// </summary>
[DataContract(Name = "CustomerBase")]
[KnownType(typeof(Customer))]
internal abstract class CustomerBase
{
}
