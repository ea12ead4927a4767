using Eto.Forms;
using Eto.Drawing;

/// <summary>
/// State and Watcher start as null until they are assigned, and the setters accept null.
/// </summary>
abstract internal class ComponentBase
{
    private DocumentSession state;
    private ShadowAnalysisBase watcher;
    
    public DocumentSession State
    {
        get
        {
            return state;
        }
        set
        {
            state = value;
        }
    }
    
    public ShadowAnalysisBase Watcher
    {
        get
        {
            return watcher;
        }
        set
        {
            watcher = value;
        }
    }
    
    /// <summary>
    /// Derived classes implement five separate steps: start, stop, discard, refresh and switch off.
    /// </summary>
    public abstract void Start();
    public abstract void Stop();
    public abstract void Discard();
    public abstract void Refresh();
    public abstract void SwitchOff();

    public void Disable()
    {
        SwitchOff();
    }
}
