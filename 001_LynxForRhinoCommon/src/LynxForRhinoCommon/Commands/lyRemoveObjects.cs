/*
 * Entry point: runs a RemoveObjectsCommand on the document's session; the user picks objects, and
 * these go to the session's object analysis as a Remove task.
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
    public class lyRemoveObjects
    {
        /// <summary>
        /// Implementación del comando lyRemoveObjects
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            RemoveObjectsCommand iLyRemoveObjects = new RemoveObjectsCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyRemoveObjects?.Go( );
        }
    }   
}
