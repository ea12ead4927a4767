using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using System.Windows;

/// <summary>
/// Command named lynx, with no Execute override of its own.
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
}
