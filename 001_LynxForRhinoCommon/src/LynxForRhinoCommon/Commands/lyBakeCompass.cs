/*
 * Entry point: builds a BakeCompassCommand on the document's session and runs it; that command
 * asks for a center and radius and bakes a grouped circle and north line.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.ApplicationSettings;

namespace LynxForRhinoCommon.Commands
{
    public class lyBakeCompass
    {
        /// <summary>
        /// Implementación del comando lyBakeCompass
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            BakeCompassCommand iLyBakeCompass = new BakeCompassCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyBakeCompass?.Go( );
        }
    }   
}
