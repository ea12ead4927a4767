/*
 * Entry point: runs a ShowCompassCommand on the document's session, which turns the sun compass
 * conduit on when it is absent and off when it is present.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyShowCompass
    {
        /// <summary>
        /// Implementación del comando lyShowCompass
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ShowCompassCommand iLyShowCompass = new ShowCompassCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyShowCompass?.Go( );
        }
    }   
}
