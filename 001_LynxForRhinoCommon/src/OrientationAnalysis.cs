/*
 * Measures how each face of meshes built from the tracked input objects is oriented and shows the
 * result in the viewport. Alpha is the angle of a face normal's horizontal part, measured after
 * rotating it by the north angle. Beta is how far the normal rises above or drops below the
 * horizontal. RunAnalysis meshes the inputs and fills one MeshAnalysis per mesh with per-face
 * values and colors. It then enables the display conduits chosen in the panel and blocks on a
 * command-line prompt, during which panel controls can call RefreshAnalysis and the Enable/Disable
 * methods. The nested conduits read this object's _meshAnalyses, _boundingBox and displayJump on
 * every redraw, while the Add methods write the current results into the document.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LynxForRhinoCommon;
using LynxForRhinoCommon.Views;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;
using Rhino.Input;

// ReSharper disable once CheckNamespace
internal class OrientationAnalysis : ComponentBase {

    /// <summary>
    /// Reference direction for Alpha. A rotated horizontal projection that points along -Y gives
    /// Alpha 0, and the unsigned angle grows to 180 as the projection turns toward +Y.
    /// </summary>
    private static readonly Vector3d _globalNormalVector = new Vector3d(0, -1, 0);

    public (double, double) PrimaryRange { get; set; }

    public (double, double) SecondaryRange { get; set; }
    
    /// <summary>Number of decimals toshow in the analisis values.</summary>
    public int DecimalPlaces = 3;

    /// <summary>Objects to analyze.</summary>
    private List<TrackedObject> _inputObjects = new();

    /// <summary>Meshes to analyze.</summary>
    private List<MeshAnalysis> _meshAnalyses = new();

    /// <summary>Bounding box of the document objects.</summary>
    private BoundingBox _boundingBox;

    /// <summary>North angle in degrees.</summary>
    private double _northAngle;

    /// <summary>North angle in radians.</summary>
    private double _northAngleRadians;

    /// <summary>Title to show in the viewpor when the command is running. It is an additional display conduit.</summary>
    private TitleConduit _displayConduit_Title;

    /// <summary>Mesh display conduit false colors.</summary>
    private FalseColorConduit _displayConduit_MeshFalseColors;

    /// <summary>Mesh wireframe display conduit.</summary>
    private MeshWireConduit _displayConduit_MeshWires;

    /// <summary>Analyzed points display conduit.</summary>
    private PointConduit _displayConduit_AnalyzedPoints;

    /// <summary>Values as black text display conduit.</summary>
    private ValueTextConduit _displayConduit_DisplayValuesLinesBlackText;

    /// <summary>Values as colored text display conduit.</summary>
    private ColoredTextConduit _displayConduit_DisplayValuesLinesObjectColorText;

    /// <summary>Values as dots display conduit.</summary>
    private DotConduit _displayConduit_DisplayValuesDotsBlackText;

    /// <summary>Values as colored dots display conduit.</summary>
    private ColoredDotConduit _displayConduit_DisplayValuesDotsObjectColorText;
    
    /// <summary>
    /// Incremented once per analyzed face by AnalyzeFaces and reset at the start of RunAnalysis.
    /// </summary>
    private int num_PointsCalculated = 0;
    /// <summary>
    /// Incremented by IsSensorVisible for each face inside the slider ranges. RunAnalysis and
    /// RefreshAnalysis reset it before recounting, and CalculateMaxPointsDisplayed turns it into
    /// displayJump.
    /// </summary>
    private int num_PointsDisplayed = 0;
    /// <summary>
    /// Stride the value conduits and Add*TextDots use to walk faces. A value of 1 labels every
    /// face; 3 labels faces 0, 3, 6 and so on. The point conduit and the point-cloud methods visit
    /// every face regardless.
    /// </summary>
    private int displayJump = 1;
    /// <summary>
    /// Target number of value labels that sets the stride: roughly one face in every (visible /
    /// 1000) gets a label.
    /// </summary>
    private readonly int maxPointsToDisplay = 1000;

    /// <summary>
    /// Takes the session and the objects to analyze; nothing is meshed or drawn until RunAnalysis
    /// is called.
    /// </summary>
    public OrientationAnalysis(DocumentSession session, List<TrackedObject> inputObjects) {
        State = session;
        _inputObjects = inputObjects;
        _northAngle = State.Document.Lights.Sun.North;
        // The value stored here is replaced in RunAnalysis, which recomputes _northAngleRadians
        // from the sun's north value before any face is analyzed.
        _northAngleRadians = RhinoMath.ToRadians((Math.PI / 2) - RhinoMath.ToRadians(_northAngle));
    }

    /// <summary>
    /// Derives displayJump from the running count of in-range faces so the value conduits draw
    /// about maxPointsToDisplay labels at most.
    /// </summary>
    private void CalculateMaxPointsDisplayed() {
        // Both operands are int, so the division truncates before the conversion to double: 2,999
        // visible faces give 2, and 2,500 give 2 as well, so Math.Round has nothing left to round.
        double quotient = num_PointsDisplayed / this.maxPointsToDisplay;
        this.displayJump = (int) Math.Round(quotient, 0);

        // Min jump value
        if (this.displayJump < 1) {
            // With fewer than 1,000 visible faces the quotient is 0. Clamping to 1 keeps the
            // stride positive, because a stride of 0 would never advance the label loops.
            this.displayJump = 1;
        }
    }
    
    /// <summary>
    /// Start, Stop, Discard and Refresh are empty overrides of ComponentBase; the analysis work is
    /// driven through RunAnalysis and the public helpers below.
    /// </summary>
    public override void Start() {
    }

    public override void Stop() {
    }

    public override void Discard() {
    }

    public override void Refresh() {
    }

    /// <summary>
    /// DisableAllConduits checks each conduit for null, so this is harmless before RunAnalysis has
    /// created any conduits.
    /// </summary>
    public override void SwitchOff() {
        DisableAllConduits();
        Stop();
    }

    /// <summary>
    /// Turns a face normal into signed Alpha and Beta angles in degrees plus Alpha's text form.
    /// Example with northAngleRadians 0: normal (1,0,0) gives Alpha -90 and Beta 0. Normal
    /// (0,-0.707,0.707) gives Alpha 0 and Beta 45. Normal (0,0,1) gives Alpha +Infinity, Beta 90
    /// and empty text.
    /// </summary>
    public static (double Alpha, double Beta, string AlphaText) ComputeOrientation(Point3d point, Vector3d normal, double northAngleRadians) {

        double alphaAngle;
        double betaAngle;
        string alphaText;
        
        // Rounding to 3 decimals makes nearly vertical normals such as (0.0004, 0, 1) become
        // exactly vertical, so they take the zero-projection branch below.
        Vector3d roundedNormal = new Vector3d(Math.Round(normal.X, 3), Math.Round(normal.Y, 3), Math.Round(normal.Z, 3));
        // Horizontal projection of the normal; Beta is the angle between the normal and this
        // vector.
        Vector3d normalForBeta = new Vector3d(roundedNormal.X, roundedNormal.Y, 0);
        Vector3d rotatedProjection = new Vector3d(roundedNormal.X, roundedNormal.Y, 0);
        // Rotate changes rotatedProjection in place about the world Z axis, so Alpha is measured
        // from the north-adjusted direction while normalForBeta stays unrotated.
        rotatedProjection.Rotate(northAngleRadians, new Vector3d(0, 0, 1));

        // A vertical normal has no horizontal direction, so Alpha is set to an infinity and the
        // text to empty. Callers test for this: the color helper falls back to LabelColor, range
        // checks ignore Alpha, and label code skips empty text.
        if (normalForBeta.IsZero) {
            alphaAngle = Double.PositiveInfinity;
            betaAngle = 90;
            alphaText = string.Empty;         
            // True when adding the normal's Z lowers the point, i.e. the normal points down; the
            // face then gets Alpha -Infinity and Beta -90.
            if (point.Z + roundedNormal.Z < point.Z) {
                alphaAngle = Double.NegativeInfinity;
                betaAngle = -betaAngle;
                alphaText = string.Empty;
            }            
        }

        else {
            
            // VectorAngle gives an unsigned angle between 0 and 180 degrees, rounded here to 3
            // decimals.
            alphaAngle = Math.Round(RhinoMath.ToDegrees(Vector3d.VectorAngle(_globalNormalVector, rotatedProjection)), 3);
            // A rotated projection with positive X makes Alpha negative, so Alpha spans -180 to
            // 180. Projections along ±Y keep the positive value.
            if (point.X + rotatedProjection.X > point.X) {
                alphaAngle = -alphaAngle;
            }

            // The angle to the horizontal projection is 0 to 90 degrees. It is negated for
            // downward normals, so Beta spans -90 to 90.
            betaAngle = Math.Round(RhinoMath.ToDegrees(Vector3d.VectorAngle(roundedNormal, normalForBeta)), 3);            
            if (point.Z + roundedNormal.Z < point.Z) {
                betaAngle = -betaAngle;
            }

            // Uses the current culture's number format and the already 3-decimal Alpha;
            // DecimalPlaces is not applied here.
            alphaText = alphaAngle.ToString();

        }

        return (alphaAngle, betaAngle, alphaText);
    }

    /// <summary>Gets the Alpha color for an angle.</summary>
    /// <param name="angle">Angle value.</param>
    /// <returns>A Color value.</returns>
    private static Color GetAlphaColor(double angle) {

        // Returned unchanged for infinite Alpha, i.e. faces with vertical normals.
        Color alphaColor = DisplayStyles.LabelColor;

        if (!Double.IsInfinity(angle)) {

            double anglePositive = Math.Abs(angle);
            const double huePerDegree = 0.003705;
            const double lightness = 0.5;

            // Hue runs from 0 (red) at Alpha 0 to 180 × 0.003705 ≈ 0.667 (blue) at ±180, so 90
            // gives about 0.333 (green). The sign of Alpha does not change the color.
            double hue = anglePositive * huePerDegree;
            alphaColor = new ColorHSL(hue, 1, lightness).ToArgbColor();
        }
        return alphaColor;
    }

    /// <summary>Gets the Beta color for an angle.</summary>
    /// <param name="angle">Angle value.</param>
    /// <returns>A Color value.</returns>
    private static Color GetBetaColor(double angle) {

        const double huePerDegree = 0.003705;
        const double lightness = 0.5;

        // Beta 90 gives hue 0, Beta 0 gives about 0.333, and Beta -90 gives about 0.667. Beta is
        // always finite, so no fallback color is needed.
        double hue = (-angle   + 90) * huePerDegree;

        return new ColorHSL(hue, 1, lightness).ToArgbColor();
    }
    /// <summary>Refreshes de Rhino ViewPort.</summary>
    public void RedrawViews() {
        // Triggers the viewport repaint so enabled conduits redraw with the current _meshAnalyses.
        State.Document.Views.Redraw();
    }

    /// <summary>Reloads Orientation Analysis View.</summary>
    public void RefreshAnalysis() {

        // Reapplies the current slider ranges to results already computed, without recomputing any
        // angles; a change of north needs RunAnalysis.
        try {

            // The count is rebuilt by IsSensorVisible inside UpdateVisibility, so it must be
            // zeroed first or faces would be counted twice.
            num_PointsDisplayed = 0;
            this.displayJump = 1;

            // Only the color mesh for the selected mode is rebuilt; the other mode's mesh keeps
            // the colors from its last build.
            if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked) {
                
                foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {                    
                    objAngleAnalysis.UpdateVisibility();
                    objAngleAnalysis.BuildHorizontalMesh();
                }

            }
            else {

                foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {                   
                    objAngleAnalysis.UpdateVisibility();
                    objAngleAnalysis.BuildVerticalMesh();

                }
            }
                       
            // Runs after every UpdateVisibility call so the stride reflects the total in-range
            // count across all meshes.
            CalculateMaxPointsDisplayed();

        }
        catch {

            // Any exception in the loop ends the refresh with only this message; analyses already
            // updated keep their new state.
            RhinoApp.WriteLine("Lynx4D:: Error in lyOrientationAnalysis command.");

        }
    }

    /// <summary>
    /// Full analysis pass. It returns false when nothing could be meshed or an exception occurred,
    /// and true after the user answers the prompt and the display is torn down.
    /// </summary>
    public bool RunAnalysis() {

        try {

            // All three counters start over, because CalculateMaxPointsDisplayed below works from
            // the running total.
            num_PointsCalculated = 0;
            num_PointsDisplayed = 0;
            this.displayJump = 1;


            double northAngle = State.Document.Lights.Sun.North;
            // Radians value passed to every AnalyzeFaces call below; it replaces the constructor's
            // value.
            this._northAngleRadians = ((Math.PI / 2) - RhinoMath.ToRadians(northAngle));

            // One mesh per input object that MeshBuilder can mesh with the shared analysis mesh
            // settings.
            List<Mesh> meshes = MeshBuilder.MeshFromObjects(this._inputObjects, AnalysisMeshSettings.MeshParameters);           
            // The range sliders get the spans Alpha (-180 to 180) and Beta (-90 to 90) fall in before
            // any face is tested against them, and the decimals slider shows DecimalPlaces.
            LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_Minimum = LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_LowerValue = -180;
            LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_Maximum = LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_UpperValue = 180;
            LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_Minimum = LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_LowerValue = -90;
            LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_Maximum = LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_UpperValue = 90;
            LynxForRhinoCommonView.Analisis_Orientacion_Comun_ValoresNumeroDecimales.Alnovia_Value = this.DecimalPlaces;
            // The radio button decides which color mesh is built now; both branches otherwise do
            // the same per-mesh work.
            if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked) {
                
                for (int i = 0; i < meshes.Count; i++) {
                    MeshAnalysis currentObject = new MeshAnalysis(this); 

                    currentObject.SourceMesh = meshes[i];                    
                    // AnalyzeFaces reads SourceMesh.FaceNormals per face index, so the normals are
                    // rebuilt to line up with the current faces.
                    currentObject.SourceMesh.RebuildNormals();

                    // Sliders were just reset to their full spans, so every face passes
                    // IsSensorVisible here: finite angles fall inside ±180 and ±90, and vertical
                    // faces only need Beta ±90.
                    currentObject.AnalyzeFaces(this._northAngleRadians);
                    currentObject.BuildHorizontalMesh();
                    // Called after each mesh, so displayJump ends up based on the in-range total
                    // of all meshes analyzed so far.
                    this.CalculateMaxPointsDisplayed();                    
                    // Appends to _meshAnalyses, which this method does not clear; the conduits and
                    // Add methods iterate every entry.
                    this._meshAnalyses.Add(currentObject);
                }                
            }
            else {
                for (int i = 0; i < meshes.Count; i++) {
                    MeshAnalysis currentObject = new MeshAnalysis(this);

                    currentObject.SourceMesh = meshes[i];
                    currentObject.SourceMesh.RebuildNormals();

                    currentObject.AnalyzeFaces(this._northAngleRadians);

                    currentObject.BuildVerticalMesh();
                    this.CalculateMaxPointsDisplayed();
                    
                    this._meshAnalyses.Add(currentObject);
                }
            }

            // Conduits are not created on this path, so they remain null and the null-checked
            // Enable/Disable helpers skip them.
            if (this._meshAnalyses.Count <= 0) {
                RhinoApp.WriteLine("Lynx4D:: lyAngleAnalysis command cancelled. There aren't Breps, Surfaces, Polysurfaces, Extrusions and/or Meshes to analyze.");
                return false;
            }
            
            // Boundaries
            this._boundingBox = State.Document.Objects.BoundingBox;

            // Objects to display in the ViewPort
            this._displayConduit_Title = new TitleConduit("Angle Analysis");
            // Each conduit keeps a reference to this object and reads its analyses and bounding
            // box on every draw.
            this._displayConduit_MeshFalseColors = new FalseColorConduit(this);
            this._displayConduit_MeshWires = new MeshWireConduit(this);
            this._displayConduit_AnalyzedPoints = new PointConduit(this);
            this._displayConduit_DisplayValuesLinesBlackText = new ValueTextConduit(this);
            this._displayConduit_DisplayValuesLinesObjectColorText = new ColoredTextConduit(this);
            this._displayConduit_DisplayValuesDotsBlackText = new DotConduit(this);
            this._displayConduit_DisplayValuesDotsObjectColorText = new ColoredDotConduit(this);
            
            // Display objects are now visible to the Rhino ViewPort
            this._displayConduit_Title.Enabled = true;

            // Visibility of input objects in ViewPort
            if (!(bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_Mostrar_Objetos.IsChecked) {
                foreach (TrackedObject currentObject in this._inputObjects) {
                    // Hidden objects are shown again after the prompt, or by ShowObjects.
                    State.Document.Objects.Hide(currentObject.ObjectId, false);
                }
            }


            // Visibility of display objects in ViewPort
            this._displayConduit_MeshFalseColors.Enabled = (bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_Mostrar_ColoresFalsosDeMalla.IsChecked;
            // Wire and point conduits follow their own checkboxes, independently of the value
            // display chosen below.
            this._displayConduit_MeshWires.Enabled = (bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_Mostrar_AlambreDeMalla.IsChecked;
            this._displayConduit_AnalyzedPoints.Enabled = (bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_Mostrar_PuntosAnalizados.IsChecked;

            // Depending on the requiered display params, Values are displayed on display conduit instead of on concrete geometry...
            if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_MostrarValores.IsChecked) {
                //... as Text
                if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_MostrarValores_Tipo_Text.IsChecked) {
                    //... in black
                    if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked) {
                        // The nested checks enable at most one of the four value conduits,
                        // matching the one-of-four behavior of the Enable*Conduit methods.
                        this._displayConduit_DisplayValuesLinesBlackText.Enabled = true;
                    }
                    //... or on geometry object color
                    else {
                        this._displayConduit_DisplayValuesLinesObjectColorText.Enabled = true;
                    }
                }
                //... as Dot/Numbers
                else {
                    //... in black
                    if ((bool) LynxForRhinoCommonView.Analisis_Orientacion_Comun_MostrarValores_Color_Negro.IsChecked) {
                        this._displayConduit_DisplayValuesDotsBlackText.Enabled = true;
                    }
                    //... or on geometry object color
                    else {
                        this._displayConduit_DisplayValuesDotsObjectColorText.Enabled = true;
                    }
                }
            }

            // ViewPort is refreshed to show the new conduit objects
            State.Document.Views.Redraw();


            // Accordion menu to control the Orientation Analysis output graphics are enabled
            LynxForRhinoCommonView.Analisis_Orientacion_PanelControles.IsEnabled = true;            
            // Receives the text typed at the prompt below; the method only needs the call to
            // return, which keeps the panel usable until the user answers.
            String result = String.Empty;
            
            // RhinoGet is showed in the command line to freeze Rhino until the command end
            RhinoGet.GetString("Lynx4D:: lyAngleAnalysis command enabled. Press <Enter> to continue", true, ref result);

            // Accordion menu to control the Orientation Analysis output graphics are disabled
            LynxForRhinoCommonView.Analisis_Orientacion_PanelControles.IsEnabled = false;

            
            // Turns off every conduit, including the title, so nothing from the analysis remains
            // drawn after the command returns.
            this.DisableAllConduits();

            // Input objects are shown again
            foreach (TrackedObject currentObject in this._inputObjects) {
                // Shows every input object, whether or not the checkbox above had hidden it.
                State.Document.Objects.Show(currentObject.ObjectId, false);
            }

            // ViewPort is refreshed
            State.Document.Views.Redraw();
            
            // The analysis results stay in _meshAnalyses, so the Add methods can still write them
            // to the document.
            return true;
        }
        catch {

            // An exception after the conduits were enabled skips the cleanup steps above; only
            // this message is written.
            RhinoApp.WriteLine("Lynx4D:: Error in lyAngleAnalysis command.");

            return false;
        }
    }

    public void AddMeshesToDocument() {

        // The group name ends with the current group count, e.g. "Lynx_AngleAnalysis_Mesh_4" when
        // the document already has 4 groups, so repeated calls create separate groups.
        int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Mesh_" + State.Document.Groups.Count);
        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // Adds the analyzed source mesh without false colors; all meshes share one group.
            Guid meshId = State.Document.Objects.Add(objAngleAnalysis.SourceMesh);
            State.Document.Groups.AddToGroup(groupIndex, meshId);
        }
    }

    public void AddHorizontalFalseColorMeshes() {

        int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Horizontal_MeshFalseColors_" + State.Document.Groups.Count);
        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // HorizontalColorMesh holds the empty Mesh from its field initializer unless
            // BuildHorizontalMesh has run, which happens only in Alpha mode.
            Guid meshFalseColorsId = State.Document.Objects.Add(objAngleAnalysis.HorizontalColorMesh);
            State.Document.Groups.AddToGroup(groupIndex, meshFalseColorsId);
        }
    }

    public void AddVerticalFalseColorMeshes() {

        int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Vertical_MeshFalseColors_" + State.Document.Groups.Count);
        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // VerticalColorMesh is built only in Beta mode; otherwise this adds each analysis's
            // initial empty mesh.
            Guid meshFalseColorsId = State.Document.Objects.Add(objAngleAnalysis.VerticalColorMesh);
            State.Document.Groups.AddToGroup(groupIndex, meshFalseColorsId);
        }
    }

    public void AddHorizontalPointClouds() {

        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // One point cloud per analyzed mesh, holding only in-range face centers in their full
            // Alpha colors. It visits every face, ignoring displayJump, and creates no group.
            PointCloud pointCloud = new PointCloud();
            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j++) {

                if (objAngleAnalysis.IsInRange[j]) {
                    pointCloud.Add(objAngleAnalysis.FacePoints[j], objAngleAnalysis.HorizontalColors[j]);

                }
            }

            State.Document.Objects.Add(pointCloud);
        }
    }

    public void AddVerticalPointClouds() {

        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // Same as the horizontal version but colored by Beta.
            PointCloud pointCloud = new PointCloud();
            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j++) {

                if (objAngleAnalysis.IsInRange[j]) {
                    pointCloud.Add(objAngleAnalysis.FacePoints[j], objAngleAnalysis.VerticalColors[j]);
                }
            }

            State.Document.Objects.Add(pointCloud);
        }
    }

    public void AddHorizontalTextDots() {

        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // Unlike the mesh methods, this creates a separate group for each analyzed mesh.
            int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Horizontal_Values_" + State.Document.Groups.Count);

            // Stepping by displayJump checks faces 0, jump, 2·jump and so on; a skipped face does
            // not shift the later indices.
            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this.displayJump) {

                if (!objAngleAnalysis.IsInRange[j]) {
                    continue;
                }
                // Faces with vertical normals have an empty label and infinite Alpha, so they get
                // no dot.
                if (string.IsNullOrEmpty(objAngleAnalysis.HorizontalLabels[j])) {
                    continue;
                }

                // The dot text is Alpha rounded to DecimalPlaces, not the stored label text.
                Guid textId = State.Document.Objects.AddTextDot(Math.Round(objAngleAnalysis.HorizontalValues[j], this.DecimalPlaces).ToString(), objAngleAnalysis.FacePoints[j]);
                State.Document.Groups.AddToGroup(groupIndex, textId);
            }
        }
    }

    public void AddHorizontalColoredTextDots() {

        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Horizontal_Values_" + State.Document.Groups.Count);

            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this.displayJump) {
                if (!objAngleAnalysis.IsInRange[j]) {
                    continue;
                }
                if (string.IsNullOrEmpty(objAngleAnalysis.HorizontalLabels[j])) {
                    continue;
                }

                ObjectAttributes attributes = new ObjectAttributes();
                attributes.ObjectColor = objAngleAnalysis.HorizontalColors[j];
                // ColorFromObject makes the dot use ObjectColor, the face's full Alpha color,
                // instead of its layer color.
                attributes.ColorSource = ObjectColorSource.ColorFromObject;

                Guid textId = State.Document.Objects.AddTextDot(Math.Round(objAngleAnalysis.HorizontalValues[j], this.DecimalPlaces).ToString(), objAngleAnalysis.FacePoints[j], attributes);

                State.Document.Groups.AddToGroup(groupIndex, textId);
            }
        }
    }

    public void AddVerticalTextDots() {

        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            // One group per analyzed mesh, with names built from the current group count.
            int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Vertical_Values_" + State.Document.Groups.Count);

            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this.displayJump) {
                // No empty-label test is needed because Beta is always a finite number.
                if (!objAngleAnalysis.IsInRange[j]) {
                    continue;
                }

                Guid textId = State.Document.Objects.AddTextDot(Math.Round(objAngleAnalysis.VerticalValues[j], this.DecimalPlaces).ToString(), objAngleAnalysis.FacePoints[j]);

                State.Document.Groups.AddToGroup(groupIndex, textId);
            }
        }
    }

    public void AddVerticalColoredTextDots() {
        foreach (MeshAnalysis objAngleAnalysis in this._meshAnalyses) {

            int groupIndex = State.Document.Groups.Add("Lynx_AngleAnalysis_Vertical_Values_" + State.Document.Groups.Count);

            for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this.displayJump) {
                if (!objAngleAnalysis.IsInRange[j]) {
                    continue;
                }

                ObjectAttributes attributes = new ObjectAttributes();
                attributes.ObjectColor = objAngleAnalysis.VerticalColors[j];
                // ColorFromObject makes each dot use the face's full Beta color.
                attributes.ColorSource = ObjectColorSource.ColorFromObject;

                Guid textId = State.Document.Objects.AddTextDot(Math.Round(objAngleAnalysis.VerticalValues[j], this.DecimalPlaces).ToString(), objAngleAnalysis.FacePoints[j], attributes);

                State.Document.Groups.AddToGroup(groupIndex, textId);
            }
        }
    }

    /// <summary>Enables a display conduit object.</summary>
    /// <param name="displayConduit">Conduit object to enable.</param>
    private void EnableDisplayConduit(DisplayConduit? displayConduit) {
        // Conduits are null until RunAnalysis creates them, so panel callbacks before or after a
        // failed run do nothing.
        if (displayConduit != null) {
            displayConduit.Enabled = true;
        }
    }

    /// <summary>Disables a display conduit object.</summary>
    /// <param name="displayConduit">Conduit object to disable.</param>
    private void DisableDisplayConduit(DisplayConduit? displayConduit) {
        if (displayConduit != null) {
            displayConduit.Enabled = false;
        }
    }

    public void DisableAllConduits() {
        // Each helper checks its conduits for null, so this is safe to call in any state.
        DisableTitleConduit();
        DisableFalseColorConduit();
        DisableMeshWireConduit();
        DisablePointConduit();

        DisableValueConduits();
    }

    public void EnableTitleConduit() {
        EnableDisplayConduit(_displayConduit_Title);
    }

    public void DisableTitleConduit() {
        DisableDisplayConduit(_displayConduit_Title);
    }

    /// <summary>
    /// Shows every input object whether or not it was hidden.
    /// </summary>
    public void ShowObjects() {
        foreach (TrackedObject currentObject in this._inputObjects) {
            State.Document.Objects.Show(currentObject.ObjectId, false);
        }
    }

    public void HideObjects() {
        foreach (TrackedObject currentObject in this._inputObjects) {
            State.Document.Objects.Hide(currentObject.ObjectId, false);
        }
    }

    public void EnableFalseColorConduit() {
        EnableDisplayConduit(_displayConduit_MeshFalseColors);
    }

    public void DisableFalseColorConduit() {
        DisableDisplayConduit(_displayConduit_MeshFalseColors);
    }

    public void EnableMeshWireConduit() {
        EnableDisplayConduit(_displayConduit_MeshWires);
    }

    public void DisableMeshWireConduit() {
        DisableDisplayConduit(_displayConduit_MeshWires);
    }

    public void EnablePointConduit() {
        EnableDisplayConduit(_displayConduit_AnalyzedPoints);
    }

    public void DisablePointConduit() {
        DisableDisplayConduit(_displayConduit_AnalyzedPoints);
    }

    public void DisableValueConduits() {
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesObjectColorText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsObjectColorText);
    }

    public void EnableValueTextConduit() {
        // Each Enable*Conduit value method turns one of the four value conduits on and the other
        // three off, so only one style of labels is drawn.
        EnableDisplayConduit(_displayConduit_DisplayValuesLinesBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesObjectColorText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsObjectColorText);
    }

    public void EnableColoredTextConduit() {
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesBlackText);
        EnableDisplayConduit(_displayConduit_DisplayValuesLinesObjectColorText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsObjectColorText);
    }

    public void EnableDotConduit() {
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesObjectColorText);
        EnableDisplayConduit(_displayConduit_DisplayValuesDotsBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsObjectColorText);
    }

    public void EnableColoredDotConduit() {
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesBlackText);
        DisableDisplayConduit(_displayConduit_DisplayValuesLinesObjectColorText);
        DisableDisplayConduit(_displayConduit_DisplayValuesDotsBlackText);
        EnableDisplayConduit(_displayConduit_DisplayValuesDotsObjectColorText);
    }

    /// <summary>
    /// Draws a fixed caption in screen space over each viewport while enabled.
    /// </summary>
    public class TitleConduit : DisplayConduit {

        private string title = "Title";

        public TitleConduit(string name) {
            this.title = name;
        }

        /// <summary>
        /// Left empty because the caption is 2D and adds nothing to the 3D extents.
        /// </summary>
        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            Rectangle bounds = e.Viewport.Bounds;

            double x = bounds.Left + 10;
            double y = bounds.Top;
            // Places the text 10 pixels from the left edge and 40 pixels below the top of the
            // viewport, not centered on that point, at size 16.
            Point2d location = new Point2d(x, y + 40);

            e.Display.Draw2dText(this.title, DisplayStyles.SelectedColor, location, false, 16);
        }
    }

    /// <summary>
    /// Draws the false-color mesh of the current mode for every analysis.
    /// </summary>
    public class FalseColorConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;
        public FalseColorConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            // Extends the view's bounding box by the document extents captured in RunAnalysis so
            // the drawn meshes are not clipped.
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {

            // Draws both sides of each face so downward or back-facing faces still show their
            // color; the matching Pop below restores the previous mode.
            e.Display.PushCullFaceMode(CullFaceMode.DrawFrontAndBack);

            // The radio button is read on every draw, so switching modes changes which prebuilt
            // mesh is shown without rerunning the analysis.
            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {

                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {                    
                    e.Display.DrawMeshFalseColors(objAngleAnalysis.HorizontalColorMesh);
                }
            }
            else {

                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                                        
                    e.Display.DrawMeshFalseColors(objAngleAnalysis.VerticalColorMesh);
                }
            }

            e.Display.PopCullFaceMode();
        }
    }

    /// <summary>
    /// Draws the black wireframe of each analyzed source mesh.
    /// </summary>
    public class MeshWireConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;

        public MeshWireConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {                
                e.Display.DrawMeshWires(objAngleAnalysis.SourceMesh, Color.Black);
            }
        }
    }

    /// <summary>
    /// Draws a 2-pixel point at each in-range face center in its display color, visiting every face
    /// without using displayJump.
    /// </summary>
    public class PointConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;

        public PointConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {

            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {

                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j++) {
                        if (objAngleAnalysis.IsInRange[j]) {

                            // Out-of-range faces are skipped, so their LabelColor display colors
                            // are not drawn here.
                            e.Display.DrawPoint(objAngleAnalysis.FacePoints[j], PointStyle.RoundSimple, 2, objAngleAnalysis.HorizontalDisplayColors[j]);
                        }
                    }
                }
            }
            else {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {

                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j++) {
                        if (objAngleAnalysis.IsInRange[j]) {

                            e.Display.DrawPoint(objAngleAnalysis.FacePoints[j], PointStyle.RoundSimple, 2, objAngleAnalysis.VerticalDisplayColors[j]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws in-range values as black text centered on the face, thinned by displayJump.
    /// </summary>
    public class ValueTextConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;
        public ValueTextConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            // In Alpha mode the stored label is drawn, which is empty for faces
                            // with vertical normals.
                            e.Display.Draw2dText(objAngleAnalysis.HorizontalLabels[j], Color.Black, objAngleAnalysis.FacePoints[j], true, 12);
                        }
                    }
                }
            }
            else {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            // Beta is drawn with the default ToString format, already rounded to 3
                            // decimals, without DecimalPlaces.
                            e.Display.Draw2dText(objAngleAnalysis.VerticalValues[j].ToString(), Color.Black, objAngleAnalysis.FacePoints[j], true, 12);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Like ValueTextConduit, but colors each label with the face's full Alpha or Beta color.
    /// </summary>
    public class ColoredTextConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;
        public ColoredTextConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            e.Display.Draw2dText(objAngleAnalysis.HorizontalLabels[j], objAngleAnalysis.HorizontalColors[j], objAngleAnalysis.FacePoints[j], true, 12);
                        }
                    }
                }
            }
            else {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            e.Display.Draw2dText(objAngleAnalysis.VerticalValues[j].ToString(), objAngleAnalysis.VerticalColors[j], objAngleAnalysis.FacePoints[j], true, 12);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws in-range values as dots with default colors, thinned by displayJump.
    /// </summary>
    public class DotConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;
        public DotConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        // Faces with vertical normals have empty Alpha labels and are skipped.
                        if ((objAngleAnalysis.IsInRange[j] == true) && (!String.IsNullOrEmpty(objAngleAnalysis.HorizontalLabels[j]))) {
                            e.Display.DrawDot(objAngleAnalysis.FacePoints[j], objAngleAnalysis.HorizontalLabels[j]);
                        }
                    }
                }
            }
            else {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            // Beta is always finite, so no empty-text check is needed.
                            e.Display.DrawDot(objAngleAnalysis.FacePoints[j], objAngleAnalysis.VerticalValues[j].ToString());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Draws dots filled with the face's full Alpha or Beta color and black text.
    /// </summary>
    public class ColoredDotConduit : DisplayConduit {
        private OrientationAnalysis _OrientationAnalysisClass;
        public ColoredDotConduit(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e) {
            e.IncludeBoundingBox(this._OrientationAnalysisClass._boundingBox);
        }

        protected override void PostDrawObjects(DrawEventArgs e) {
            if (LynxForRhinoCommonView.Analisis_Orientacion_Tipo_Alpha.IsChecked == true) {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if ((objAngleAnalysis.IsInRange[j] == true) && (!String.IsNullOrEmpty(objAngleAnalysis.HorizontalLabels[j]))) {
                            // The dot background is the Alpha color and the text is black; empty
                            // Alpha labels are skipped.
                            e.Display.DrawDot(objAngleAnalysis.FacePoints[j], objAngleAnalysis.HorizontalLabels[j], objAngleAnalysis.HorizontalColors[j], Color.Black);
                        }
                    }
                }
            }
            else {
                foreach (MeshAnalysis objAngleAnalysis in this._OrientationAnalysisClass._meshAnalyses) {
                    for (int j = 0; j < objAngleAnalysis.FacePoints.Count; j += this._OrientationAnalysisClass.displayJump) {
                        if (objAngleAnalysis.IsInRange[j]) {
                            e.Display.DrawDot(objAngleAnalysis.FacePoints[j], objAngleAnalysis.VerticalValues[j].ToString(), objAngleAnalysis.VerticalColors[j], Color.Black);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-mesh results. After AnalyzeFaces, each list holds one entry per face of SourceMesh, and
    /// index j refers to the same face in every list.
    /// </summary>
    private class MeshAnalysis {

        /// <summary>
        /// Back reference used to update the owner's counters from IsSensorVisible and
        /// AnalyzeFaces.
        /// </summary>
        private OrientationAnalysis _OrientationAnalysisClass;

        /// <summary>
        /// The three meshes start as empty Mesh objects, so the Add and draw methods never see null
        /// even when a mode's color mesh was never built.
        /// </summary>
        private Mesh _sourceMesh = new Mesh();
        private Mesh _horizontalColorMesh = new Mesh();
        private Mesh _verticalColorMesh = new Mesh();
        private List<Point3d> _facePoints = new List<Point3d>();
        private List<Vector3d> _faceNormals = new List<Vector3d>();
        private List<double> _horizontalValues = new List<double>();
        private List<double> _verticalValues = new List<double>();
        private List<string> _horizontalLabels = new List<string>();
        private List<Color> _horizontalColors = new List<Color>();
        private List<Color> _verticalColors = new List<Color>();
        private List<bool> _isInRange = new List<bool>();
        private List<Color> _horizontalDisplayColors = new List<Color>();
        private List<Color> _verticalDisplayColors = new List<Color>();
        /// <summary>
        /// The owner supplies the counters; RunAnalysis sets SourceMesh before calling
        /// AnalyzeFaces.
        /// </summary>
        public MeshAnalysis(OrientationAnalysis OrientationAnalysisClass) {
            this._OrientationAnalysisClass = OrientationAnalysisClass;
        }

        public Mesh SourceMesh {
            get => _sourceMesh;
            set => _sourceMesh = value;
        }

        public Mesh HorizontalColorMesh {
            get => _horizontalColorMesh;
            set => _horizontalColorMesh = value;
        }

        public Mesh VerticalColorMesh {
            get => _verticalColorMesh;
            set => _verticalColorMesh = value;
        }

        public List<Point3d> FacePoints {
            get => _facePoints;
            set => _facePoints = value;
        }

        public List<Vector3d> FaceNormals {
            get => _faceNormals;
            set => _faceNormals = value;
        }

        public List<double> HorizontalValues {
            get => _horizontalValues;
            set => _horizontalValues = value;
        }

        public List<double> VerticalValues {
            get => _verticalValues;
            set => _verticalValues = value;
        }

        public List<string> HorizontalLabels {
            get => _horizontalLabels;
            set => _horizontalLabels = value;
        }

        public List<Color> HorizontalColors {
            get => _horizontalColors;
            set => _horizontalColors = value;
        }

        public List<Color> VerticalColors {
            get => _verticalColors;
            set => _verticalColors = value;
        }

        public List<bool> IsInRange {
            get => _isInRange;
            set => _isInRange = value;
        }

        public List<Color> HorizontalDisplayColors {
            get => _horizontalDisplayColors;
            set => _horizontalDisplayColors = value;
        }

        public List<Color> VerticalDisplayColors {
            get => _verticalDisplayColors;
            set => _verticalDisplayColors = value;
        }


        /// <summary>
        /// Tests one face against the current slider ranges, with inclusive bounds rounded to 3
        /// decimals. With Alpha -45..45 and Beta 0..90: (30, 10) is in range, (60, 10) is not,
        /// (+Infinity, 90) is, and (-Infinity, -90) is not.
        /// </summary>
        private static bool IsSensorVisible(double angleAlpha, double angleBeta, OrientationAnalysis analysis) {
            double angleAlphaLowerValue = Math.Round(LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_LowerValue, 3);
            double angleAlphaUpperValue = Math.Round(LynxForRhinoCommonView.Analisis_Orientacion_Alpha_Rango.Alnovia_UpperValue, 3);

            double angleBetaLowerValue = Math.Round(LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_LowerValue, 3);
            double angleBetaUpperValue = Math.Round(LynxForRhinoCommonView.Analisis_Orientacion_Beta_Rango.Alnovia_UpperValue, 3);

            if ((angleBeta >= angleBetaLowerValue) && (angleBeta <= angleBetaUpperValue)) {

                // Infinite Alpha marks a vertical normal with no direction, so only its Beta, ±90,
                // is tested.
                if (Double.IsInfinity(angleAlpha)) {

                    // Every true result adds one to num_PointsDisplayed, so callers must zero it
                    // before a full pass.
                    analysis.num_PointsDisplayed += 1;

                    return true;
                }
                
                if ((angleAlpha >= angleAlphaLowerValue) && (angleAlpha <= angleAlphaUpperValue)) {
                    analysis.num_PointsDisplayed += 1;                    
                    return true;
                }
                else {
                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Out-of-range faces get LabelColor for both modes. The color meshes and points thus grey
        /// them out while the full colors stay kept for later refreshes.
        /// </summary>
        private static (Color, Color) AdjustColorVisibility(Color newAlphaColor, Color newBetaColor, bool visible) {
            
            if (visible) {
                return (newAlphaColor, newBetaColor);    
                
            }
                
            else {
                return (DisplayStyles.LabelColor, DisplayStyles.LabelColor);    
            }
                
        }

        /// <summary>
        /// Computes the values, colors and range flags for every face of SourceMesh. It relies on
        /// FaceNormals matching the faces, which RunAnalysis ensures with RebuildNormals.
        /// </summary>
        public void AnalyzeFaces(double northAngleRadians) {

            // Fresh lists keep the per-face index alignment even if this is called again on the
            // same analysis.
            this.FacePoints = new List<Point3d>();
            this.FaceNormals = new List<Vector3d>();
            this.HorizontalValues = new List<double>();
            this.VerticalValues = new List<double>();
            this.HorizontalLabels = new List<String>();
            this.HorizontalColors = new List<Color>();
            this.VerticalColors = new List<Color>();
            this.IsInRange = new List<Boolean>();
            this.HorizontalDisplayColors = new List<Color>();
            this.VerticalDisplayColors = new List<Color>();

            for (int i = 0; i < this.SourceMesh.Faces.Count; i++) {
                // The face center is where points and labels are drawn; the face normal drives
                // both angles.
                Point3d currentPoint = this.SourceMesh.Faces.GetFaceCenter(i);
                Vector3d currentVector = this.SourceMesh.FaceNormals[i];

                (double Alpha, double Beta, string AlphaText) angles = OrientationAnalysis.ComputeOrientation(currentPoint, currentVector, northAngleRadians);

                double angleAlpha = angles.Alpha;
                double angleBeta = angles.Beta;
                string angleAlphaText = angles.AlphaText;

                // Full colors are kept regardless of range, so UpdateVisibility can derive display
                // colors later without recomputing them.
                Color newSensorPointAlphaColor = OrientationAnalysis.GetAlphaColor(angleAlpha);
                Color newSensorPointBetaColor = OrientationAnalysis.GetBetaColor(angleBeta);

                // Reads the sliders, which RunAnalysis has just reset to their full spans, and
                // counts the face if it is in range.
                bool isVisible = IsSensorVisible(angleAlpha, angleBeta, this._OrientationAnalysisClass);

                (Color newSensorPointAlphaColorVisible, Color newSensorPointBetaColorVisible) = AdjustColorVisibility(newSensorPointAlphaColor, newSensorPointBetaColor, isVisible);

                // All ten lists gain exactly one entry per face in the same order, which keeps
                // them index-aligned.
                this.FacePoints.Add(currentPoint);
                this.FaceNormals.Add(currentVector);
                this.HorizontalValues.Add(angleAlpha);
                this.VerticalValues.Add(angleBeta);
                this.HorizontalLabels.Add(angleAlphaText);
                this.HorizontalColors.Add(newSensorPointAlphaColor);
                this.VerticalColors.Add(newSensorPointBetaColor);
                this.IsInRange.Add(isVisible);
                this.HorizontalDisplayColors.Add(newSensorPointAlphaColorVisible);
                this.VerticalDisplayColors.Add(newSensorPointBetaColorVisible);

                // Counts every face analyzed, in range or not.
                this._OrientationAnalysisClass.num_PointsCalculated += 1;


            }

        }

        /// <summary>
        /// Recomputes only the range-dependent lists from the stored angles and full colors; angles
        /// and labels stay as AnalyzeFaces left them.
        /// </summary>
        public void UpdateVisibility() {
            this.IsInRange = new List<bool>();
            this.HorizontalDisplayColors = new List<Color>();
            this.VerticalDisplayColors = new List<Color>();

            // Iterates over the stored values, so the rebuilt lists match FacePoints in length and
            // order.
            for (int j = 0; j < this.VerticalValues.Count; j++) {
                bool isVisible = IsSensorVisible(this.HorizontalValues[j], this.VerticalValues[j], this._OrientationAnalysisClass);
                this.IsInRange.Add(isVisible);
                (Color newSensorPointAlphaColor, Color newSensorPointBetaColor) = AdjustColorVisibility(this.HorizontalColors[j], this.VerticalColors[j], isVisible);
                this.HorizontalDisplayColors.Add(newSensorPointAlphaColor);
                this.VerticalDisplayColors.Add(newSensorPointBetaColor);
            }
        }

        public void BuildHorizontalMesh() {
            // Stores a mesh colored per face from the Alpha display colors, in which out-of-range
            // faces carry LabelColor.
            this.HorizontalColorMesh = MeshBuilder.ApplyFaceColors(this.SourceMesh, this.HorizontalDisplayColors);
        }

        public void BuildVerticalMesh() {
            // Same for Beta, from VerticalDisplayColors.
            this.VerticalColorMesh = MeshBuilder.ApplyFaceColors(this.SourceMesh, this.VerticalDisplayColors);
        }
    }
}
