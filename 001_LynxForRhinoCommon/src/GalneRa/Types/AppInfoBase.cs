using System.Runtime.Serialization;

namespace GalneRa.Types;

/// <summary>
/// Base of App, through which it is serialised.
/// </summary>
[DataContract(Name = "AppInfoBase")]
[KnownType(typeof(App))]
internal abstract class AppInfoBase
{
}
