using GalneRa.Constants;
using Rhino;

/// <summary>
/// Command named lyShadowAnalysisLD, with base behaviour only.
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
}
