/*
 * Entry point: runs a ScreenCaptureToLynxCommand on the document's session, which saves a request
 * naming the command screencapture through PluginSaver.
 */
using Rhino;
using Rhino.Commands;
using GalneRa.Constants;
using LynxCommon;
using Rhino.Geometry;

namespace LynxForRhinoCommon.Commands
{
    public class lyScreenCaptureToLynx
    {
        /// <summary>
        /// Implementación del comando lyScreenCaptureToLynx
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ScreenCaptureToLynxCommand iLyScreenCaptureToLynx = new ScreenCaptureToLynxCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyScreenCaptureToLynx?.Go( );
        }
    }   
}
