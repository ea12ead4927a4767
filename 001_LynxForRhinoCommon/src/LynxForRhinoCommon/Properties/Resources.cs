/*
 * Gives typed access to the assembly's embedded resources named
 * LynxForRhinoCommon.Properties.Resources. It creates one ResourceManager on first use and holds
 * an optional culture.
 */
namespace LynxForRhinoCommon.Properties;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal class Resources {
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	/// <summary>
	/// The manager is created on the first read and cached in resourceMan, and later reads return
	/// that same instance.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Resources.ResourceManager ResourceManager { get { global::System.Resources.ResourceManager resourceManager = resourceMan; if (object.ReferenceEquals(resourceManager, null)) { global::System.Resources.ResourceManager resourceManager2 = (resourceMan = new global::System.Resources.ResourceManager("LynxForRhinoCommon.Properties.Resources", typeof(Resources).Assembly)); return resourceManager2; } return resourceManager; } }

	/// <summary>
	/// Kept in resourceCulture, which stays null until something sets it.
	/// </summary>
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	internal static global::System.Globalization.CultureInfo Culture { get { return resourceCulture; } set { resourceCulture = value; } }

	internal Resources() {
	}
}
