/*
 * Entry point: runs an ObjectAnalysisCommand on the document's session; it fails when the session
 * has no object analysis, and otherwise runs all tasks and recalculates.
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
    public class lyObjectAnalysis
    {
        /// <summary>
        /// Implementación del comando lyObjectAnalysis
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ObjectAnalysisCommand iLyObjectAnalysis = new ObjectAnalysisCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyObjectAnalysis?.Go( );
        }
    }   
}
