/*
 * Sets the session's shadow analysis to high density, starts the run through AnalysisController,
 * and reports Success without checking the run.
 */
using GalneRa.Constants;
using Rhino;

/// <summary>
/// Command named lyShadowAnalysisHD: runs the shadow analysis with high-density meshes.
/// </summary>
internal class ShadowAnalysisHDCommand : LynxCommandBase
{
    public ShadowAnalysisHDCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyShadowAnalysisHD"; }
    }

    public override ECommandState Execute()
    {
        base.Execute();

        // The mode is assigned before the run starts and stays on the session afterwards.
        Context.ShadowAnalysis.ObjectMode = AnalysisController.DensityMode.HighDensity;
        AnalysisController.RunShadowAnalysis(Context);

        return ECommandState.Success;
    }
}
