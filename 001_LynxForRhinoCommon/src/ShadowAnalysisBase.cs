/// <summary>
/// Base for shadow analyses. Subclasses supply Execute, Validate and Idle, and the base holds
/// the session, conduit and stage.
/// </summary>
internal abstract class ShadowAnalysisBase {
	private DocumentSession session;
	private bool active;
	public bool IsReady;
	private ConduitBase conduit;
	private Stage phase;

	public abstract void Execute();

	public abstract void Validate();

	public abstract void Idle();

	public DocumentSession Session { get { return session; } set { session = value; } }
	/// <summary>
	/// Returns exactly the stored flag.
	/// </summary>
	public bool Active { get { return active; } set { active = value; } }
	public ConduitBase Conduit { get { return conduit; } set { conduit = value; } }
	public bool IsPreview { get { return Active; } }
	public Stage Phase { get { return phase; } set { phase = value; } }

	public enum Stage
	{
		Idle = 0, Running = 1, Finished = 2
	}
}
