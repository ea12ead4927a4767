/*
 * Captures the primary screen into a bitmap of the same size and saves it to the plugin image
 * path. It then loads the saved image back as the stretched background of the solar panel's image
 * rectangle and deletes the file.
 */
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Drawing;

internal class ScreenCaptureCommand : LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandWPF
{

    public override string Name => "screencapture";
    public override string Help => "screencapture";

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        string filePath = AppConfig.gf_ArchivoImagenPlugin;

        if (!Directory.Exists(filePath))
            Directory.CreateDirectory(AppConfig.gf_CarpetaPlugin);

        Bitmap bitmap = new Bitmap(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
        try
        {
            using Graphics graphics = Graphics.FromImage(bitmap);
            // Copies from the primary screen's top-left corner into the bitmap at 0,0 over the
            // full bounds size, so on multi-monitor layouts only the primary screen is captured.
            graphics.CopyFromScreen(System.Windows.Forms.Screen.PrimaryScreen.Bounds.X, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y, 0, 0, bitmap.Size, CopyPixelOperation.SourceCopy);
            bitmap.Save(filePath);
            bitmap.Dispose();
        }
        finally
        {
            if (bitmap != null)
            {
                bitmap.Dispose();
            }
        }

        if (!File.Exists(filePath))
        {
            throw new Exception();
        }

        BitmapImage src = new BitmapImage();

        using (FileStream fs = File.OpenRead(filePath))
        {
            src.BeginInit();
            // OnLoad reads the image fully before the stream closes, which lets the file be
            // deleted afterwards.
            src.CacheOption = BitmapCacheOption.OnLoad;
            src.StreamSource = fs;
            src.EndInit();
        }

        ImageBrush brush = new ImageBrush(src);
        brush.Stretch = Stretch.Fill;

        SolarPanelWindow.ImageBackgroundRectangle.Fill = brush;

        if (File.Exists(filePath)) File.Delete(filePath);

        return GalneRa.Constants.ECommandState.Success;
    }
}
