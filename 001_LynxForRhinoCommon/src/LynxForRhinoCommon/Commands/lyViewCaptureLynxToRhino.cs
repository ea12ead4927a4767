/*
 * Entry point: runs a ViewCaptureLynxToRhinoCommand on the document's session; it requests an
 * image, polls once a second until it appears, and places it as a picture frame.
 */
using LynxCommon;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyViewCaptureLynxToRhino
    {
        /// <summary>
        /// Implementación del comando lyViewCaptureLynxToRhino
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ViewCaptureLynxToRhinoCommand iLyViewCaptureLynxToRhino = new ViewCaptureLynxToRhinoCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyViewCaptureLynxToRhino?.Go( );
        }
    }   
}
