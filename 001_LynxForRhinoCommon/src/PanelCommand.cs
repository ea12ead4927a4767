/*
 * Command lyPanel: after the base Execute step it toggles the panel through PanelManager, and
 * reports Success in every case because the toggle gives back no result.
 */
using GalneRa.Constants;
using Rhino;

internal class PanelCommand : LynxCommandBase
{
    public PanelCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyPanel"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // Mostrar u ocultar el panel
        PanelManager.TogglePanel( );

        return ECommandState.Success;
    }
}
