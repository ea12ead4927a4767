using Rhino;
using Rhino.DocObjects;
using Rhino.DocObjects.Custom;
using Rhino.Geometry;


/// <summary>
/// Holds all analysis state for one Rhino document, keyed by its path and name.
/// </summary>
internal class DocumentSession
{
    private RhinoDoc document = null!;          // Reference for Rhino Document
    private AnalysisManager? objectAnalysis;
    private AnalysisController? shadowAnalysis;
    private CurvatureAnalysis? curvatureAnalysis;
    private OrientationAnalysis? orientationAnalysis;
    private SunCompassConduit? compass;


    private string sessionKey = string.Empty;  // Unique string based on the document's path and name


    public DocumentSession(RhinoDoc rhinodoc_in)
    {
        Document = rhinodoc_in;
        // The key is computed once here, so saving or renaming the document later leaves this
        // session under its old key.
        SessionKey = SessionRegistry.GetSessionKey(Document);
        // Only the object and shadow analyses are created up front; the other three stay null
        // until assigned elsewhere.
        ObjectAnalysis = new AnalysisManager(this);
        ShadowAnalysis = new AnalysisController(this);

    }

    // Getters and Setters 
    public RhinoDoc Document { get => document; set => document = value; }


    public string SessionKey { get => sessionKey; set => sessionKey = value; }



    public AnalysisManager? ObjectAnalysis { get => objectAnalysis; set => objectAnalysis = value; }
    public AnalysisController? ShadowAnalysis { get => shadowAnalysis; set => shadowAnalysis = value; }
    public CurvatureAnalysis? CurvatureAnalysis { get => curvatureAnalysis; set => curvatureAnalysis = value; }
    public OrientationAnalysis? OrientationAnalysis { get => orientationAnalysis; set => orientationAnalysis = value; }
    public SunCompassConduit? Compass { get => compass; set => compass = value; }





    // Returns False if this document/session doesn't currently exist
    public bool IsRegistered()
    {

        // Checks only that some session is stored under this key, not that it is this instance.
        if (SessionRegistry.Sessions.TryGetValue(SessionKey, out _)) { return true; }


        return false;

    }

    // Adds or updates this session in the dictionary of sessions
    public void Register()
    {
        // Add a new entry to the dictionary
        SessionRegistry.Sessions[SessionKey] = this;

    }

    /// <summary>
    ///  Disables all the session objects of the current Rhino Document
    /// </summary>
    /// <param name="redrawSwitch"></param>
    public void Deactivate(bool redrawSwitch = false)
    {
        ShadowAnalysis?.Disable();
        ObjectAnalysis?.Disable();
        OrientationAnalysis?.Disable();
        CurvatureAnalysis?.Disable();
        Compass?.Disable();

        if (redrawSwitch)
        {
            // Redraw the perpective view
            Document.Views.Redraw();
        }
    }



    /// <summary>
    ///  Disables all the session objects, EXCEPT the one whose type is passed
    ///  into the arguments
    /// </summary>
    /// <param name="typeToIgnore"></param>
    /// <param name="redrawSwitch"></param>
    public void DeactivateExcept(System.Type typeToIgnore, bool redrawSwitch = false)
    {

        // Compares exact types, so a subclass of the ignored type is still disabled.
        if (typeToIgnore != typeof(AnalysisController))
        {
            ShadowAnalysis?.Disable();
        }

        if (typeToIgnore != typeof(AnalysisManager))
        {
            ObjectAnalysis?.Disable();
        }

        if (typeToIgnore != typeof(OrientationAnalysis))
        {
            OrientationAnalysis?.Disable();
        }

        if (typeToIgnore != typeof(CurvatureAnalysis))
        {
            CurvatureAnalysis?.Disable();
        }

        if (typeToIgnore != typeof(SunCompassConduit))
        {
            Compass?.Disable();
        }

        if (redrawSwitch)
        {
            // Redraw the perpective view
            Document.Views.Redraw();
        }
    }

    // Disables all session objects and clears the transient ones
    public void ResetTransient(bool redrawSwitch = false)
    {
        Deactivate(false);
        CurvatureAnalysis = null;
        OrientationAnalysis = null;
        Compass = null;


        if (redrawSwitch)
        {
            // Redraw the perpective view
            Document.Views.Redraw();
        }
    }


}
