/*
 * Command lyScreenCaptureToLynx: builds a NegocioPlugin record naming the product rhino, the
 * current version and the command screencapture, and hands it to PluginSaver.
 */
using GalneRa.Constants;
using LynxCommon;
using Rhino;

internal class ScreenCaptureToLynxCommand : LynxCommandBase
{
    public ScreenCaptureToLynxCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyScreenCaptureToLynx"; }
    }

    public override ECommandState Execute()
    {
        // Ejecucion por defecto
        base.Execute();

        NegocioPlugin iNegocioPlugin = new NegocioPlugin
        {
            Producto = "rhino",
            Version = AppInfo.GetInfo().Version,
            Comando = "screencapture"
        };


        PluginSaver iPluginSaver = new PluginSaver( );

        // The boolean from Save alone decides the state: true gives Success and false gives
        // Failure.
        if( iPluginSaver.Save(iNegocioPlugin) )
            return ECommandState.Success;

        return ECommandState.Failure;
    }
}
