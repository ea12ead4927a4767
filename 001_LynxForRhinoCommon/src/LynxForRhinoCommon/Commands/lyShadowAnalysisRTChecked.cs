using Rhino;

namespace LynxForRhinoCommon.Commands
{
    public partial class lyShadowAnalysisRT
    {
        /// <summary>
        /// Métod que se ejecuta cuando se enciende el análisis de sombras EN TIEMPO REAL
        /// </summary>
        public static void Checked( RhinoDoc pActiveDoc )
        {
            try
            {
                DocumentSession iRhinoDocument = SessionRegistry.GetOrCreateSession( pActiveDoc );

                // Start builds or restarts the watcher, which runs the analysis once and then on each
                // change.
                iRhinoDocument.ShadowAnalysis.Start( );
                iRhinoDocument.Document.Views.Redraw( );
            }
            catch
            {
                RhinoApp.WriteLine( "Lynx4D:: Error in lyShadowAnalysisRT command." );
            }
        }
    }
}
