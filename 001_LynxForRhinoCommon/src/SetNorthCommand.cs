using System;
using System.Globalization;
using System.Threading;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Drawing;
using Rhino.ApplicationSettings;
using GalneRa.Constants;

/// <summary>
/// Sets the document's sun north, either by typing an angle or by picking a centre and then a point
/// along north.
/// </summary>
internal class SetNorthCommand : LynxCommandBase
{
    /// <summary>
    /// Holds the current north. It starts from the document's sun north and is overwritten on
    /// success.
    /// </summary>
    double _North;

    Point3d _center;

    Point3d _end;

    Circle _circle;

    Line _line;

    /// <summary>
    /// World Z, used as the normal of the preview plane.
    /// </summary>
    readonly Vector3d _direction = new Vector3d( 0, 0, 1 );

    Color _color_circle = DisplayStyles.WarningColor;

    Color _color_axis_x = Rhino.ApplicationSettings.AppearanceSettings.GridXAxisLineColor;

    Color _color_axis_y = Rhino.ApplicationSettings.AppearanceSettings.GridYAxisLineColor;

    Color _color_line = DisplayStyles.HighlightColor;

    readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

    public SetNorthCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;

        // Reads the north at construction time. Execute reads it from the document again on each
        // prompt.
        _North = pLynxLib.Document.Lights.Sun.North;
    }

    public override string Name
    {
        get { return "lySetNorth"; }
    }

    public override void Finally()
    {
        Thread.CurrentThread.CurrentCulture = _culture;
        base.Finally();
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // The current thread's culture is set to invariant, which affects the number formatting
        // used further on; Finally restores the culture the command was built under.
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

        // The loop repeats only when a prompt returns something other than an option or a point
        // without cancelling.
        while ( true )
        {
            // Crear parámetro de salida de ángulo
            OptionDouble current_north = new OptionDouble(Context.Document.Lights.Sun.North, 0, 360);

            // Instanciar objeto para seleccionar punto en el viewport
            GetPoint iGetPointCenter = new GetPoint();
            iGetPointCenter.SetCommandPrompt("Lynx4D:: Center compass");

            // Añadir opción en la interfaz para número decimal
            iGetPointCenter.AddOptionDouble("Angle", ref current_north);

            // Recoger resltado
            GetResult get_rc = iGetPointCenter.Get();

            // Comprobar si el usuario cancelómanualmente la accción del comando
            if (iGetPointCenter.CommandResult() != Rhino.Commands.Result.Success)
                return ECommandState.Cancel;

            // Typing an angle at the first prompt applies it without asking for any points.
            if (get_rc == GetResult.Option)
            {
                _North = current_north.CurrentValue;

                Context.Document.Lights.Sun.North = _North;
                // The new north is echoed on the command line.
                RhinoApp.WriteLine(string.Format($"Lynx4D:: North: {_North}"));

                return ECommandState.Success;
            }
            else if (get_rc == GetResult.Point)
            {
                // Sacar el valor del punto
                _center = iGetPointCenter.Point();

                // Crear parámetro de salida de ángulo
                OptionDouble current_northb = new OptionDouble(Context.Document.Lights.Sun.North, 0, 360);

                // Buscamos el segundo punto
                GetPoint iGetPointEnd = new GetPoint();
                // The second prompt also accepts a typed angle, which overrides the direction of
                // the picked points.
                iGetPointEnd.SetCommandPrompt("Lynx4D:: End of line (North)");

                // Añadir opción en la interfaz para número decimal
                iGetPointEnd.AddOptionDouble("Angle", ref current_northb);

                // Añadir viewport al objeto
                iGetPointEnd.DynamicDraw += Prompt_DynamicDraw_End;

                // Recoger resltado
                GetResult get_rcb = iGetPointEnd.Get();

                // Comprobar si el usuario cancelómanualmente la accción del comando
                if (iGetPointEnd.CommandResult() != Rhino.Commands.Result.Success)
                    return ECommandState.Cancel;

                // A typed angle here replaces the pick, and the centre is not used.
                if (get_rcb == GetResult.Option)
                {
                    // Ya tenemos un grado
                    _North = current_northb.CurrentValue;

                    // Es el norte actual
                    Context.Document.Lights.Sun.North = _North;
                    RhinoApp.WriteLine(string.Format($"Lynx4D:: North: {_North}"));

                    return ECommandState.Success;
                }
                else
                {
                    // Any other result, such as Nothing, falls back to the outer loop, which asks
                    // for the centre again.
                    if (get_rcb == GetResult.Point)
                    {
                        // Tenemos el segundo punto				
                        _end = iGetPointEnd.Point();

                        // Calcular un ángulo
                        _North = GetAngle(_center, _end);

                        Context.Document.Lights.Sun.North = _North;
                        RhinoApp.WriteLine(string.Format($"Lynx4D:: North: {_North}"));

                        return ECommandState.Success;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Angle from world X to the vector from the fixed point to A, in degrees. The vector is taken
    /// in plan, like the preview's line, so a difference in Z does not change the angle.
    /// </summary>
    static double GetAngle( Point3d pPointFixed, Point3d pPointA )
    {
        // Establecer un punto de referencia: eje x
        Vector3d _ref_axis_x = new Vector3d( 1, 0, 0 );

        // Vector3C_A  
        Vector3d _va = new Vector3d( pPointA.X - pPointFixed.X, pPointA.Y - pPointFixed.Y, 0);

        // Saquemos el ángulo entre ellos
        double _angle_a = RhinoMath.ToDegrees( Vector3d.VectorAngle( _ref_axis_x, _va ) );

        // VectorAngle alone only gives 0 to 180. Points below the fixed point are mirrored, so
        // (0,-1) gives 270 instead of 90.
        if (pPointFixed.Y > pPointA.Y)
            _angle_a = 360 - _angle_a;

        // Redondear
        _angle_a = Math.Round(_angle_a, 5);

        // The value was rounded to 5 decimal places, which keeps the printed north short.
        return _angle_a;
    }

    /// <summary>
    /// Preview for the second pick. It shows the X and Y axes, the north line projected onto the
    /// centre's plane, a circle and the live angle.
    /// </summary>
    void Prompt_DynamicDraw_End(object sender, GetPointDrawEventArgs e)
    {
        // The viewport bounds are read here, but nothing later uses them.
        Rectangle viewport_bounds = e.Viewport.Bounds;

        // Plano del mundo
        Plane _plane_to_world = new Plane(_center, _direction);

        // Ya tenemos el centro vamos a calcularlo todo		
        Point3d _point_b = e.CurrentPoint;

        // Establezcamos el punto de origen y final de dos líneas

        // Una linea del eje x, en el plano
        Point3d _point_parallel_x = new Point3d(_point_b.X, _point_b.Y, _center.Z);

        // Un punto en la vertical del centro
        Point3d _point_parallel_y = new Point3d(_center.X, _center.Y, _point_b.Z);

        // Calculemos la distancia entre el centro y los puntos
        double _distance = _center.DistanceTo(_point_parallel_x);

        // Hagamos las líneas a partir del tap centro						
        _line = new Line(_center, _point_parallel_x);

        // Línea eje x
        Line _line_axis_x = new Line(_plane_to_world.Origin, new Vector3d(_plane_to_world.XAxis) * _distance);

        // Línea eje y
        Line _line_axis_y = new Line(_plane_to_world.Origin, new Vector3d(_plane_to_world.YAxis) * _distance);

        // Dibujar la línea
        e.Display.DrawLine(_line_axis_x, _color_axis_x, 2);
        // The axis lines are as long as the projected distance, so they match the circle radius.
        e.Display.DrawLine(_line_axis_y, _color_axis_y, 2);

        e.Display.DrawLine(_line, _color_line, 3);

        // A dotted box is drawn only when the cursor is at a different height, to link the real
        // cursor to its projection.
        if (_center.Z != _point_b.Z)
        {
            Polyline _polyline_aux = new Polyline();
            _polyline_aux.Add(_center);
            _polyline_aux.Add(_point_parallel_y);
            _polyline_aux.Add(_point_b);
            _polyline_aux.Add(_point_parallel_x);

            // Debujar
            e.Display.DrawDottedPolyline(_polyline_aux, _color_circle, false);
        }

        // Hagamos un "Círculo"
        // The circle radius equals the projected distance, so the line ends on the circle.
        _circle = new Circle(_center, _distance);

        e.Display.DrawCircle(_circle, _color_circle, 1);

        // Calcuate angle
        double _angle = GetAngle(_center, _point_parallel_x);

        // The label shows the angle of the projected point, which is what a click would set when
        // both points lie at the same height.
        e.Display.Draw2dText(
            "     North: " + _angle.ToString(),
            _color_line,
            _line.PointAt(1.0),
            false,
            16
        );

        // Each preview frame requests a redraw.
        Context.Document.Views.Redraw( );
    }
}
