/*
 * Command lyLicense: after the base Execute step it prints the summary from LicenseInfo.GetSummary
 * to the Rhino command line, and returns Nothing rather than Success.
 */
using LynxCommon;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using GalneRa.Constants;

internal class LicenseCommand : LynxCommandBase
{
    public LicenseCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyLicense"; }
    }

    public override ECommandState Execute()
    {
        // Ejecucion por defecto
        base.Execute();

        RhinoApp.WriteLine(LicenseInfo.GetSummary());

        return ECommandState.Nothing;
    }
}
