using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

using LanriRen.AlnoviaCharts;
using LynxForRhinoCommon.Views;

/// <summary>
/// Drives the object analysis. It keeps the analysed objects, the values measured on each of them
/// (length, area, volume, degree, number of points), and fills the panel's object charts with one
/// bar per object.
/// </summary>
internal class AnalysisManager : ComponentBase
{
    private const string Tipo = "Type";
    private const string Longitud = "Length";
    private const string Area = "Area";
    private const string Volumen = "Volume";
    private const string Grado = "Degree";
    private const string NumeroPuntos = "Points";

    /// <summary>
    /// The values of each analysed object, keyed by its id: a TextItem with its type and one
    /// DoubleItem or NumberItem per value that applies to it.
    /// </summary>
    public Dictionary<Guid, List<ItemBase>> mDictionaryObjetos = new Dictionary<Guid, List<ItemBase>>();

    private int _apariencia = 0;

    List<TrackedObject> _objectsToAdd = new List<TrackedObject>();
    List<TrackedObject> _objectsToSelect = new List<TrackedObject>();
    List<TrackedObject> _selectedObjects = new List<TrackedObject>();

    public AnalysisManager(DocumentSession session)
    {
        State = session;
    }

    /// <summary>
    /// Baked objects are objects of the document, the only kind the commands pass.
    /// </summary>
    public enum ModificationType
    {
        Baked,
    }

    public enum LTaskType
    {
        All,
        Select,
        Remove,
    }

    /// <summary>
    /// The analysed objects.
    /// </summary>
    public List<TrackedObject> ObjectsToAdd
    {
        get { return _objectsToAdd; }
        set { _objectsToAdd = value; }
    }

    public List<TrackedObject> ObjectsToSelect
    {
        get { return _objectsToSelect; }
        set { _objectsToSelect = value; }
    }

    public List<TrackedObject> SelectedObjects
    {
        get { return _selectedObjects; }
        set { _selectedObjects = value; }
    }

    /// <summary>
    /// As in the controller, the watcher is null until real-time analysis is first
    /// switched on.
    /// </summary>
    public new AnalysisWatcher Watcher
    {
        get { return (AnalysisWatcher)base.Watcher; }
        set { base.Watcher = value; }
    }

    /// <summary>
    /// Adds the objects to the analysed set (Union ignores ids already in it). True when the set
    /// grew.
    /// </summary>
    public bool AddObjects(ModificationType pType, List<TrackedObject> pObjects)
    {
        int count = ObjectsToAdd.Count;
        ObjectsToAdd = TrackedObject.Union(ObjectsToAdd, pObjects);
        return ObjectsToAdd.Count != count;
    }

    /// <summary>
    /// Select replaces the analysed set, Remove takes the objects away from it, and All checks it
    /// against the document: deleted objects leave it and, when an object changed, every value is
    /// dropped so that Recalculate measures them again. True when the set or an object changed.
    /// </summary>
    public bool RunTask(LTaskType pTask, List<TrackedObject>? pObjects)
    {
        List<TrackedObject> previous = ObjectsToAdd;
        bool changed = false;

        switch (pTask)
        {
            case LTaskType.Select:
                ObjectsToAdd = TrackedObject.Union(new List<TrackedObject>(), pObjects);
                break;
            case LTaskType.Remove:
                ObjectsToAdd = TrackedObject.Difference(ObjectsToAdd, pObjects);
                break;
            case LTaskType.All:
                (bool updated, List<TrackedObject> objects) = TrackedObject.RefreshSerials(TrackedObject.Partition(ObjectsToAdd).Item1);
                ObjectsToAdd = objects;
                if (updated)
                {
                    mDictionaryObjetos.Clear();
                    changed = true;
                }
                break;
        }

        return changed || TrackedObject.Difference(previous, ObjectsToAdd).Count > 0 || TrackedObject.Difference(ObjectsToAdd, previous).Count > 0;
    }

    /// <summary>
    /// Measures the analysed objects that have no values yet and drops the values of objects that
    /// left the set.
    /// </summary>
    public void Recalculate(bool pRefresh)
    {
        List<TrackedObject> objects = TrackedObject.Partition(ObjectsToAdd).Item1;
        HashSet<Guid> ids = new HashSet<Guid>(objects.Select(o => o.ObjectId));

        foreach (Guid id in mDictionaryObjetos.Keys.Where(k => !ids.Contains(k)).ToList())
        {
            mDictionaryObjetos.Remove(id);
        }
        foreach (TrackedObject oObject in objects)
        {
            if (!mDictionaryObjetos.ContainsKey(oObject.ObjectId))
            {
                mDictionaryObjetos[oObject.ObjectId] = MeasureObject(oObject.ObjectId);
            }
        }

        if (pRefresh)
        {
            CommandMethod_Refresh(false);
        }
    }

