/*
 * Turns flat lists of alternating x and y numbers into WPF paths, polylines and ink strokes, and
 * gathers elements into one Canvas. Numbers are written with the invariant culture into
 * comma-separated text for PointCollection.Parse, so a decimal separator never clashes with the
 * delimiter. The polyline builders chain, each calling the previous and setting one more property,
 * and most methods catch every exception and return null, so callers must check for null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using Path = System.Windows.Shapes.Path;

internal class ShapeBuilder
{
    /// <summary>
    /// The first pair is the start point and is removed from the caller's list, which is shorter
    /// afterwards. For [0,0, 10,0, 10,10] the path starts at (0,0), draws to (10,0) and (10,10),
    /// and closes back to (0,0) when IsClosed is true. Exceptions are not caught here.
    /// </summary>
    public static Path CreatePathFromPoints(
        List<double> puntos,
        Brush fill,
        Brush stroke,
        double strokeWidth = 1,
        bool IsClosed = true,
        string dashArray = null) // ya pasa que si entra un valor null entonces sera lineal
    {
        double startX = puntos[0];
        double startY = puntos[1];
        puntos.RemoveRange(0, 2);

        string data = "";

        foreach (double i in puntos)
        {
            string coma = System.Convert.ToString(i, System.Globalization.CultureInfo.InvariantCulture) + ",";
            data = data + coma;
        }

        // Drops the trailing comma; with only one point given, data is empty and Remove(-1) throws
        // ArgumentOutOfRangeException.
        string puntosFinal = data.Remove(data.Length - 1);

        Path path = new Path();

        path.SnapsToDevicePixels = true;
        path.Stretch = Stretch.None;
        path.Fill = fill;
        path.Stroke = stroke;
        path.StrokeThickness = strokeWidth;
        if (dashArray != null)
        {
            DoubleCollection dash = new DoubleCollection();
            dash = DoubleCollection.Parse(dashArray);
            path.StrokeDashArray = dash;
        }


        StreamGeometry geometry = new StreamGeometry();
        geometry.FillRule = FillRule.Nonzero;
        Point punto = new Point();
        punto.X = startX;
        punto.Y = startY;
        using (StreamGeometryContext ctx = geometry.Open())
        {
            // The figure is marked filled so Fill paints its interior; the closed flag adds the
            // last edge back to the start.
            ctx.BeginFigure(punto, true, IsClosed);
            PointCollection collection = new PointCollection();
            collection = PointCollection.Parse(puntosFinal);
            ctx.PolyLineTo(collection, true, false);
            ctx.Close();
        }
        geometry.Freeze();

        path.Data = geometry;
        return path;
    }

    /// <summary>
    /// Uses every pair in the list without removing any; an empty list makes Remove(-1) throw, and
    /// any failure returns null.
    /// </summary>
    private static Polyline CrearPoliLinea(List<double> PuntosT)
    {
        try
        {
            string data = "";

            foreach (double i in PuntosT)
            {
                string coma = System.Convert.ToString(i, System.Globalization.CultureInfo.InvariantCulture) + ",";
                data = data + coma;
            }

            string puntosFinal = data.Remove(data.Length - 1);

            PointCollection collection = new PointCollection();
            collection = PointCollection.Parse(puntosFinal);
            Polyline polilinea = new Polyline();
            polilinea.Points = collection;

            return polilinea;
        }
        catch { return null; }
    }

    public static Polyline CreateStyledPolyline(List<double> PuntosT, Brush brush_Stroke, double thicknessStroke)
    {
        try
        {
            // A null result from CrearPoliLinea makes the next line throw, which the catch turns
            // into null, so failures pass up the chain as null.
            Polyline polilinea = CrearPoliLinea(PuntosT);
            polilinea.Stroke = brush_Stroke;
            polilinea.StrokeThickness = thicknessStroke;
            return polilinea;
        }
        catch { return null; }
    }

    public static Polyline CreateDashedPolyline(List<double> PuntosT, Brush brush_Stroke, double thicknessStroke, string dashArray)
    {
        try
        {
            Polyline polilinea = CreateStyledPolyline(PuntosT, brush_Stroke, thicknessStroke);
            DoubleCollection dash = new DoubleCollection();
            dash = DoubleCollection.Parse(dashArray);
            polilinea.StrokeDashArray = dash;

            return polilinea;
        }
        catch { return null; }
    }

    public static Polyline CreateFilledDashedPolyline(List<double> PuntosT, Brush brush_Stroke, double thicknessStroke, string dashArray, Brush brush_Fill)
    {
        try
        {
            Polyline polilinea = CreateDashedPolyline(PuntosT, brush_Stroke, thicknessStroke, dashArray);
            polilinea.Fill = brush_Fill;
            return polilinea;
        }
        catch { return null; }
    }

    /// <summary>
    /// Uses width for both dimensions and sets only size and fill; no position is set.
    /// </summary>
    public static Ellipse CreateCircle(double width, Brush color)
    {
        Ellipse elipse = new Ellipse();
        elipse.Fill = color;
        elipse.Width = width;
        elipse.Height = width;
        return elipse;
    }

    /// <summary>
    /// Reads the list two numbers at a time as (x, y); an odd count reads past the end and returns
    /// null.
    /// </summary>
    public static System.Windows.Ink.Stroke CrearStroke(List<double> points)
    {
        try
        {
            List<StylusPoint> stylusPoints = new List<StylusPoint>();
            for (int i = 0; i < points.Count; i += 2)
            {
                double x = points[i];
                double y = points[i + 1];
                stylusPoints.Add(new StylusPoint(x, y));
            }
            return new System.Windows.Ink.Stroke(new StylusPointCollection(stylusPoints));
        }
        catch { return null; }
    }

    public static UIElement CloneElement(UIElement element)
    {
        try
        {
            // Copies an element by writing it out as XAML text and parsing that text back into a
            // separate element tree; anything that cannot round-trip returns null.
            return (UIElement)XamlReader.Load(XmlReader.Create(new StringReader(XamlWriter.Save(element))));
        }
        catch { return null; }
    }

    /// <summary>
    /// Canvas children are moved across, InkCanvas strokes are redrawn as polylines, and other
    /// elements are added as they are. On an exception the result is null, though elements moved
    /// before it stay moved.
    /// </summary>
    public static Canvas MergeIntoCanvas(List<UIElement> elements, double width, double height)
    {
        try
        {
            Canvas canvas = new Canvas();
            canvas.Width = width;
            canvas.Height = height;

            foreach (UIElement uie in elements)
            {

                if (uie is Canvas)
                {
                    Canvas canvasInicial = uie as Canvas;
                    // Each child is detached before being added because a WPF element can have
                    // only one parent; taking index 0 until the count reaches zero avoids changing
                    // the collection while enumerating it. Attached Canvas.Left and Top travel
                    // with the child, so positions carry over.
                    while (canvasInicial.Children.Count > 0)
                    {
                        UIElement uieInicial = canvasInicial.Children[0];
                        canvasInicial.Children.Remove(uieInicial);
                        canvas.Children.Add(uieInicial);
                    }
                }
                else
                if (uie is InkCanvas)
                {
                    InkCanvas inkCanvasInicial = uie as InkCanvas;
                    foreach (System.Windows.Ink.Stroke stroke in inkCanvasInicial.Strokes)
                    {

                        PointCollection collection = new PointCollection();
                        foreach (StylusPoint sp in stroke.StylusPoints)
                        {
                            collection.Add(sp.ToPoint());
                        }

                        // Only the colour and Width of the drawing attributes are copied, with
                        // round caps on both ends.
                        DrawingAttributes da = stroke.DrawingAttributes;

                        System.Windows.Shapes.Polyline pls = new System.Windows.Shapes.Polyline();
                        pls.Points = collection;
                        pls.Stroke = new SolidColorBrush(da.Color);
                        pls.StrokeThickness = da.Width;
                        pls.StrokeStartLineCap = PenLineCap.Round;
                        pls.StrokeEndLineCap = PenLineCap.Round;
                        canvas.Children.Add(pls);
                    }
                }
                else
                {
                    // An element that already has a parent makes Add throw, and the method returns
                    // null.
                    canvas.Children.Add(uie);
                }

            }

            return canvas;
        }
        catch { return null; }
    }


}
