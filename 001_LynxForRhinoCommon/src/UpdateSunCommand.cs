/*
 * Command lyUpdateSun: reads the sun's north angle and latitude from the document, converts the
 * north angle to the viewer's convention, and saves both in a NegocioPlugin record through
 * PluginSaver; the save's result decides between Success and Failure.
 */
using System;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;
using GalneRa.Constants;
using LynxCommon;
using System.Windows;
using LynxForRhinoCommon.Views;

internal class UpdateSunCommand : LynxCommandBase
{
    public UpdateSunCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyUpdateSun"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        var _north = Context.Document.Lights.Sun.North;

        // Reverses the angle and shifts it by 90 degrees: north 30 gives 420, which is wrapped to
        // 60 below; north 270 gives 180.
        double _viewer_north = 360.0 - _north + 90.0;

        if (_viewer_north > 360.0)
            _viewer_north -= 360;

        // Volvamos a pasar la latitud
        var _lat = Context.Document.Lights.Sun.Latitude;

        NegocioPlugin iNegocioPlugin = new NegocioPlugin
        {
            Producto = "rhino",
            Version = AppInfo.GetInfo().Version,
            Comando = "lyUpdateSun",
            Norte = _viewer_north,
            Latitud = _lat
        };
        PluginSaver iPluginSaver = new PluginSaver( );
        if( iPluginSaver.Save(iNegocioPlugin) )
            return ECommandState.Success;

        return ECommandState.Failure;
    }
}
