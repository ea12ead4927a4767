/*
 * Entry point: runs an UpdateSunCommand on the document's session, which converts the sun's north
 * angle and saves it, with the latitude, through PluginSaver.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using LynxCommon;
using LynxForRhinoCommon.Views;

namespace LynxForRhinoCommon.Commands
{
    public class lyUpdateSun
    {
        /// <summary>
        /// Implementación del comando lyUpdateSun
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            UpdateSunCommand iLyUpdateSun = new UpdateSunCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyUpdateSun?.Go( );
        }
    }   
}
