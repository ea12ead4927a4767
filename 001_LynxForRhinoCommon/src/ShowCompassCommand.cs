using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.ApplicationSettings;
using GalneRa.Constants;

/// <summary>
/// Toggles the sun compass display conduit for the session.
/// </summary>
internal class ShowCompassCommand : LynxCommandBase
{
    /// <summary>
    /// Constructor de objeto
    /// </summary>
    public ShowCompassCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyShowCompass"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // Ocultar toda la pantalla de Lynx
        Context.Deactivate( false );

        // A null Compass means the compass is off. Creating and enabling the conduit turns it
        // on.
        if ( Context.Compass == null )
        {
            Context.Compass = new SunCompassConduit( Context );

            // The conduit has to be enabled before the redraw so the compass appears in it.
            Context.Compass.Enable( );

            // Redibujar
            Context.Document.Views.Redraw( );
        }
        else
        {
            // The conduit is disabled before the reference is dropped so it stops drawing.
            Context.Compass.Disable( );
            Context.Compass = null;

            // Redibujar
            Context.Document.Views.Redraw( );
        }

        return ECommandState.Success;
    }
}
