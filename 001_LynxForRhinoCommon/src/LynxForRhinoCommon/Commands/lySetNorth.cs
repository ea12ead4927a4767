/*
 * Entry point: runs a SetNorthCommand on the document's session, which sets the sun's north angle
 * from a typed value or from two picked points.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.ApplicationSettings;

namespace LynxForRhinoCommon.Commands
{
    public class lySetNorth
    {
        /// <summary>
        /// Implementación del comando lySetNorth
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            SetNorthCommand iLySetNorth = new SetNorthCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLySetNorth?.Go( );
        }
    }   
}
