/*
 * Draws solar data as WPF shapes on 360 by 180 canvases. An instance holds a nested series whose
 * innermost lists alternate angle values. SunAngleMapper.ConvertAngles turns these into values
 * that are read as alternating x,y coordinates, and each section becomes a dot or a path. The
 * static Dial field links the methods: CreateBaseCanvas and CreateDiagramCanvas store the canvas
 * they drew in it, and CreateRepeatedCanvas paints whichever was stored last. The time-based
 * methods shift content horizontally and rely on clipping so that it wraps around the 360-unit
 * width.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;


internal class ChartRenderer
{
    //Varables
    private static Canvas Dial = new Canvas();
    /// <summary>
    /// Stays null with the parameterless constructor; CreateDiagramCanvas then throws inside its
    /// try and returns null.
    /// </summary>
    private readonly List<List<List<double>>> listaDatosSolares;

    //Constructores
    public ChartRenderer() { }
    public ChartRenderer(List<List<List<double>>> series) { listaDatosSolares = series; }

    //Propiedades públicas
    public List<List<List<double>>> Series { get { return listaDatosSolares; } }

    //Propiedades privadas
    private Canvas CreateLayerCanvas()
    {
        Canvas origin = new Canvas();
        origin.SnapsToDevicePixels = false;
        origin.Width = 360;
        origin.Height = 180;
        SolidColorBrush transparentBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
        transparentBrush.Freeze();
        origin.Background = transparentBrush;
        // Clipping hides whatever a translate transform pushes past the 360 by 180 edges, which is
        // what makes the shifted copies wrap.
        origin.ClipToBounds = true;
        return origin;
    }
    private static StreamGeometry PointToGeometry(List<double> coordinates, bool filledAndClosed = true)
    {
        // The first two values are the start point and the rest are the following points, so the
        // list needs an even count of at least four. RemoveRange below shortens the caller's own
        // list by those two values.
        double startX = coordinates[0];
        double startY = coordinates[1];
        coordinates.RemoveRange(0, 2);

        string pathText = "";
        foreach (double d in coordinates)
        {
            // Invariant culture keeps '.' as the decimal mark, so commas only separate values:
            // [10,20,30,40] leaves "30,40," before the trailing comma is dropped.
            string m = (Convert.ToString(d, CultureInfo.InvariantCulture)) + ",";
            pathText = pathText + m;
        }
        // With no values left the text is empty and Remove(-1) throws, so one-point sections have
        // to be drawn another way.
        string cadenaSalida = pathText.Remove(pathText.Length - 1);

        StreamGeometry ShapeGeometry = new StreamGeometry();
        ShapeGeometry.FillRule = FillRule.Nonzero;
        StreamGeometryContext streamGeometryContext = ShapeGeometry.Open();
        Point startPoint = new Point(startX, startY);
        // One flag sets both filled and closed, so a filled figure also gets an edge back to its
        // start point.
        streamGeometryContext.BeginFigure(startPoint, filledAndClosed, filledAndClosed);
        PointCollection points = new PointCollection();
        points = PointCollection.Parse(cadenaSalida);
        streamGeometryContext.PolyLineTo(points, true, false);
        streamGeometryContext.Close();
        ShapeGeometry.Freeze();
        return ShapeGeometry;
    }
    /// <summary>
    /// A null fill brush leaves only the outline, as in wireframe mode; Stretch.None keeps the
    /// geometry at its own coordinates instead of scaling it.
    /// </summary>
    private static Path PathGenerate(StreamGeometry geometry, SolidColorBrush borderBrush, double stroke, SolidColorBrush myBrush)
    {
        Path p = new Path();
        p.SnapsToDevicePixels = false;
        p.Stretch = Stretch.None;
        p.Stroke = borderBrush;
        p.StrokeThickness = stroke;
        p.Fill = myBrush;
        p.StrokeLineJoin = PenLineJoin.Round;
        p.Data = geometry;
        return p;
    }
    /// <summary>
    /// Returns false without adding anything in three cases: the count is odd or below two, any
    /// mapped point falls outside 0..360 by 0..180, or an exception occurs. Example: four angles
    /// give two points; if the second maps to y 190, the loop returns before the stroke is built.
    /// </summary>
    public static bool AddInkStroke(List<double> angles, bool close = false)
    {
        try
        {
            int size = angles.Count;
            if (size % 2 != 0 || size < 2)
            {
                return false;
            }
            else
            {
                int pointCount = size / 2;
                List<double> xyPoints = SunAngleMapper.ConvertAngles(angles);
                List<StylusPoint> stylusPoints = new List<StylusPoint>();
                int index = 0;
                for (int i = 1; i <= pointCount; i++)
                {
                    double x = xyPoints[index];
                    double y = xyPoints[index + 1];
                    if (x < 0 || x > 360) { return false; }
                    if (y < 0 || y > 180) { return false; }

                    stylusPoints.Add(new StylusPoint(x, y));
                    index += 2;
                }
                // Closing appends the first point again, so three points become a four-point
                // stroke ending where it began.
                if (close) { stylusPoints.Add(stylusPoints[0]); }
                //Pintar
                Stroke stroke = new Stroke(new StylusPointCollection(stylusPoints));
                InkCanvas c = SolarPanelWindow.PaintInkCanvas;
                stroke.DrawingAttributes.Color = c.DefaultDrawingAttributes.Color;
                c.Strokes.Add(stroke);
                return true;
            }
        }
        catch 
        {
           return false; 
        }

    }

    //Dial por defecto
    public static Canvas CreateBaseCanvas()
    {
        // Stores a canvas holding one full 360 by 180 rectangle in Dial, so a following
        // CreateRepeatedCanvas shifts a full fill. Returns null if anything throws.
        try
        {
            Canvas dial = new Canvas();
            SolidColorBrush brush = new SolidColorBrush();
            brush.Color = DalnoRel.Model.Usuario.Apariencia.shadowFillColor;
            brush.Freeze();
            Rectangle rectBack = new Rectangle();
            rectBack.Width = 360;
            rectBack.Height = 180;
            rectBack.Fill = brush;
            rectBack.Stroke = brush;
            rectBack.StrokeThickness = 1;
            dial.Children.Add(rectBack);
            Dial = dial;
            return dial;
        }
        catch { return null; }
    }

    /// <summary>
    /// Two 180-wide rectangles placed 360 apart leave a 180-wide gap centred at x = time. For time
    /// 180 they cover 0..90 and 270..360, clearing 90..270. For time 0 the gap is 0..90 plus
    /// 270..360, wrapping across the edge.
    /// </summary>
    public Canvas CreateBandCanvas(double time)
    {
        try
        {
            Canvas Sun = CreateLayerCanvas();
            SolidColorBrush backBrush = new SolidColorBrush();
            backBrush.Color = DalnoRel.Model.Usuario.Apariencia.shadowFillColor;
            backBrush.Freeze();
            Rectangle rect1 = new Rectangle();
            rect1.Width =180;
            rect1.Height =180;
            rect1.Fill = backBrush;
            rect1.Stroke = backBrush;
            rect1.StrokeThickness = 0;
            Rectangle rect2 = new Rectangle();
            rect2.Width =180;
            rect2.Height =180;
            rect2.Fill = backBrush;
            rect2.Stroke = backBrush;
            rect2.StrokeThickness = 0;
            Sun.Children.Add(rect1);
            Sun.Children.Add(rect2);
            rect1.SetValue(Canvas.LeftProperty, -270 + time);
            rect2.SetValue(Canvas.LeftProperty, 90 + time);
            return Sun;
        }
        catch { return null; }
    }
    /// <summary>
    /// The shapes go into s1, which is never added to the tree; s2 and s3 show it through one
    /// VisualBrush, shifted by 360 - time and by that minus 360. For time 90 the shifts are 270 and
    /// -90, so a shape at x 50 appears at 320 and one at 200 appears at 110.
    /// </summary>
    public Canvas CreateDiagramCanvas(double time)
    {
        try
        {
            time =360 - time;
            double horizontalTime1 = time;
            double horizontalTime2 = time - 360;
            Canvas dial = CreateLayerCanvas();
            Canvas s1 = CreateLayerCanvas();
            Canvas s2 = CreateLayerCanvas();
            Canvas s3 = CreateLayerCanvas();
            SolidColorBrush secondaryBrush = new SolidColorBrush(DalnoRel.Model.Usuario.Apariencia.shadowStrokeColor);
            secondaryBrush.Freeze();
            double Grosor = 1;
            SolidColorBrush mainBrush = new SolidColorBrush(DalnoRel.Model.Usuario.Apariencia.shadowFillColor);
            mainBrush.Freeze();
            foreach (var sections in Series)
            {
                foreach (var section in sections)
                {
                    // Two values are one point, drawn as a 1-unit dot centred on it; longer
                    // sections become paths, filled unless the wireframe setting is on.
                    if (section.Count == 2)
                    {
                        Ellipse plot = new Ellipse();
                        plot.Fill = mainBrush;
                        plot.Width = 1;
                        plot.Height = 1;
                        List<double> xyPlot = SunAngleMapper.ConvertAngles(section);
                        Canvas.SetLeft(plot, xyPlot[0] - 0.5);
                        Canvas.SetTop(plot, xyPlot[1] - 0.5);
                        s1.Children.Add(plot);
                    }
                    else
                    {
                        List<double> coordinates = SunAngleMapper.ConvertAngles(section);
                        StreamGeometry geometryPath = PointToGeometry(coordinates);
                        Path path = PathGenerate(geometryPath, secondaryBrush, Grosor, DalnoRel.Model.Usuario.Apariencia.shadowWireframe ? null : mainBrush);
                        s1.Children.Add(path);
                    }
                }
            }
            Dial = s1;
            VisualBrush vb = new VisualBrush(s1);
            s2.Background = vb;
            s3.Background = vb;
            s2.RenderTransform = new TranslateTransform(horizontalTime1, 0);
            dial.Children.Add(s2);
            s3.RenderTransform = new TranslateTransform(horizontalTime2, 0);
            dial.Children.Add(s3);
            return dial;
        }
        catch { return null; }
    }
    /// <summary>
    /// Repeats the shift of CreateDiagramCanvas on whatever canvas Dial holds instead of on the
    /// series, so its output depends on which canvas method ran last. The brush draws that canvas
    /// live.
    /// </summary>
    public Canvas CreateRepeatedCanvas(double time)
    {
        try
        {
            time =360 - time;
            double horizontalTime1 = time;
            double horizontalTime2 = time - 360;
            Canvas dial = CreateLayerCanvas();
            Canvas s2 = CreateLayerCanvas();
            Canvas s3 = CreateLayerCanvas();
            VisualBrush vb = new VisualBrush(Dial);
            s2.Background = vb;
            s3.Background = vb;
            s2.RenderTransform = new TranslateTransform(horizontalTime1, 0);
            dial.Children.Add(s2);
            s3.RenderTransform = new TranslateTransform(horizontalTime2, 0);
            dial.Children.Add(s3);
            return dial;
        }
        catch { return null; }
    } 
}
