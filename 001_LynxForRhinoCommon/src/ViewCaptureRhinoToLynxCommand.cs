using GalneRa.Constants;
using LynxCommon;
using LynxForRhinoCommon.Views;
using Rhino;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

/// <summary>
/// Copies the active viewport to the clipboard, saves it to the screenshot file and notifies the
/// viewer.
/// </summary>
internal class ViewCaptureRhinoToLynxCommand : LynxCommandBase
{
    public ViewCaptureRhinoToLynxCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyViewCaptureRhinoToLynx"; }
    }

    public override ECommandState Execute()
    {
        // Ejecucion por defecto
        base.Execute();

        // Obtener el directorio de pantallazos
        var _directory_screenshot =  Storage.ScreenshotDirectory;

        // Verificar si el directorio existe
        if (!Directory.Exists(_directory_screenshot))
            // Si no existe, lo generamos
            Directory.CreateDirectory(_directory_screenshot);

        // Obtener el nombre de salida
        var _output_name = Storage.ScreenshotFileName;

        // Each run overwrites the same fixed file name in the screenshot directory.
        string _output_path = Path.Combine(_directory_screenshot, _output_name);

        // Lanzar un CTRL + C

        // Portapapeles en memoria
        using (Bitmap _capture = Context.Document.Views.ActiveView.CaptureToBitmap())
            Clipboard.SetImage(_capture);

        // Copiar del portapapeles
        using Image _image_clipboard = Clipboard.GetImage();

        // An empty clipboard throws here, before anything is written to disk.
        if( _image_clipboard == null )
            throw new Exception( );

        // Guardar la imagen en disco
        _image_clipboard.Save(_output_path, ImageFormat.Bmp);

        // The viewer is notified only after the image has been saved.
        NegocioPlugin iNegocioPlugin = new NegocioPlugin
        {
            Producto = "rhino",
            Version = AppInfo.GetInfo().Version,
            Comando = "lyViewCaptureRhinoToLynx"
        };
        PluginSaver iPluginSaver = new PluginSaver( );
        if( iPluginSaver.Save(iNegocioPlugin) )
            return ECommandState.Success;

        return ECommandState.Failure;
    }
}
