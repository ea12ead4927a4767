/*
 * Entry point: runs a SelectObjectsCommand on the document's session; the user picks objects, and
 * these go to the session's object analysis as a Select task.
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
    public class lySelectObjects
    {
        /// <summary>
        /// Implementación del comando lySelectObjects
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            SelectObjectsCommand iLySelectObjects = new SelectObjectsCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLySelectObjects?.Go( );
        }
    }   
}
