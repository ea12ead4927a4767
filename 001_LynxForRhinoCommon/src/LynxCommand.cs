/*
 * Launches a separate program from the plug-in's own folder and returns Success as soon as the
 * process is started.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using System.Windows;

/// <summary>
/// Command named lynx: it opens the desktop app, installed beside the plug-in.
/// </summary>
internal class LynxCommand : LynxCommandBase
{
    public LynxCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lynx"; }
    }

    public override ECommandState Execute()
    {
        base.Execute();

        string folder = System.IO.Path.GetDirectoryName(typeof(LynxCommand).Assembly.Location);
        // Process.Start does not wait for the program to exit, so the command ends while the
        // program keeps running.
        System.Diagnostics.Process.Start(System.IO.Path.Combine(folder, "DalnoRel.exe"));

        return ECommandState.Success;
    }
}
