/*
 * Entry point: runs a ShowObjectsCommand on the document's session, which splits the object
 * analysis's pending objects and selects in Rhino those still to be selected.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using GalneRa.Constants;
using Rhino.Input.Custom;
using LynxForRhinoCommon.Views;

namespace LynxForRhinoCommon.Commands
{
    public class lyShowObjects
    {
        /// <summary>
        /// Implementación del comando lyShowObjects
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ShowObjectsCommand iLyShowObjects = new ShowObjectsCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyShowObjects?.Go( );
        }
    }   
}
