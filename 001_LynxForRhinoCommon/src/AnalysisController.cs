/*
 * Keeps the target points and obstruction objects chosen for a shadow analysis, shows them as
 * temporary viewport overlays, and drives a nested watcher that reruns the analysis when the
 * document changes. RunShadowAnalysis reads the sun's north angle and latitude, partitions the
 * tracked selections, collects point coordinates and obstruction geometry, and saves a
 * NegocioPlugin record with a result code. Start creates the watcher once and calls Execute, Stop
 * calls Validate, and Discard also drops the watcher. While the watcher is active, its event
 * handlers only raise flags, and its idle pass reruns the analysis when the selection counts or
 * serials have changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Rhino;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Input;

using LynxCommon;
using LynxForRhinoCommon.Views;
using LynxCommon.Constants;

class AnalysisController : ComponentBase
{
    /// <summary>
    /// Sizes of the second partition group from the last analysis; the watcher compares fresh
    /// counts against these to detect changes.
    /// </summary>
    private int _countPoints = 0;
    private int _countObjects = 0;
    private PointMode2 _pointMode;
    private DensityMode _objectMode;

    /// <summary>
    /// Conduits are kept between calls so that a second Show call can find the overlay enabled and
    /// switch it off.
    /// </summary>
    NumberedDotConduit? _oPointsConduit = null;
    MeshPointConduit? _oInterferenceConduit = null;

    List<TrackedObject> _objectsReadTargetPoints = new List<TrackedObject>();
    List<TrackedObject> _objectsReadInterference = new List<TrackedObject>();

    public AnalysisController(DocumentSession session)
    {
        State = session;
    }

    public List<TrackedObject> SelectedPoints
    {
        get { return _objectsReadTargetPoints; }
        set { _objectsReadTargetPoints = value; }
    }

    public List<TrackedObject> SelectedObjects
    {
        get { return _objectsReadInterference; }
        set { _objectsReadInterference = value; }
    }

    public int PointCount
    {
        get { return _countPoints; }
        set { _countPoints = value; }
    }

    public int ObjectCount
    {
        get { return _countObjects; }
        set { _countObjects = value; }
    }

    public PointMode2 PointMode
    {
        get { return _pointMode; }
        set { _pointMode = value; }
    }

    public DensityMode ObjectMode
    {
        get { return _objectMode; }
        set { _objectMode = value; }
    }

    /// <summary>
    /// Works as a toggle. With no enabled conduit, it partitions the stored points, draws dots at
    /// the second group's locations and blocks on a command-line prompt until Enter, then turns the
    /// dots off. With an enabled conduit, it only disables it and redraws.
    /// </summary>
    public void ShowPointOverlay()
    {
        if (_oPointsConduit == null || !_oPointsConduit.Enabled)
        {
            (List<TrackedObject>, List<TrackedObject>, List<TrackedObject>) pointGroups = TrackedObject.Partition(SelectedPoints);
            List<TrackedObject> pointsInLayer = pointGroups.Item1;
            List<TrackedObject> pointsInSelection = pointGroups.Item2;
            // The stored selection is replaced by the first group, so later partitions start from
            // that group alone.
            SelectedPoints = pointsInLayer;

            List<Point3d> positions = new List<Point3d>();
            foreach (TrackedObject oPoint in pointsInSelection)
            {
                // Entries whose Point() is null are skipped, so positions can be shorter than the
                // selection group.
                Rhino.Geometry.Point ptarget = new ObjRef(oPoint.ObjectId).Point();
                if (ptarget != null)
                {
                    positions.Add(ptarget.Location);
                }
            }

            if (positions.Count > 0)
            {
                _oPointsConduit = new NumberedDotConduit(State);
                _oPointsConduit.Positions = positions;
                _oPointsConduit.Enabled = true;
                State.Document.Views.Redraw();

                string input = string.Empty;
                // The prompt's result is ignored; it only holds the overlay on screen until the
                // user answers.
                RhinoGet.GetString("Lynx4D:: Press <Enter> to continue", true, ref input);

                // Re-checked after the prompt because the field is shared and ResetOverlays sets
                // it to null.
                if (_oPointsConduit != null)
                {
                    _oPointsConduit.Enabled = false;
                    State.Document.Views.Redraw();
                }
            }
            else
            {
                RhinoApp.WriteLine("Lynx4D:: " + CommandLineMessages.NothingSelected);
            }
        }
        else if (_oPointsConduit.Enabled)
        {
            _oPointsConduit.Enabled = false;
            State.Document.Views.Redraw();
        }
    }

    /// <summary>
    /// Disables without redrawing the views, unlike the toggle branch of ShowPointOverlay.
    /// </summary>
    public void HidePointOverlay()
    {
        if (_oPointsConduit == null)
        {
            return;
        }
        if (_oPointsConduit.Enabled)
        {
            _oPointsConduit.Enabled = false;
        }
    }

    /// <summary>
    /// Same toggle pattern as ShowPointOverlay, but the second group is split into meshes, point
    /// clouds and points, and the overlay opens if any of the three lists is non-empty.
    /// </summary>
    public void ShowGeometryOverlay()
    {
        if (_oInterferenceConduit == null || !_oInterferenceConduit.Enabled)
        {
            (List<TrackedObject>, List<TrackedObject>, List<TrackedObject>) objectGroups = TrackedObject.Partition(SelectedObjects);
            List<TrackedObject> objectsInLayer = objectGroups.Item1;
            List<TrackedObject> objectsInSelection = objectGroups.Item2;
            SelectedObjects = objectsInLayer;

            (List<Mesh>, List<PointCloud>, List<Rhino.Geometry.Point>) geometry = GeometryCollector.CollectSceneObjects(State, objectsInSelection);
            List<Mesh> meshes = geometry.Item1;
            List<PointCloud> pointClouds = geometry.Item2;
            List<Rhino.Geometry.Point> points = geometry.Item3;

            if (meshes.Count > 0 || pointClouds.Count > 0 || points.Count > 0)
            {
                _oInterferenceConduit = new MeshPointConduit(State);
                _oInterferenceConduit.Meshes = meshes;
                _oInterferenceConduit.PointClouds = pointClouds;
                _oInterferenceConduit.Points = points;
                _oInterferenceConduit.Enabled = true;
                State.Document.Views.Redraw();

                string input = string.Empty;
                RhinoGet.GetString("Lynx4D:: Press <Enter> to continue", true, ref input);

                if (_oInterferenceConduit != null)
                {
                    _oInterferenceConduit.Enabled = false;
                    State.Document.Views.Redraw();
                }
            }
            else
            {
                RhinoApp.WriteLine("Lynx4D:: " + CommandLineMessages.NothingSelected);
            }
        }
        else if (_oInterferenceConduit.Enabled)
        {
            _oInterferenceConduit.Enabled = false;
            State.Document.Views.Redraw();
        }
    }

    public void HideGeometryOverlay()
    {
        if (_oInterferenceConduit == null)
        {
            return;
        }
        if (_oInterferenceConduit.Enabled)
        {
            _oInterferenceConduit.Enabled = false;
        }
    }

    public void HideOverlays()
    {
        HidePointOverlay();
        HideGeometryOverlay();
    }

    /// <summary>
    /// Dropping both conduits makes the next Show call build new ones from the current State.
    /// </summary>
    public void ResetOverlays()
    {
        HidePointOverlay();
        HideGeometryOverlay();
        _oPointsConduit = null;
        _oInterferenceConduit = null;
    }

    /// <summary>
    /// The watcher is built once and reused; Execute returns early while Active, so repeated Start
    /// calls do not subscribe the handlers twice.
    /// </summary>
    public override void Start()
    {
        if (Watcher == null)
        {
            Watcher = new AnalysisWatcher(State);
            Watcher.Execute();
        }
        else
        {
            Watcher.Execute();
        }
    }

    public override void Stop()
    {
        // Null-safe before the first Start; Validate unsubscribes the handlers and disables the
        // text conduit.
        Watcher?.Validate();
    }

    public override void Discard()
    {
        // Stopping before dropping the reference matters, otherwise the old watcher's handlers
        // would stay attached with no way to detach them.
        Stop();
        Watcher = null;
    }

    public override void Refresh()
    {
    }

    /// <summary>
    /// If the panel is shown and its real-time box is checked, the box is cleared; otherwise the
    /// watcher is stopped here. Overlays are hidden either way.
    /// </summary>
    public override void SwitchOff()
    {
        // The checkbox is touched only when the panel is visible, because of the short-circuit
        // order; Stop runs when the panel is hidden or the box was not checked.
        if (!Rhino.UI.Panels.IsPanelVisible(PanelManager.PanelId) || !ClearRealTimeCheckBox())
        {
            Stop();
        }
        HideOverlays();
    }

    private static bool ClearRealTimeCheckBox()
    {
        System.Windows.Controls.CheckBox realTimeCheckBox = LynxForRhinoCommonView.Analisis_DSPC_RealTime_CheckBox;
        // The static view field can be null, and a null IsChecked value counts as unchecked.
        if (realTimeCheckBox != null && realTimeCheckBox.IsChecked.GetValueOrDefault())
        {
            realTimeCheckBox.IsChecked = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Static and working on session.ShadowAnalysis rather than on an instance, so the watcher can
    /// call it. A record is saved on every path, carrying ThereIsNotMeshes and empty lists when
    /// points or objects are missing.
    /// </summary>
    public static void RunShadowAnalysis(DocumentSession session)
    {

        double Sun_North_Value = session.Document.Lights.Sun.North;
        
        // Converts the sun's north value into this angle, folded back once past 360: north 30
        // gives 360 - 30 + 90 = 420, then 60; north 90 gives exactly 360, which is kept.
        double Norte = 360 - Sun_North_Value + 90;
        if(Norte > 360) 
        {
            Norte = Norte - 360;
        }
        
        double Latitud = session.Document.Lights.Sun.Latitude;
        // Each inner list is one point as [X, Y, Z].
        List<List<double>> TargetPoints = new List<List<double>>();
        List<List<List<List<double>>>> Interference = new List<List<List<List<double>>>>();

        EAnalysis_CSPD_Shadow_Result shadowResult = EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes;

        (List<TrackedObject>, List<TrackedObject>, List<TrackedObject>) pointGroups = TrackedObject.Partition(session.ShadowAnalysis.SelectedPoints);
        List<TrackedObject> targetPointInLayer = pointGroups.Item1;
        List<TrackedObject> targetPointInSelection = pointGroups.Item2;
        session.ShadowAnalysis.SelectedPoints = targetPointInLayer;

        // Counts the selection group before null points are filtered out, so it can exceed
        // TargetPoints.Count.
        session.ShadowAnalysis.PointCount = targetPointInSelection.Count;

        foreach (TrackedObject oTargetPoint in targetPointInSelection)
        {
            Rhino.Geometry.Point ptarget = new ObjRef(oTargetPoint.ObjectId).Point();
            if (ptarget != null)
            {
                TargetPoints.Add(new List<double>() { ptarget.Location.X, ptarget.Location.Y, ptarget.Location.Z });
            }
        }

        if (TargetPoints.Count == 0)
        {
            RhinoApp.WriteLine("Lynx4D:: Select Point for analysis. Help: 'CSPDiagrama' panel > 'Select Points' button (max.: 5 points)");
        }
        else
        {
            (List<TrackedObject>, List<TrackedObject>, List<TrackedObject>) objectGroups = TrackedObject.Partition(session.ShadowAnalysis.SelectedObjects);
            session.ShadowAnalysis.SelectedObjects = objectGroups.Item1;
            List<TrackedObject> objectsInSelectionInterference = objectGroups.Item2;
            // Set only when at least one target point resolved; otherwise ObjectCount keeps its
            // previous value.
            session.ShadowAnalysis.ObjectCount = objectsInSelectionInterference.Count;

            if (objectsInSelectionInterference.Count == 0)
            {
                RhinoApp.WriteLine("Lynx4D:: Select Objects for analysis. Help: 'CSPDiagrama' panel > 'Select Objects' button");
            }
            else
            {
                (List<List<List<List<double>>>>, EAnalysis_CSPD_Shadow_Result) shadowGeometry = ShadowGeometryCollector.CollectShadowGeometry(session, objectsInSelectionInterference);
                Interference = shadowGeometry.Item1;
                shadowResult = shadowGeometry.Item2;

                // An empty result overrides whatever code the collector returned.
                if (Interference.Count == 0)
                {
                    shadowResult = EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes;
                    RhinoApp.WriteLine("Lynx4D:: Select Objects for analysis. Help: 'CSPDiagrama panel' > 'Get Objects button'");
                }

            }
        }

        // Built on every path, with Puntos and Mallas possibly empty.
        NegocioPlugin negocioPlugin = new()
        {
            Producto = "rhino",
            Version = AppInfo.GetInfo().Version,
            Comando = "lyShadowAnalysisLD",
            Codigo = shadowResult.ToString(),
            Norte = Norte,
            Latitud = Latitud,
            Puntos = TargetPoints,
            Mallas = Interference
        };

        new PluginSaver().Save(negocioPlugin);

    }

    /// <summary>
    /// Its Conduit is the text conduit; the controller's Watcher holds this watcher.
    /// </summary>
    private class AnalysisWatcher : ShadowAnalysisBase
    {
        /// <summary>
        /// Set by the Sun.Changed handler, then read and cleared in the next Idle pass.
        /// </summary>
        private bool _sunChanged;

        public AnalysisWatcher(DocumentSession session)
        {
            Session = session;

        }


        /// <summary>
        /// Returns true at once if either group size differs from the stored counts, leaving the
        /// lists untouched; RunShadowAnalysis then stores the new counts. For example, PointCount 3
        /// with 2 selectable points now returns true. With equal counts, it refreshes serials,
        /// rewrites the stored lists and returns true only if a selectable group reported an
        /// update.
        /// </summary>
        private bool ContentChangeInSelectObjects()
        {
            (var targetInLayerTargetPoint, var targetInSelectionTargetPoint, var nonSelectableTargetPoint) = TrackedObject.Partition(Session.ShadowAnalysis.SelectedPoints);
            (var objectsInLayerInterference, var targetInSelectionInterference, var nonSelectableInterference) = TrackedObject.Partition(Session.ShadowAnalysis.SelectedObjects);

            int countTargetPoint = targetInSelectionTargetPoint.Count;
            int countInterference = targetInSelectionInterference.Count;

            if(Session.ShadowAnalysis.PointCount != countTargetPoint || Session.ShadowAnalysis.ObjectCount != countInterference)
            {
                return true;
            }
            else
            {
                Session.ShadowAnalysis.PointCount = countTargetPoint;
                Session.ShadowAnalysis.ObjectCount = countInterference;
            }

            (bool targetPointUpdated, List<TrackedObject> refreshedTargetPoint) = TrackedObject.RefreshSerials(targetInSelectionTargetPoint);
            (bool interferenceUpdated, List<TrackedObject> refreshedInterference) = TrackedObject.RefreshSerials(targetInSelectionInterference);

            // Update flags of the non-selectable groups are discarded, so changes to them never
            // trigger a rerun.
            List<TrackedObject> refreshedNonSelectableTargetPoint = TrackedObject.RefreshSerials(nonSelectableTargetPoint).Item2;
            List<TrackedObject> refreshedNonSelectableInterference = TrackedObject.RefreshSerials(nonSelectableInterference).Item2;

            // The first partition group is not carried over; the stored lists keep only the
            // selectable and non-selectable members.
            Session.ShadowAnalysis.SelectedPoints = TrackedObject.Union(refreshedTargetPoint, refreshedNonSelectableTargetPoint);
            Session.ShadowAnalysis.SelectedObjects = TrackedObject.Union(refreshedInterference, refreshedNonSelectableInterference);

            if (targetPointUpdated || interferenceUpdated)
            {
                return true;
            } else
            {
                return false;
            }
        }

        /// <summary>
        /// Idle runs on every application idle pass, so the checks below stay cheap unless a flag
        /// is set.
        /// </summary>
        private void OnIdle(object sender, EventArgs e)
        {
            Idle();
        }
        private void OnDeselectAllObjects(object sender, RhinoDeselectAllObjectsEventArgs e)
        {
           // Document handlers only mark the watcher ready, so a burst of events leads to a single
           // check in the next Idle pass.
           IsReady = true;
        }
        private void OnDeleteRhinoObject(object sender, RhinoObjectEventArgs e)
        {
            IsReady = true;
        }
        private void OnReplaceRhinoObject(object sender, RhinoReplaceObjectEventArgs e)
        {
            IsReady = true;
        }
        private void OnLayerTableEvent(object sender, LayerTableEventArgs e)
        {
            IsReady = true;
        }

        private void OnSunChange(object sender, Rhino.Render.RenderPropertyChangedEvent e)
        {
            _sunChanged = true;
            
        }

        /// <summary>
        /// Runs the analysis once right away with the point mode fixed, enables the text conduit
        /// (creating it on first use), then subscribes the handlers. Active is set last, so the
        /// early return blocks only fully started watchers.
        /// </summary>
        public override void Execute()
        {
            if (Active) return;

            Session.ShadowAnalysis.PointMode = AnalysisController.PointMode2.Fixed;
            AnalysisController.RunShadowAnalysis(Session);

            if (Conduit == null)
            {
                Conduit = new ShadingTextConduit(Session);
                Conduit.Enable();
            }
            else
            {
                Conduit.Enable();
            }

            Rhino.RhinoApp.Idle += OnIdle;
            RhinoDoc.DeselectAllObjects += OnDeselectAllObjects;
            RhinoDoc.DeleteRhinoObject += OnDeleteRhinoObject;
            RhinoDoc.ReplaceRhinoObject += OnReplaceRhinoObject;
            RhinoDoc.LayerTableEvent += OnLayerTableEvent;
            Rhino.Render.Sun.Changed += OnSunChange;

            Active = true;
        }

        /// <summary>
        /// Must remove exactly the handlers Execute added, or a handler would stay attached after
        /// Stop. The conduit is disabled but kept, so a later Execute re-enables the same one.
        /// </summary>
        public override void Validate()
        {
            if (!Active) return;

            Rhino.RhinoApp.Idle -= OnIdle;
            RhinoDoc.DeselectAllObjects -= OnDeselectAllObjects;
            RhinoDoc.DeleteRhinoObject -= OnDeleteRhinoObject;
            RhinoDoc.ReplaceRhinoObject -= OnReplaceRhinoObject;
            RhinoDoc.LayerTableEvent -= OnLayerTableEvent;
            Rhino.Render.Sun.Changed -= OnSunChange;

            Conduit?.Disable();
            Active = false;
        }

        public override void Idle()
        {
            // IsReady is checked first, so the selection comparison runs only after a document
            // event.
            if (IsReady && ContentChangeInSelectObjects())
            {
                AnalysisController.RunShadowAnalysis(Session);
                Session.Document.Views.Redraw();
            }

            if (_sunChanged)
            {
                UpdateSunCommand updateSun = new(Session);
                updateSun.Go();
            }

            // Both flags are cleared even when no rerun happened, so each event is handled once.
            IsReady = false;
            _sunChanged = false;
        }
    }

    /// <summary>
    /// Execute sets this to Fixed before each initial analysis run.
    /// </summary>
    public enum PointMode2
    {
        Fixed,
        Live,
        Selected,
    }
    public enum DensityMode
    {
        LowDensity,
        HighDensity,
    }
}
