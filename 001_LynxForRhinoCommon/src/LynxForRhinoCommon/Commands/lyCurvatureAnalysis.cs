/*
 * Entry point: runs a CurvatureAnalysisCommand on the document's session, which shows the panel,
 * asks for breps or blocks and starts a curvature analysis on them.
 */
using Rhino;
using Rhino.DocObjects;
using LynxForRhinoCommon.Views;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyCurvatureAnalysis
    {
        /// <summary>
        /// Implementación del comando lyCurvatureAnalysis
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            CurvatureAnalysisCommand iLyCurvatureAnalysis = new CurvatureAnalysisCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyCurvatureAnalysis?.Go( );
        }
    }   
}
