/*
 * Sets the session's shadow analysis to low density, starts the run through AnalysisController,
 * and reports Success without checking the run.
 */
using GalneRa.Constants;
using Rhino;

/// <summary>
/// Command named lyShadowAnalysisLD: runs the shadow analysis with low-density meshes.
/// </summary>
internal class ShadowAnalysisLDCommand : LynxCommandBase
{
    public ShadowAnalysisLDCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyShadowAnalysisLD"; }
    }

    public override ECommandState Execute()
    {
        base.Execute();

        // The mode is assigned before the run starts and stays on the session afterwards.
        Context.ShadowAnalysis.ObjectMode = AnalysisController.DensityMode.LowDensity;
        AnalysisController.RunShadowAnalysis(Context);

        return ECommandState.Success;
    }
}
