/*
 * Command named Template: runs only the base Execute step and reports Nothing, so it adds no
 * behaviour of its own.
 */
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;

internal class TemplateCommand : LynxCommandBase
{
    public TemplateCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "Template"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        return ECommandState.Nothing;
    }
}