    /// <summary>
    /// Drops every value and measures all the analysed objects again.
    /// </summary>
    public void RestartAnalysisData(bool pRefresh)
    {
        mDictionaryObjetos.Clear();
        Recalculate(pRefresh);
    }

    /// <summary>
    /// Values through the host's geometry: curves give length, degree and control points; breps
    /// (surfaces and extrusions as breps) and meshes give area, and volume when closed; meshes and
    /// point clouds give their points, a point gives one.
    /// </summary>
    private static List<ItemBase> MeasureObject(Guid id)
    {
        List<ItemBase> values = new List<ItemBase>();
        GeometryBase geometry = new ObjRef(id).Object().DuplicateGeometry();

        values.Add(new TextItem { Id = id, Label = Tipo, Text = geometry.ObjectType.ToString() });

        if (geometry is Surface surface)
        {
            geometry = surface.ToBrep();
        }

        if (geometry is Curve curve)
        {
            NurbsCurve nurbs = curve.ToNurbsCurve();
            values.Add(new DoubleItem { Id = id, Label = Longitud, Value = curve.GetLength() });
            values.Add(new NumberItem { Id = id, Label = Grado, Number = nurbs.Degree });
            values.Add(new NumberItem { Id = id, Label = NumeroPuntos, Number = nurbs.Points.Count });
        }
        else if (geometry is Brep brep)
        {
            values.Add(new DoubleItem { Id = id, Label = Area, Value = AreaMassProperties.Compute(brep).Area });
            if (brep.IsSolid)
            {
                values.Add(new DoubleItem { Id = id, Label = Volumen, Value = VolumeMassProperties.Compute(brep).Volume });
            }
        }
        else if (geometry is Mesh mesh)
        {
            values.Add(new DoubleItem { Id = id, Label = Area, Value = AreaMassProperties.Compute(mesh).Area });
            if (mesh.IsClosed)
            {
                values.Add(new DoubleItem { Id = id, Label = Volumen, Value = VolumeMassProperties.Compute(mesh).Volume });
            }
            values.Add(new NumberItem { Id = id, Label = NumeroPuntos, Number = mesh.Vertices.Count });
        }
        else if (geometry is PointCloud pointCloud)
        {
            values.Add(new NumberItem { Id = id, Label = NumeroPuntos, Number = pointCloud.GetPoints().Length });
        }
        else if (geometry is Rhino.Geometry.Point)
        {
            values.Add(new NumberItem { Id = id, Label = NumeroPuntos, Number = 1 });
        }

        return values;
    }

    /// <summary>
    /// The objects that carry the named value, with that value (1 for the type), in the order they
    /// were analysed.
    /// </summary>
    private List<(Guid Id, string Type, double Value)> GetValues(string pLabel)
    {
        List<(Guid, string, double)> values = new List<(Guid, string, double)>();
        foreach (KeyValuePair<Guid, List<ItemBase>> oObject in mDictionaryObjetos)
        {
            string type = oObject.Value.OfType<TextItem>().First().Text;
            foreach (ItemBase item in oObject.Value.Where(i => i.Label == pLabel))
            {
                values.Add((oObject.Key, type, item is NumberItem number ? number.Number : item is DoubleItem real ? real.Value : 1));
            }
        }
        return values;
    }

    /// <summary>
    /// The analysed objects whose type matches the search expression; none when it is not valid.
    /// </summary>
    private List<(Guid Id, string Type, double Value)> Search(string pExpression)
    {
        if (SearchError(pExpression) != string.Empty)
        {
            return new List<(Guid, string, double)>();
        }
        return GetValues(Tipo).Where(v => Regex.IsMatch(v.Type, pExpression, RegexOptions.IgnoreCase)).ToList();
    }

