using System;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using System.Drawing;
using Rhino.ApplicationSettings;
using GalneRa.Constants;

/// <summary>
/// Bakes a compass into the document as a circle plus a radius line pointing along the sun's north.
/// The two curves are grouped under the name Lynx_Compass.
/// </summary>
internal class BakeCompassCommand : LynxCommandBase
{
    Point3d _center;
    Point3d _radius_end;
    Circle _circle;
    Line _line;
    /// <summary>
    /// Default radius, used when the user accepts the radius prompt without picking a point.
    /// </summary>
    double _curve_radius = 1.0;
    readonly Vector3d _direction = new Vector3d( 0, 0, 1 );
    Color _color = DisplayStyles.ColorBake;

    /// <summary>
    /// The base class is built with null, and the session is assigned to Context afterwards.
    /// </summary>
    public BakeCompassCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyBakeCompass"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // Ocultar toda la pantalla de Lynx
        Context.Deactivate( true );

        GetPoint iConsoleGetPoint;
        GetResult iConsoleGetResult;

        // The prompt repeats until a point is picked. Any result other than Success ends the
        // command as Cancel.
        do
        {
            // Instanciar objeto para seleccionar punto en el viewport
            iConsoleGetPoint = new GetPoint( );
            iConsoleGetPoint.SetCommandPrompt( "Lynx4D:: Center compass" );

            // Recoger resltado
            iConsoleGetResult = iConsoleGetPoint.Get( );

            // Comprobar si el usuario cancelómanualmente la accción del comando
            if ( iConsoleGetPoint.CommandResult( ) != Rhino.Commands.Result.Success )
                return ECommandState.Cancel;

        } while( iConsoleGetResult != GetResult.Point );

        // Later picks are measured in the horizontal plane at this centre's Z.
        _center = iConsoleGetPoint.Point( );

        // Busquemos la línea de dónde deseamos que sea el radio
        GetPoint iConsolePrompt = new GetPoint();
        iConsolePrompt.SetCommandPrompt( "Lynx4D:: Radius" );

        // Establecer parámetro de salida de radio
        OptionDouble iConsoleOptionDouble = new OptionDouble( _curve_radius );

        // Añadir opción en la interfaz para número decimal
        iConsolePrompt.AddOptionDouble( "Radius", ref iConsoleOptionDouble );

        // Permitir usar el botón derecho para verificar el resultado en otro viewport
        iConsolePrompt.AcceptNothing( true );

        // Añadir viewport al objeto
        iConsolePrompt.DynamicDraw += Prompt_DynamicDraw;

        // There are three ways out: an Option result takes the typed radius, Nothing keeps the
        // current radius, and a Point result measures the radius from the centre.
        GetResult iRadiusGetResult = iConsolePrompt.Get( );

        // Comprobar si el usuario cancelómanualmente la accción del comando
        if ( iConsolePrompt.CommandResult( ) != Rhino.Commands.Result.Success )
            return ECommandState.Cancel;

        switch( iRadiusGetResult )
        {
            case GetResult.Option:
                {
                    // The radius comes from the typed value; no bounds are applied to it here.
                    _curve_radius = iConsoleOptionDouble.CurrentValue;

                    (_circle, _line) = BuildCompass( _center, _curve_radius );
                    AddCompassToDocument( Context );
                }
                break;

            // A right-click or Enter lands here because of AcceptNothing(true).
            case GetResult.Nothing:
                {
                    (_circle, _line) = BuildCompass( _center, _curve_radius );
                    AddCompassToDocument( Context );
                }
                break;

            case GetResult.Point:
                {
                    _radius_end = iConsolePrompt.Point( );

                    // Only the XY offset counts. For example, a centre at (0,0,0) and a pick at
                    // (3,4,9) give a radius of 5.
                    _curve_radius = GetPlanarDistance( _center, _radius_end );

                    (_circle, _line) = BuildCompass( _center, _curve_radius );
                    AddCompassToDocument( Context );
                }
                break;
        }

        // A redraw is needed so the newly added curves appear.
        Context.Document.Views.Redraw( );

        return ECommandState.Success;
    }

    /// <summary>
    /// Distance measured after projecting B onto A's horizontal plane, which ignores any height
    /// difference.
    /// </summary>
    double GetPlanarDistance( Point3d pPointA, Point3d pPointB )
    {
        // Vamos a propiedad del punto en z
        Point3d _pointb_at_a_z = new Point3d( pPointB.X, pPointB.Y, pPointA.Z );

        // Calcularle la distnacia
        return pPointA.DistanceTo( _pointb_at_a_z );
    }

    (Circle, Line) BuildCompass( Point3d pCenter, double pRadius )
    {
        // Primero una circunferencia
        _circle = new Circle( pCenter, pRadius );

        // Por defecto obtener el norte del sol
        double _north = RhinoDoc.ActiveDoc.Lights.Sun.North;

        // North is measured in degrees counterclockwise from world X about Z. For example, a north
        // of 90 gives the direction (0,1,0).
        Vector3d _north_direction = new Vector3d( 1, 0, 0 );

        _north_direction.Rotate( RhinoMath.ToRadians( _north ), new Vector3d( 0, 0, 1 ) );

        // The vector is made unit length, so the line length equals the radius.
        _north_direction.Unitize( );

        // Ya tenemos una dirección

        // Desde el centro saquemos una línea a ese radio
        _line = new Line( pCenter, _north_direction * pRadius );

        return (_circle, _line);
    }
    /// <summary>
    /// Adds the circle and the line and groups them. Each call creates a new group, so repeated
    /// bakes never share a group.
    /// </summary>
    void AddCompassToDocument( DocumentSession pLynxLib )
    {
        // Añadir la circunferencia
        Guid _circle_id = pLynxLib.Document.Objects.AddCircle( _circle );

        // Y la línea de radio
        Guid _line_id = pLynxLib.Document.Objects.AddLine( _line );

        // Agruparlos
        int _group = pLynxLib.Document.Groups.Add( "Lynx_Compass_" + pLynxLib.Document.Groups.Count );
        pLynxLib.Document.Groups.AddToGroup( _group, _circle_id);
        pLynxLib.Document.Groups.AddToGroup( _group, _line_id );
    }

    /// <summary>
    /// Preview while picking the radius, sized from the cursor's planar distance to the centre.
    /// </summary>
    void Prompt_DynamicDraw(object sender, GetPointDrawEventArgs pDraw)
    {
        Rectangle viewport_bounds = pDraw.Viewport.Bounds;

        // Calcularemos a partir del punto de movimiento
        double radio = GetPlanarDistance( _center, pDraw.CurrentPoint );

        (Circle _circle, Line _line) = BuildCompass( _center, radio );

        // The line is drawn thicker than the circle so the north direction stands out.
        pDraw.Display.DrawLine( _line, _color, 3 );

        pDraw.Display.DrawCircle( _circle, _color, 1 );

        // Each preview frame requests a redraw of the views.
        Context.Document.Views.Redraw( );
    }
}
