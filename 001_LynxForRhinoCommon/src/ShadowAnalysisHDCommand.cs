using GalneRa.Constants;
using Rhino;

/// <summary>
/// Command named lyShadowAnalysisHD, with base behaviour only.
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
}
