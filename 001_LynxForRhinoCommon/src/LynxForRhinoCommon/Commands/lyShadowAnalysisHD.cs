using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using GalneRa.Constants;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    /// <summary>
    /// Entry point for lyShadowAnalysisHD.
    /// </summary>
    public class lyShadowAnalysisHD
    {
        /// <summary>
        /// Implementación del comando lyShadowAnalysisHD
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            ShadowAnalysisHDCommand iLyShadowAnalysisHD = new ShadowAnalysisHDCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyShadowAnalysisHD?.Go( );
        }
    }   
}
