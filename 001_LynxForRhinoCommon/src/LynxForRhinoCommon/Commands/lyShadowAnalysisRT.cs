using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using LynxForRhinoCommon.Views;

namespace LynxForRhinoCommon.Commands
{
    public partial class lyShadowAnalysisRT
    {
        /// <summary>
        /// Métod para conmutar el análisis de sombras EN TIEMPO REAL
        /// </summary>
        public static void Conmutar( RhinoDoc pActiveDoc )
        {
            // Any exception during the toggle is reported on the command line and is not rethrown.
            try
            {
                // Asegurarse que estamos en Rhino y jecutar comando
                if ( Startup.Initialize( ) )
                {
                    // Obtener el checkbox de sombras en tiempo real
                    var checkBox_EnableRTShadows = LynxForRhinoCommonView.Analisis_DSPC_RealTime_CheckBox;

                    // Conmutar estado del checkbox
                    if ( checkBox_EnableRTShadows.IsChecked == false )
                    {
                        // The checkbox state is set before Checked runs, so the panel already
                        // shows the new state while the analysis starts.
                        checkBox_EnableRTShadows.IsChecked = true;
                        Checked( pActiveDoc );
                    }
                    else
                    {
                        // The checkbox is cleared before Unchecked runs, keeping the panel in step
                        // with the stopped analysis.
                        checkBox_EnableRTShadows.IsChecked = false;
                        Unchecked( pActiveDoc );
                    }
                }
            }
            catch
            {
                // Failures are swallowed so the command never aborts the host application.
                RhinoApp.WriteLine( "Lynx4D:: Error in lyShadowAnalysisRT command." );
            }
        }

        /// <summary>
        /// Métod que se ejecuta cuando se apaga el análisis de sombras EN TIEMPO REAL
        /// </summary>
        public static void Unchecked( RhinoDoc pActiveDoc )
        {
            try
            {
                // GetOrCreateSession returns a session even for a document seen for the first
                // time.
                DocumentSession iRhinoDocument = SessionRegistry.GetOrCreateSession( pActiveDoc );

                // Stop runs on the shadow analysis when real-time shadows are switched
                // off, and the views are redrawn afterwards so the result shows at once.
                iRhinoDocument.ShadowAnalysis.Stop( );
                iRhinoDocument.Document.Views.Redraw( );
            }
            catch
            {
                RhinoApp.WriteLine( "Lynx4D:: Error in lyShadowAnalysisRT command." );
            }
        }
    }   
}
