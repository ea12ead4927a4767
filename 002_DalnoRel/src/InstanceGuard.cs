using System.Diagnostics;

/// <summary>
/// Counts the running instances of this app.
/// </summary>
internal class InstanceGuard
{
	public static int GetRunningInstances()
	{
		return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length;
	}
}
