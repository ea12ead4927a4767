/*
 * Entry point: runs a PanelCommand on the document's session, which toggles the plug-in panel
 * between shown and hidden through PanelManager.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using LynxForRhinoCommon.Views;
using GalneRa.Constants;

namespace LynxForRhinoCommon.Commands
{
    public class lyPanel
    {
        /// <summary>
        /// Implementación del comando lyPanel
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            PanelCommand iLyPanel = new PanelCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyPanel?.Go( );
        }
    }   
}
