/// <summary>
/// Saves a request for the desktop app.
/// </summary>
internal abstract class PluginSaverBase
{
	public abstract bool Save(LynxCommon.NegocioPlugin pPlugin);
}
