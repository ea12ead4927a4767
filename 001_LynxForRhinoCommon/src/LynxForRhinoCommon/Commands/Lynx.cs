/*
 * Entry point: builds a LynxCommand on the document's session from SessionRegistry and runs it
 * through Go.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lynx
    {
        public static void Go( RhinoDoc pActiveDoc )
        {
            LynxCommand iLynx = new LynxCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLynx?.Go( );
        }
    }   
}
