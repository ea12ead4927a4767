using GalneRa.Constants;
using LynxCommon;
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using System;
using System.Drawing;
using System.IO;
using System.Threading;

/// <summary>
/// Asks the viewer for an image, waits for the file, then places it as a picture frame in a
/// user-drawn rectangle.
/// </summary>
internal class ViewCaptureLynxToRhinoCommand : LynxCommandBase
{
    public ViewCaptureLynxToRhinoCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyViewCaptureLynxToRhino"; }
    }

    public override ECommandState Execute()
    {
        // Ejecucion por defecto
        base.Execute();

        // Creamos la ruta
        string _full_path = string.Empty;

        // Directorio padre
        var _parent_directory_full_path = Storage.ScreenshotDirectory;

        // Agregar el nombre de la imagen "output_..."
        var _name = _image_file_name();	

        // The file name built here is sent to the viewer and polled for at the same path.
        _full_path= Path.Combine(_parent_directory_full_path, _name);

        NegocioPlugin iNegocioPlugin = new NegocioPlugin
        {
            Producto = "rhino",
            Version = AppInfo.GetInfo().Version,
            Comando = "lyViewCaptureLynxToRhino",
            Objeto_1 = _name
        };
        PluginSaver iPluginSaver = new PluginSaver( );
        // If the request cannot be saved, the command fails without waiting.
        if( !iPluginSaver.Save(iNegocioPlugin) )
            return ECommandState.Failure;        
        
        // The loop ends only on success or when the viewer is closed, so it blocks the command
        // thread.
        Boolean _wait_image = true;
        while (_wait_image == true)
        {
            // Esperamos unios milisegundos
            Thread.Sleep(1000);

            // The wait is abandoned as soon as no viewer instance is open.
            var _open_count = SessionCleanup.CountOpenInstances();

            // Se ha cerrado Lynx
            if (_open_count < 1)
            {
                RhinoApp.WriteLine("Lynx4D:: 'Lynx Standalone' is closed. Help: open 'Lynx Standalone' with the 'Lynx' command");
                return ECommandState.Nothing;
            }

            // No está lista la imagen
            if ( !_place_image( _full_path) )
                RhinoApp.WriteLine("Lynx4D:: processing image... (Help: close 'Lynx Standalone' to cancel");
            else
                return ECommandState.Success;
        }

        // This return is reached only if the loop condition turns false.
        return ECommandState.Failure;
    }

    /// <summary>
    /// Returns false while the file is missing or unreadable, or when the rectangle prompt is
    /// cancelled, so the caller keeps waiting.
    /// </summary>
    bool _place_image( string pFullPath)
    {
        // Comprobar primero si existe la imagen
        if ( !File.Exists( pFullPath ) )
            return false;

        // Abrirla y leer sus dimensiones
        try
        {
            double _image_width;
            double _height_ratio;

            // Identificar propiedades de la misma
            using (Image iImage = Image.FromFile(pFullPath))
            {
                //Guardamos el ratio de la imagen
                _image_width = iImage.Width;

                // This holds height divided by width. For example, an image 1920 wide and 1080
                // high gives 0.5625.
                _height_ratio = iImage.Height / _image_width;

                iImage.Dispose();
            }

            Point3d[] pts;
            // The user draws the target rectangle, and its first edge fixes the frame's size.
            Result rc = RhinoGet.GetRectangle(out pts);
            if (rc != Rhino.Commands.Result.Success)
                return false;

            // The plane passes through the first three corners of the rectangle.
            Point3d pt_a = pts[0];
            Point3d pt_b = pts[1];
            Point3d pt_c = pts[2];

            // Definir un plano para crear rectángulo
            Plane plane = new Plane(pt_a, pt_b, pt_c);

            // Attention! Width in ratio. If not, we get a stretched image.
            double _frame_width = pt_a.DistanceTo(pt_b);
            // The size along the second side follows the image ratio. For example, a first edge of
            // 10 with a ratio of 0.5625 gives 5.625.
            double _frame_height = _height_ratio * _frame_width; 

            // Importar imagen
            Context.Document.Objects.AddPictureFrame(plane, pFullPath, false, _frame_width, _frame_height, true, true);

            // Redibujar
            Context.Document.Views.Redraw();

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Builds a file name from the local time with unpadded fields. For example, 5 March at
    /// 7:08:09.042 gives "_202535_789_42.png".
    /// </summary>
    string _image_file_name()
    {
        // Formato nombre de la imagen
        DateTime _date = DateTime.Now;

        // Esta cadena de texto no debe contener espacios
        return "_" +
            _date.Year.ToString() +
            _date.Month.ToString() +
            _date.Day.ToString() +
            "_" +
            _date.Hour.ToString() +
            _date.Minute.ToString() +
            _date.Second.ToString() +
            "_" +
            _date.Millisecond.ToString() +
            ".png";
    }
}