    /// <summary>
    /// The message for a search expression that is not a valid regular expression, else empty.
    /// </summary>
    private static string SearchError(string pExpression)
    {
        try
        {
            Regex.Match(string.Empty, pExpression ?? string.Empty);
            return string.Empty;
        }
        catch (ArgumentException ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// Refills the panel's charts, when the panel is shown, and redraws. With pRecalculate the
    /// values are first brought up to date.
    /// </summary>
    public void CommandMethod_Refresh(bool pRecalculate)
    {
        if (pRecalculate)
        {
            Recalculate(false);
        }
        if (Rhino.UI.Panels.IsPanelVisible(PanelManager.PanelId))
        {
            FillCharts();
        }
        State.Document.Views.Redraw();
    }

    /// <summary>
    /// Starts the watcher once and reuses it; Execute returns early while it is active.
    /// </summary>
    public override void Start()
    {
        if (Watcher == null)
        {
            Watcher = new AnalysisWatcher(State);
        }
        Watcher.Execute();
    }

    public override void Stop()
    {
        Watcher?.Validate();
    }

    public override void Discard()
    {
        Stop();
        Watcher = null;
    }

    public override void Refresh()
    {
        CommandMethod_Refresh(true);
    }

    /// <summary>
    /// If the panel shows the real-time box checked, it is cleared, which stops the watcher;
    /// otherwise the watcher is stopped here.
    /// </summary>
    public override void SwitchOff()
    {
        if (!(Rhino.UI.Panels.IsPanelVisible(PanelManager.PanelId) && ClearRealTimeCheckBox()))
        {
            Stop();
        }
    }

    private static bool ClearRealTimeCheckBox()
    {
        System.Windows.Controls.CheckBox realTimeCheckBox = LynxForRhinoCommonView.Analisis_Objeto_RealTime_CheckBox;
        if (realTimeCheckBox != null && realTimeCheckBox.IsChecked.GetValueOrDefault())
        {
            realTimeCheckBox.IsChecked = false;
            return true;
        }
        return false;
    }

    // CHARTS (WPF) ==================================================================================

    /// <summary>
    /// Index of the appearance of the bars: 1 colours each bar by its value, from blue (lowest) to
    /// red (highest); any other index gives every bar the primary colour.
    /// </summary>
    public void CambiarApariencia_Indice(int pIndex)
    {
        _apariencia = pIndex;
    }

    public void CambiarApariencia_General(AlnoviaChart_HorizontalBar pChart)
    {
        if (pChart?.Alnovia_ItemsSource == null)
        {
            return;
        }
        foreach (AlnoviaBar_Horizontal bar in pChart.Alnovia_ItemsSource)
        {
            System.Drawing.Color color = _apariencia == 1 ? BarColor(bar.Alnovia_Value, bar.Alnovia_Maximum) : DisplayStyles.PrimaryColor;
            bar.Alnovia_Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(color.R, color.G, color.B));
        }
    }

    private static System.Drawing.Color BarColor(double pValue, double pMaximum)
    {
        double h = pMaximum > 0 ? 0.667 - pValue * (0.667 / pMaximum) : 0.667;
        return new Rhino.Display.ColorHSL(h, 1, 0.5).ToArgbColor();
    }

    /// <summary>
    /// Keeps in the chart only the bars whose value lies within the range.
    /// </summary>
    public void CambiarRango_General(AlnoviaChart_HorizontalBar pChart, double pLower, double pUpper)
    {
        FillChart(pChart, GetValues((string)pChart.Tag).Where(v => v.Value >= pLower && v.Value <= pUpper).ToList());
    }

    /// <summary>
    /// Shows under the search box why its expression is not valid, or nothing when it is.
    /// </summary>
    public static void MostrarError_De_Expresion_De_Busqueda()
    {
        if (LynxForRhinoCommonView.Analisis_Objeto_Expresion_Test_TextBlock != null)
        {
            LynxForRhinoCommonView.Analisis_Objeto_Expresion_Test_TextBlock.Text = SearchError(LynxForRhinoCommonView.Analisis_Objeto_Expresion_Expresion_TextBox?.Text);
        }
    }

    private void FillCharts()
    {
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_Expresion_Diagrama, Search(LynxForRhinoCommonView.Analisis_Objeto_Expresion_Expresion_TextBox?.Text ?? string.Empty), Tipo);
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_Longitud_Diagrama, GetValues(Longitud), Longitud, LynxForRhinoCommonView.Analisis_Objeto_Longitud_Rango);
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_Area_Diagrama, GetValues(Area), Area, LynxForRhinoCommonView.Analisis_Objeto_Area_Rango);
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_Volumen_Diagrama, GetValues(Volumen), Volumen, LynxForRhinoCommonView.Analisis_Objeto_Volumen_Rango);
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_Grado_Diagrama, GetValues(Grado), Grado);
        FillChart(LynxForRhinoCommonView.Analisis_Objeto_NumeroPuntos_Diagrama, GetValues(NumeroPuntos), NumeroPuntos, LynxForRhinoCommonView.Analisis_Objeto_NumeroPuntos_Rango);
    }

    /// <summary>
    /// Gives the chart its value name (kept in Tag for CambiarRango_General) and the range slider
    /// the span of the values, then fills the chart.
    /// </summary>
    private void FillChart(AlnoviaChart_HorizontalBar pChart, List<(Guid Id, string Type, double Value)> pValues, string pLabel, LanriRen.AlnoviaControls.AlnoviaSlider_2Th_2Tb? pRange = null)
    {
        if (pChart == null)
        {
            return;
        }
        pChart.Tag = pLabel;
        if (pRange != null)
        {
            pRange.Alnovia_Minimum = 0;
            pRange.Alnovia_Maximum = pValues.Count > 0 ? pValues.Max(v => v.Value) : 0;
            pRange.Alnovia_LowerValue = pRange.Alnovia_Minimum;
            pRange.Alnovia_UpperValue = pRange.Alnovia_Maximum;
        }
        FillChart(pChart, pValues);
    }

    /// <summary>
    /// One bar per object, carrying its id, so that a click selects it and a double-click zooms to it.
    /// </summary>
    private void FillChart(AlnoviaChart_HorizontalBar pChart, List<(Guid Id, string Type, double Value)> pValues)
    {
        double maximum = pValues.Count > 0 ? pValues.Max(v => v.Value) : 0;
        List<AlnoviaBar_Horizontal> bars = new List<AlnoviaBar_Horizontal>();
        foreach ((Guid id, string type, double value) in pValues)
        {
            bars.Add(new AlnoviaBar_Horizontal
            {
                Alnovia_Id = id,
                Alnovia_Tag = type,
                Alnovia_Minimum = 0,
                Alnovia_Maximum = maximum,
                Alnovia_Value = value,
                Alnovia_Text = type + ": " + Math.Round(value, 3).ToString(),
            });
        }
        pChart.Alnovia_ItemsSource = bars;
        CambiarApariencia_General(pChart);
    }

    /// <summary>
    /// Watches the document while real-time analysis is on: a deleted or replaced object makes the
    /// next idle check the analysed set and, if it changed, measure again. Its conduit shows the
    /// object count.
    /// </summary>
    internal class AnalysisWatcher : ShadowAnalysisBase
    {
        public AnalysisWatcher(DocumentSession session)
        {
            Session = session;
        }

        public bool AutoUpdate
        {
            get { return Active; }
        }

        public bool bDisplayConduitPointsAnalysis
        {
            get { return Conduit != null && Conduit.Enabled; }
        }

        private void OnIdle(object sender, EventArgs e)
        {
            Idle();
        }
        private void OnDeleteRhinoObject(object sender, RhinoObjectEventArgs e)
        {
            IsReady = true;
        }
        private void OnReplaceRhinoObject(object sender, RhinoReplaceObjectEventArgs e)
        {
            IsReady = true;
        }

        /// <summary>
        /// Measures straight away, then subscribes to the events that drive later measures.
        /// </summary>
        public override void Execute()
        {
            if (Active) return;

            if (Conduit == null)
            {
                Conduit = new ObjectCountConduit(Session);
            }
            Conduit.Enable();
            Session.ObjectAnalysis.RestartAnalysisData(true);

            Rhino.RhinoApp.Idle += OnIdle;
            RhinoDoc.DeleteRhinoObject += OnDeleteRhinoObject;
            RhinoDoc.ReplaceRhinoObject += OnReplaceRhinoObject;

            Active = true;
        }

        /// <summary>
        /// Removes exactly the handlers that Execute added.
        /// </summary>
        public override void Validate()
        {
            if (!Active) return;

            Rhino.RhinoApp.Idle -= OnIdle;
            RhinoDoc.DeleteRhinoObject -= OnDeleteRhinoObject;
            RhinoDoc.ReplaceRhinoObject -= OnReplaceRhinoObject;

            Conduit?.Disable();
            Active = false;
        }

        public override void Idle()
        {
            if (IsReady && Session.ObjectAnalysis.RunTask(LTaskType.All, null))
            {
                Session.ObjectAnalysis.Recalculate(true);
            }
            IsReady = false;
        }
    }
}
