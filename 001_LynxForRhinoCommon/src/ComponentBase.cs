using Eto.Forms;
using Eto.Drawing;

/// <summary>
/// State and Options start as null until they are assigned, and the setters accept null.
/// </summary>
abstract internal class ComponentBase
{
    private DocumentSession state;
    private ShadowAnalysisBase options;
    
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
    
    public ShadowAnalysisBase Options
    {
        get
        {
            return options;
        }
        set
        {
            options = value;
        }
    }
    
    /// <summary>
    /// Derived classes implement five separate steps: the fourth refreshes, the fifth switches off.
    /// </summary>
    public abstract void RunFirstStep();
    public abstract void RunSecondStep();
    public abstract void RunThirdStep();
    public abstract void RunFourthStep();
    public abstract void RunFifthStep();

    public void Disable()
    {
        RunFifthStep();
    }
}
