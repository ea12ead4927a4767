using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using GalneRa.Constants;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    /// <summary>
    /// Entry point for lyShadowAnalysisLD.
    /// </summary>
    public class lyShadowAnalysisLD
    {
        /// <summary>
        /// Implementación del comando lyShadowAnalysisLD
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ShadowAnalysisLDCommand iLyShadowAnalysisLD = new ShadowAnalysisLDCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyShadowAnalysisLD?.Go( );
        }
    }   
}
