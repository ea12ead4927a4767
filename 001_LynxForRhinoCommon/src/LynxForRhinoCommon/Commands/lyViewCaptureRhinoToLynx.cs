/*
 * Entry point: runs a ViewCaptureRhinoToLynxCommand on the document's session, which captures the
 * active view through the clipboard, saves it as a bitmap in the screenshot folder and records the
 * request.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using LynxCommon;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyViewCaptureRhinoToLynx
    {
        /// <summary>
        /// Implementación del comando lyViewCaptureRhinoToLynx
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ViewCaptureRhinoToLynxCommand iLyViewCaptureRhinoToLynx = new ViewCaptureRhinoToLynxCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyViewCaptureRhinoToLynx?.Go( );
        }
    }   
}
