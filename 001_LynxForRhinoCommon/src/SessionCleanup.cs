using System.Diagnostics;

/// <summary>
/// The desktop app's running instances, and the sessions left after a failed licence check.
/// </summary>
internal class SessionCleanup
{
	public static int SessionCount()
	{
		return Process.GetProcessesByName("DalnoRel").Length;
	}

	public static int CountOpenInstances()
	{
		return SessionCount();
	}

	/// <summary>
	/// With no session left, unsaved documents are counted from zero again.
	/// </summary>
	public static void amb()
	{
		if (SessionRegistry.Sessions.Count == 0)
			SessionRegistry.TemporaryCounter = 0;
	}
}
