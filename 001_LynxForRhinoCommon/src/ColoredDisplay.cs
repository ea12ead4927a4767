/*
 * Draws Rhino viewport overlays for analysis sessions: a world-space sun compass, screen-space
 * text summaries of the shading and object analyses, analysed meshes and points, and numbered
 * dots. The conduits derived from ConduitBase hold a DocumentSession as Context and reach the
 * document, sun and analysis results through it, so it must be set before they are enabled. The
 * compass builds its circles, ticks and labels once per Enable and only replays them when drawing.
 * The text overlays read their values afresh on every redraw. MeshPointConduit and
 * NumberedDotConduit draw whatever lists callers assign to them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.Geometry;


/// <summary>
/// Common base for the session-bound conduits. Enable and Disable only switch Enabled here and
/// request no redraw. The read-only properties fix the colours and pixel layout shared by the text
/// overlays.
/// </summary>
internal abstract class ConduitBase : DisplayConduit
{
    private DocumentSession _Context;
    public DocumentSession Context
    {
        get
        {
            return _Context;
        }
        set
        {
            _Context = value;
        }
    }

    public Color PrimaryColor { get { return DisplayStyles.SelectedColor; } }

    public Color SecondaryColor { get { return DisplayStyles.NeutralColor; } }

    /// <summary>
    /// Layout is in screen pixels. The first text line sits at the viewport's top-left corner plus
    /// (10, 40), and each further line is 20 pixels lower, so 16-pixel text leaves 4 pixels between
    /// lines.
    /// </summary>
    public int TitleHeight { get { return 16; } }

    public int TextHeight { get { return 16; } }

    public int LeftMargin { get { return 10; } }

    public int TopMargin { get { return 40; } }

    public int LineSpacing { get { return 20; } }

    public virtual void Enable()
    {
        Enabled = true;
    }

    public virtual void Disable()
    {
        Enabled = false;
    }

    protected ConduitBase()
    {
    }
}

internal class SunCompassConduit : ConduitBase
{
    /// <summary>
    /// Sun north angle in degrees, read once in the constructor. Enable builds from this stored
    /// value, so later changes to the document's sun north do not reach this instance.
    /// </summary>
    private double mNorth;
    /// <summary>
    /// Geometry produced by BuildCompass and replayed unchanged in DrawForeground.
    /// </summary>
    private List<Line> mLines = new List<Line>();
    private List<Circle> mCircles = new List<Circle>();
    private List<TextEntity> mTexts = new List<TextEntity>();

    public SunCompassConduit(DocumentSession pLynxLib)
    {
        Context = pLynxLib;
        mNorth = Context.Document.Lights.Sun.North;
    }

    /// <summary>
    /// Builds a compass centred on the world origin in the XY plane with an outer radius of 100
    /// model units. Its 0° direction is world X turned counter-clockwise by north degrees, so north
    /// = 90 puts 0° on +Y.
    /// </summary>
    private void BuildCompass(double north)
    {
        // Fresh lists on every build, so repeated Enable calls do not pile a second compass on the
        // first.
        mLines = new List<Line>();
        mCircles = new List<Circle>();
        mTexts = new List<TextEntity>();

        int radius = 100;
        Point3d origin = new Point3d(0, 0, 0);
        Vector3d normal = new Vector3d(0, 0, 1);
        Plane plane = new Plane(origin, normal);
        Vector3d axis = new Vector3d(1, 0, 0);
        axis.Rotate(RhinoMath.ToRadians(north), normal);
        axis.Unitize();

        // Rings sit at radius 100 minus each offset: 100, 98, 88, 76 and 5. These are also the
        // radii where the tick bands below start and end.
        List<double> offsets = new List<double>();
        offsets.Add(0);
        offsets.Add(2);
        offsets.Add(12);
        offsets.Add(24);
        offsets.Add(95);
        foreach (double offset in offsets)
        {
            mCircles.Add(new Circle(plane, radius - offset));
        }

        // Tick bands from the centre outward: 8 spokes every 45° from radius 5 to 76, 16 ticks
        // every 22.5° from 76 to 88, 72 ticks every 5° from 88 to 98, and 360 one-degree ticks
        // from 98 to 100.
        AddTicks(45, 5, 76);
        AddTicks(22.5, 76, 88);
        AddTicks(5, 88, 98);
        AddTicks(1, 98, 100);
        // Adds 72 degree labels of height 1.5 just outside the outer ring at radius 103, then the
        // four cardinal letters of height 8 at radius 113.
        AddDegreeLabels(5, 103, 1.5);
        AddCardinalLabels(113, new List<string>() { "N", "E", "S", "W" }, 8);

        // Each tick scales the unit axis to the inner and outer radius, then turns both ends by
        // the same angle counter-clockwise about Z. The axis has zero Z, so every tick lies in the
        // XY plane.
        void AddTicks(double step, double innerRadius, double outerRadius)
        {
            for (double angle = 0; angle < 360; angle += step)
            {
                double radians = RhinoMath.ToRadians(angle);
                Vector3d inner = new Vector3d(axis.X * innerRadius, axis.Y * innerRadius, axis.Z);
                Vector3d outer = new Vector3d(axis.X * outerRadius, axis.Y * outerRadius, axis.Z);
                inner.Rotate(radians, normal);
                outer.Rotate(radians, normal);
                Point3d start = new Point3d(origin.X + inner.X, origin.Y + inner.Y, origin.Z + inner.Z);
                Point3d end = new Point3d(origin.X + outer.X, origin.Y + outer.Y, origin.Z + outer.Z);
                mLines.Add(new Line(start, end));
            }
        }

        void AddDegreeLabels(double step, double labelRadius, double textHeight)
        {
            // Starts at 5 and includes 360, so the 0° position carries the label 360 rather than
            // 0.
            for (double angle = 5; angle <= 360; angle += step)
            {
                double radians = RhinoMath.ToRadians(angle);
                Vector3d direction = new Vector3d(axis.X * labelRadius, axis.Y * labelRadius, axis.Z);
                // Degree labels turn by negative angles, clockwise like the cardinal labels.
                direction.Rotate(-radians, normal);
                Vector3d tangent = new Vector3d(direction.X, direction.Y, direction.Z);
                tangent.Rotate(Math.PI / 2, normal);
                Point3d position = new Point3d(origin.X + direction.X, origin.Y + direction.Y, origin.Z + direction.Z);
                // The plane's Y axis points outward along the radius and its X axis runs clockwise
                // along the circle. Their normal is +Z, so each label reads from above with its
                // top facing away from the centre.
                Plane textPlane = new Plane(position, -tangent, direction);
                TextEntity text = new TextEntity();
                text.TextHeight = textHeight;
                text.PlainText = angle.ToString();
                text.Plane = textPlane;
                text.Justification = TextJustification.MiddleCenter;
                mTexts.Add(text);
            }
        }

        void AddCardinalLabels(double labelRadius, List<string> labels, double textHeight)
        {
            // Integer division spreads the labels evenly. Four labels are 90° apart, so N sits on
            // the axis and E, S and W follow clockwise at -90°, -180° and -270°. A count that does
            // not divide 360 truncates, so 7 gives 51°, and an empty list throws
            // DivideByZeroException.
            double step = 360 / labels.Count;
            double angle = 0;
            foreach (string label in labels)
            {
                double radians = RhinoMath.ToRadians(angle);
                Vector3d direction = new Vector3d(axis.X * labelRadius, axis.Y * labelRadius, axis.Z);
                direction.Rotate(-radians, normal);
                Vector3d tangent = new Vector3d(direction.X, direction.Y, direction.Z);
                tangent.Rotate(Math.PI / 2, normal);
                Point3d position = new Point3d(origin.X + direction.X, origin.Y + direction.Y, origin.Z + direction.Z);
                Plane textPlane = new Plane(position, -tangent, direction);
                TextEntity text = new TextEntity();
                text.TextHeight = textHeight;
                text.PlainText = label;
                text.Plane = textPlane;
                text.Justification = TextJustification.MiddleCenter;
                mTexts.Add(text);
                angle += step;
            }
        }
    }

    protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e)
    {
        // Adds a fixed ±1000-unit box, far wider than the compass, whose labels reach about 113
        // units out. This lets the viewport's clipping take the compass into account whatever the
        // model's own size.
        BoundingBox bbox = new BoundingBox(-1000, -1000, -1000, 1000, 1000, 1000);
        e.IncludeBoundingBox(bbox);
    }

    protected override void DrawForeground(DrawEventArgs e)
    {
        foreach (Circle circle in mCircles)
        {
            e.Display.DrawCircle(circle, DisplayStyles.WarningColor);
        }

        foreach (Line line in mLines)
        {
            e.Display.DrawLine(line, DisplayStyles.WarningColor);
        }

        foreach (TextEntity text in mTexts)
        {
            e.Display.DrawText(text, DisplayStyles.WarningColor);
        }
    }

    /// <summary>
    /// Rebuilds the compass, enables the conduit, then redraws every view so the compass appears at
    /// once. Context must carry a document here and in the constructor.
    /// </summary>
    public override void Enable()
    {
        BuildCompass(mNorth);
        Enabled = true;
        Context.Document.Views.Redraw();
    }
}

internal class ShadingTextConduit : ConduitBase
{
    public ShadingTextConduit(DocumentSession pLynxLib)
    {
        Context = pLynxLib;
    }

    /// <summary>
    /// Left empty because this conduit draws only screen-space text, which needs no world-space
    /// extent.
    /// </summary>
    protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e)
    {

    }

    protected override void DrawForeground(DrawEventArgs e)
    {
        // Sun north is rounded to 5 decimal places and re-read on every frame.
        string northLabel = Math.Round(Context.Document.Lights.Sun.North, 5).ToString();

        // Positions are taken from the viewport rectangle so the text stays pinned to its top-left
        // corner. The title sits at (Left+10, Top+40), then North, Points and Objects at Top+60,
        // Top+80 and Top+100.
        Rectangle clipRectangle = e.Viewport.Bounds;

        double left = clipRectangle.Left + LeftMargin;
        double top = clipRectangle.Top + TopMargin;
        var pt2d = new Rhino.Geometry.Point2d(left, top);
        e.Display.Draw2dText("Shading Analysis", PrimaryColor, pt2d, false, TitleHeight);

        Point2d ptNorthText = new Point2d(pt2d.X, pt2d.Y + LineSpacing);
        e.Display.Draw2dText("North: " + northLabel, SecondaryColor, ptNorthText, false, TextHeight);

        Point2d ptPointsText = new Point2d(ptNorthText.X, ptNorthText.Y + LineSpacing);
        // Counts are read from Context.ShadowAnalysis at draw time, so it must be non-null while
        // this conduit is enabled.
        e.Display.Draw2dText("Points: " + Context.ShadowAnalysis.PointCount.ToString(), SecondaryColor, ptPointsText, false, TextHeight);

        Point2d ptObjectsText = new Point2d(ptPointsText.X, ptPointsText.Y + LineSpacing);
        e.Display.Draw2dText("Objects: " + Context.ShadowAnalysis.ObjectCount.ToString(), SecondaryColor, ptObjectsText, false, TextHeight);
    }

}

internal class ObjectCountConduit : ConduitBase
{
    public ObjectCountConduit(DocumentSession pLynxLib)
    {
        Context = pLynxLib;
    }

    protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e)
    {

    }
    protected override void DrawForeground(DrawEventArgs e)
    {
        Rectangle clipRectangle = e.Viewport.Bounds;

        double left = clipRectangle.Left + LeftMargin;
        double top = clipRectangle.Top + TopMargin;
        var pt2d = new Rhino.Geometry.Point2d(left, top);
        e.Display.Draw2dText("Object Analysis", PrimaryColor, pt2d, false, TitleHeight);

        Point2d ptObjectsText = new Point2d(pt2d.X, pt2d.Y + LineSpacing);
        // Shows the number of entries in the object analysis dictionary, read on every redraw, so
        // ObjectAnalysis must exist while this conduit is enabled.
        e.Display.Draw2dText("Objects: " + Context.ObjectAnalysis.mDictionaryObjetos.Count.ToString(), SecondaryColor, ptObjectsText, false, TextHeight);
    }
}

/// <summary>
/// Draws analysis meshes as wires plus analysed points, either as point clouds or as single points.
/// Callers swap the lists through the properties.
/// </summary>
internal class MeshPointConduit : DisplayConduit
{
    private DocumentSession mLynxLib;
    private RhinoDoc mDoc;

    /// <summary>
    /// These lists must stay non-null because DrawForeground iterates them without checks. The
    /// setters keep the caller's own list object, so later edits to it show on the next redraw.
    /// </summary>
    private List<Mesh> _MeshList = new List<Mesh>();               // lista de meshes
    public List<Mesh> Meshes
    {
        set
        {
            _MeshList = value;
        }
        get
        {
            return _MeshList;
        }
    }

    private List<Rhino.Geometry.PointCloud> _MeshPointCloudList = new List<Rhino.Geometry.PointCloud>();               // lista de nubes de puntos
    public List<Rhino.Geometry.PointCloud> PointClouds
    {
        set
        {
            _MeshPointCloudList = value;
        }
        get
        {
            return _MeshPointCloudList;
        }
    }

    private List<Rhino.Geometry.Point> _MeshPointList = new List<Rhino.Geometry.Point>();               // lista de puntos
    public List<Rhino.Geometry.Point> Points
    {
        set
        {
            _MeshPointList = value;
        }
        get
        {
            return _MeshPointList;
        }
    }
    public MeshPointConduit(DocumentSession pLynxLib)
    {
        mLynxLib = pLynxLib;
        mDoc = mLynxLib.Document;
    }

    protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e)
    {
    }

    protected override void DrawForeground(DrawEventArgs e)
    {

        foreach (Mesh mesh in Meshes)
        {
            e.Display.DrawMeshWires(mesh, DisplayStyles.HoverColor);
        }

        foreach (var pointCloud in PointClouds)
        {
            // The second argument of DrawPointCloud is the point size, taken here from
            // DisplayStyles.LineWidth.
            e.Display.DrawPointCloud(pointCloud, DisplayStyles.LineWidth, DisplayStyles.SelectionColor);
        }

        foreach (var point in Points)
        {
            e.Display.DrawPoint(point.Location, DisplayStyles.PointMarkerStyle, DisplayStyles.PointSize, DisplayStyles.SelectionColor);
        }
    }
}

/// <summary>
/// Marks each position with a dot numbered from 1 in list order, so the first point shows "1". The
/// numbers follow the list as it stands at each redraw.
/// </summary>
internal class NumberedDotConduit : DisplayConduit
{
    private RhinoDoc mDoc;

    private List<Point3d> _PositionList = new List<Point3d>();
    public List<Point3d> Positions
    {
        set
        {
            _PositionList = value;
        }
        get
        {
            return _PositionList;
        }
    }
    public NumberedDotConduit(DocumentSession pLynxLib)
    {
        mDoc = pLynxLib.Document;
    }

    protected override void CalculateBoundingBox(CalculateBoundingBoxEventArgs e)
    {

    }
    protected override void DrawForeground(DrawEventArgs e)
    {
        int count = 1;
        foreach (Point3d location in Positions)
        {
            e.Display.DrawDot(location, count.ToString());
            count++;
        }
    }
}
