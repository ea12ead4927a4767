/*
 * Exports a WPF element as an image and defines console commands for a solar chart panel.
 * ElementImageExporter lays out a UIElement and renders it into a bitmap at a chosen pixel size
 * and DPI, then returns it as a brush, a canvas or a PNG file. The addpoint, addpolyline and
 * addpolygon commands parse invariant-culture numbers in SetParameters, and Execute hands them to
 * ChartRenderer.AddInkStroke. Most commands that cannot run from the console read a NegocioPlugin
 * in SetParameters. Their Execute then runs the shadow calculation on a background worker and
 * draws the result, updates the sun sliders, or moves view images between the plugin folder and
 * the panel. ErrorCodes holds the tags added to console error messages.
 */
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;
using LynxCommon.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
// Alias para desambiguar
using Drawing = System.Drawing;
using WindowsForms = System.Windows.Forms;

/// <summary>
/// Holds a UIElement plus the target size and DPI, and every render method reads these same
/// properties, so set Element, Width, Height and the DPI before calling any of them. Width and
/// Height are pixel counts, and the DPI decides how many layout units they cover: 800 pixels at 214
/// dpi span 800 × 96 / 214 ≈ 359 units.
/// </summary>
class ElementImageExporter
{
    public UIElement Element { get; set; }
    public int Width { get; set; } = 800;
    public int Height { get; set; } = 400;
    public double DpiX { get; set; } = 214.0;
    public double DpiY { get; set; } = 214.0;
    public string Extension { get; set; } = "png";
    /// <summary>
    /// Pbgra32 is the pixel format RenderTargetBitmap accepts, so the bitmap constructors depend on
    /// this value.
    /// </summary>
    private PixelFormat pixel_format { get; set; } = PixelFormats.Pbgra32;


    // constructores

    public ElementImageExporter() { }

    /// <summary>
    /// Constructor del componente de captura, con medidas de ancho y largo de la imagen
    /// </summary>
    public ElementImageExporter(int width, int height)
    {
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Constructor del componente de captura, con medidas de ancho y largo de la imagen
    /// </summary>
    public ElementImageExporter(int width, int height, double dpiX, double dpiY)
    {
        Width = width;
        Height = height;
        DpiX = dpiX;
        DpiY = dpiY;
    }

    // metodos


    public ImageBrush RenderBrush()
    {
        // A new bitmap is made on each call, so the returned brush is a snapshot that does not
        // follow later changes to Element.
        RenderTargetBitmap bmp = new RenderTargetBitmap(Width, Height, DpiX, DpiY, pixel_format);
        Size size = new Size(Width, Height);
        Rect rect = new Rect(size);
        // Layout is forced to exactly Width × Height before rendering, so the bitmap shows the
        // element arranged at that size, and this also changes the live element's layout.
        Element.Measure(size);
        Element.Arrange(rect);
        Element.UpdateLayout();
        bmp.Render(Element);

        return new ImageBrush(bmp);
    }

    /// <summary>
    /// Runs the same measure, arrange, update and render steps as RenderBrush and returns a brush
    /// over the new bitmap.
    /// </summary>
    public ImageBrush RenderBrushAlt()
    {
        RenderTargetBitmap bmp = new RenderTargetBitmap(Width, Height, DpiX, DpiY, pixel_format);
        Size size = new Size(Width, Height);
        Rect rect = new Rect(size);
        Element.Measure(size);
        Element.Arrange(rect);
        Element.UpdateLayout();
        bmp.Render(Element);

        return new ImageBrush(bmp);
    }

    /// <summary>
    /// Returns a Canvas of Width × Height whose background is the rendered bitmap, or null if any
    /// step throws.
    /// </summary>
    public Canvas RenderCanvas()
    {

        try
        {
            // obtener render

            RenderTargetBitmap bmp = new RenderTargetBitmap(Width, Height, DpiX, DpiY, pixel_format);
            // Rendering happens before the Measure and Arrange below, so the bitmap reflects the
            // element's layout as it stands at call time, and the size applied afterwards affects
            // only later renders.
            bmp.Render(Element);

            // definir tamaño

            Size size = new Size(Width, Height);
            Rect rect = new Rect(size);

            //aplicar tamaño

            Element.Measure(size);
            Element.Arrange(rect);

            // crear un Image Brush

            DrawingImage drawingImage = new DrawingImage(new ImageDrawing(bmp, rect));
            ImageBrush canvasBackgroundImage = new ImageBrush(drawingImage);

            // retornar canvas que contiene la imagen

            Canvas canvas = new Canvas();
            canvas.Width = Width;
            canvas.Height = Height;
            canvas.Background = canvasBackgroundImage;

            return canvas;
        }
        catch
        {
            return null;
        }

    }

    /// <summary>
    /// Builds a single-frame PNG encoder around a fresh render of Element; any exception yields
    /// null, which callers treat as failure.
    /// </summary>
    private PngBitmapEncoder GetPngEncoder()
    {
        try
        {
            // obtener render

            RenderTargetBitmap bmp = new RenderTargetBitmap(Width, Height, DpiX, DpiY, pixel_format);
            bmp.Render(Element);

            // definir tamaño

            Size size = new Size(Width, Height);
            Rect rect = new Rect(size);

            //aplicar tamaño

            Element.Measure(size);
            Element.Arrange(rect);

            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            return encoder;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Same steps as GetPngEncoder but with a JPEG encoder, and it also returns null on any
    /// exception.
    /// </summary>
    private JpegBitmapEncoder GetJpgEncoder()
    {
        try
        {
            // obtener render

            RenderTargetBitmap bmp = new RenderTargetBitmap(Width, Height, DpiX, DpiY, pixel_format);
            bmp.Render(Element);

            // definir tamaño

            Size size = new Size(Width, Height);
            Rect rect = new Rect(size);

            //aplicar tamaño

            Element.Measure(size);
            Element.Arrange(rect);

            JpegBitmapEncoder encoder = new JpegBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));

            return encoder;
        }
        catch
        {
            return null;
        }
    }

    /// <summary>
    /// Asks the user for a target file and writes a PNG there. Returns false when Element is null,
    /// the render fails or the dialog is not confirmed with OK; exceptions from creating or writing
    /// the file are not caught here.
    /// </summary>
    public bool SavePngWithDialog()
    {

        if (Element == null) return false;

        // The image is rendered before the dialog opens, so it shows the element as it was when
        // the method was called.
        PngBitmapEncoder encoder = GetPngEncoder();

        if (encoder == null) return false;

        string filename_output;

        using (WindowsForms.SaveFileDialog dlg = new WindowsForms.SaveFileDialog())
        {

            dlg.Title = "Lynx4D - Save as";

            dlg.Filter = "PNG (*.png)|*.png";

            dlg.FilterIndex = 0;

            // Restores the process's current directory when the dialog closes, so browsing in the
            // dialog does not shift relative paths.
            dlg.RestoreDirectory = true;

            if (dlg.ShowDialog() != WindowsForms.DialogResult.OK) return false;

            filename_output = dlg.FileName;

        }

        // File.Create overwrites an existing file of the same name.
        using (FileStream fileStream = File.Create(filename_output))
        {
            encoder.Save(fileStream);
            fileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Writes a PNG to the given path with no dialog. Unlike SavePngWithDialog, it turns every
    /// failure, including errors opening or writing the file, into false.
    /// </summary>
    public bool ExportarPNG(string filename_output)
    {
        try
        {
            if (Element == null) return false;
            PngBitmapEncoder encoder = GetPngEncoder();
            if (encoder == null) return false;
            using (FileStream fileStream = File.Create(filename_output))
            {
                encoder.Save(fileStream);
                fileStream.Close();
            }
            return true;
        }
        catch
        {
            return false;
        }
    }
}

static class CollectionHelper
{
    public static void ProcessDoubles(List<double> d)
    {

    }

    /// <summary>
    /// Counts the entries that are not null, so [a, null, b] gives 2; a null list throws in the
    /// foreach.
    /// </summary>
    public static int CountNonNull(List<object> objects)
    {
        int n = 0;

        foreach (object o in objects)
            if (o != null)
                n++;

        return n;
    }
}

/// <summary>
/// Tags placed after the translated error word in console messages; the shadow command uses
/// Code200004, Code200005 and Code200006 for its three failure points.
/// </summary>
static class ErrorCodes
{

    public static string Code100001 = "[Code:100001]";
    public static string Code100002 = "[Code:100002]";
    public static string Code100003 = "[Code:100003]";
    public static string Code100004 = "[Code:100004]";
    public static string Code100005 = "[Code:100005]";

    public static string Code200001 = "[Code:200001]";
    public static string Code200002 = "[Code:200002]";

    public static string Code200003 = "[code:200003]";
    public static string Code200004 = "[Code:200004]";

    public static string Code200005 = "[Code:200005]";

    public static string Code200006 = "[Code:200006]";

    public static string Code200007 = "[Code:200007]";

    public static string Code200008 = "[Code:200008]";

    public static string Code200009 = "[Code:200009]";

    public static string Code300001 = "[Code:300001]";
    public static string Code300002 = "[Code:300002]";

    public static string Code300003 = "[Code:300003]";
    public static string Code300004 = "[Code:300004]";

    public static string Code300005 = "[Code:300005]";
}

/// <summary>
/// Console command that sends one azimuth and altitude pair to AddInkStroke.
/// </summary>
class AddPointCommand : AlnoviaCommandWPF
{
    public override string Name => "addpoint";
    public override string Namespace => "lynx__solar__cspd";
    public override string Help => "addpoint\n\tFormat:\t\t" +
            "lynx.Solar.cspd.addpoint [Azimuth], [Altitude]\n\t" +
            "Example:\t\tlynx.Solar.cspd.addpoint 45, 45";

    /// <summary>
    /// Kept between runs: SetParameters replaces it only when values are given, so a call with no
    /// values reuses the last ones.
    /// </summary>
    List<double> parameters = new List<double>();

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        // Keeps only the first two values, so "addpoint 45, 45, 10" sends 45, 45. With fewer than
        // two values, GetRange throws ArgumentException.
        parameters = parameters.GetRange(0, 2);

        // A false result from AddInkStroke becomes IncorrectParameter. The false second argument
        // matches what addpolyline passes, while addpolygon passes true.
        return ChartRenderer.AddInkStroke(parameters, false) ? GalneRa.Constants.ECommandState.Success : GalneRa.Constants.ECommandState.IncorrectParameter;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        // Values are parsed with the invariant culture: the comma separates values, so the point is
        // the decimal mark. A non-numeric value throws FormatException. An empty list leaves the
        // previously held values in place.
        if (Parameters is List<string> parameterString)
        {
            if (parameterString.Any())
            {
                this.parameters = parameterString.Select(x => Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            }
        }
    }
}

/// <summary>
/// Console command that passes every parsed value, read as alternating azimuth and altitude, to
/// AddInkStroke with true as the second argument.
/// </summary>
class AddPolygonCommand : AlnoviaCommandWPF
{
    public override string Name => "addpolygon";
    public override string Namespace => "lynx__solar__cspd";
    public override string Help => "addpolygon\n\tFormat:\t\t" +
            "lynx.solar.cspd.addpolygon [Azimuth], [Altitude], [Azimuth], [Altitude], ...\n\t" +
            "Example:\t\tlynx.solar.cspd.addpolygon -180, 12, -135, 36, ...";

    List<double> parameters = new List<double>();

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        return ChartRenderer.AddInkStroke(parameters, true) ? GalneRa.Constants.ECommandState.Success : GalneRa.Constants.ECommandState.IncorrectParameter;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        // Parsing follows the same rules as in AddPointCommand, and an empty list keeps the
        // previous values.
        if (Parameters is List<string> parameterString)
        {
            if (parameterString.Any())
            {
                this.parameters = parameterString.Select(x => Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            }
        }
    }
}

/// <summary>
/// Same parsing as AddPolygonCommand, but passes false as AddInkStroke's second argument and,
/// unlike addpoint, sends every value given.
/// </summary>
class AddPolylineCommand : AlnoviaCommandWPF
{

    public override string Name => "addpolyline";
    public override string Namespace => "lynx__solar__cspd";
    public override string Help => "addpolyline\n\tFormat:\t\t" +
            "lynx.Solar.cspd.addpolyline [Azimuth], [Altitude], [Azimuth], [Altitude], ...\n\t" +
            "Example:\t\tlynx.Solar.cspd.addpolyline -180, 12, -135, 36, ...";

    List<double> parameters = new List<double>();

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        return ChartRenderer.AddInkStroke(parameters, false) ? GalneRa.Constants.ECommandState.Success : GalneRa.Constants.ECommandState.IncorrectParameter;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        if (Parameters is List<string> parameterString)
        {
            if (parameterString.Any())
            {
                this.parameters = parameterString.Select(x => Convert.ToDouble(x, System.Globalization.CultureInfo.InvariantCulture)).ToList();
            }
        }
    }
}

/// <summary>
/// Command that cannot run from the console. It takes a shadow analysis request, computes shadow
/// samples off the UI thread when meshes are present, and draws the outcome on SolarPanelWindow's
/// shadow layer.
/// </summary>
class ShadowAnalysisCommand : AlnoviaCommandWPF
{
    /// <summary>
    /// Set by SetParameters and read by both the worker and its completed handler. The worker may
    /// overwrite it with Error, which sends the completed handler to the default branch.
    /// </summary>
    EAnalysis_CSPD_Shadow_Result analysisResult;
    double latitude;
    double norte;
    List<Point3d> Positions = new List<Point3d>();
    /// <summary>
    /// Received from NegocioPlugin.Mallas and passed on to SolarShadowCalculator in the same nested
    /// shape.
    /// </summary>
    List<List<List<List<double>>>> Meshes = new List<List<List<List<double>>>>();

    public override string Name => "lyShadowAnalysisLD";

    public override bool CanExecuteFromConsole => false;

    /// <summary>
    /// Returns Nothing as soon as the worker starts. The analysis outcome is reported later through
    /// the console and the progress bar, not through the return value.
    /// </summary>
    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        try
        {
            System.ComponentModel.BackgroundWorker worker;
            worker = new System.ComponentModel.BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // Runs off the UI thread. Any exception marks the result as an error, so the completed
            // handler reports it instead of drawing the previous samples.
            worker.DoWork +=
                (worker_sender, worker_e) =>
                {
                    try
                    {
                        // The worker's only progress report is 20, and the completed handler later
                        // moves the bar to 100.
                        worker.ReportProgress(20);
                        // For every other result no calculation runs, and the completed handler
                        // acts on the code alone.
                        if (analysisResult == EAnalysis_CSPD_Shadow_Result.ThereIsMeshes)
                        {
                            // A static counter shared across runs, reset so each run starts from
                            // zero.
                            SolarShadowCalculator.ProcessedCount = 0;

                            SolarShadowCalculator cjSombreado = new SolarShadowCalculator(Positions, Meshes);
                            // GlobalState.Samples is shared with the completed handler, which
                            // builds the chart from it.
                            GlobalState.Samples = cjSombreado.CalculateShadows();

                            // A null result is turned into an exception so that it ends up in the
                            // same error path as other failures.
                            if (GlobalState.Samples == null)
                                throw new Exception();
                        }
                    }
                    catch { analysisResult = EAnalysis_CSPD_Shadow_Result.Error; }
                };
            // BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the
            // synchronization context of the thread that started it, such as the WPF UI thread,
            // which lets these handlers update controls.
            worker.ProgressChanged +=
                (progressSender, progressArgs) =>
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = progressArgs.ProgressPercentage;
                };
            worker.RunWorkerCompleted += (sender, e) =>
            {
                try
                {
                    var panel = SolarPanelWindow.ShadowLayerCanvas;

                    // Each named case clears the panel first, but default leaves whatever was
                    // drawn before.
                    switch (analysisResult)
                    {
                        case EAnalysis_CSPD_Shadow_Result.ThereIsMeshes:
                            ChartRenderer cspd = new ChartRenderer(GlobalState.Samples);
                            // A null canvas is turned into an exception so that the catch below
                            // reports Code200005.
                            var simulation = cspd.CreateDiagramCanvas(norte);

                            if (simulation == null) throw new Exception();

                            panel.Children.Clear();
                            panel.Children.Add(simulation);

                            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(BuildSuccessMessage(), Appearance.Console_Text_Ok);
                            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Ok;

                            break;

                        case EAnalysis_CSPD_Shadow_Result.PointInsideObject:
                            panel.Children.Clear();
                            // Shows the empty base chart rather than nothing, together with a
                            // warning.
                            Canvas elementoSombreadoInvalido = ChartRenderer.CreateBaseCanvas();

                            if (elementoSombreadoInvalido == null) throw new Exception();
                            panel.Children.Add(elementoSombreadoInvalido);
                            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.PuntoDentroDeObjeto), Appearance.Console_Text_Warning);
                            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Warning;

                            break;

                        case EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes:
                            panel.Children.Clear();
                            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(BuildSuccessMessage(), Appearance.Console_Text_Ok);
                            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Ok;

                            break;

                        case EAnalysis_CSPD_Shadow_Result.LimitExceeded:
                            panel.Children.Clear();
                            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.MaximoPoligonosExcedido), Appearance.Console_Text_Warning);
                            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Warning;

                            break;

                        // Reached by Error, whether it came from ParseAnalysisResult or from a
                        // failure inside the worker.
                        default:
                            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code200004 }), Appearance.Console_Text_Error);
                            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Error;
                            break;
                    }

                    // The sliders are synced only if the switch finished without throwing.
                    SolarPanelWindow.LatitudeSlider.Value = latitude;
                    SolarPanelWindow.NorthSlider.Value = norte;

                }
                catch
                {
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code200005 }), Appearance.Console_Text_Error);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Error;
                }
                finally
                {
                    // Runs whatever the outcome, so the bar always ends full once the handler
                    // finishes.
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
                }

            };

            worker.RunWorkerAsync();

            if (worker.IsBusy)
            {
                worker.CancelAsync();
            }

            // Runs right after the worker starts, so the processing line appears before any result
            // line.
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Translate(Translator.ETranslation.Processing), Appearance.Console_Text_Loading);
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Loading;
        }
        catch
        {
            // Only failures while setting up or starting the worker land here; exceptions inside
            // the handlers never reach this catch.
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code200006 }), Appearance.Console_Text_Error);
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Error;
        }
        finally
        {
            // Also sets the bar to 100 right after starting; the worker's report of 20 and the
            // completed handler can then change it.
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
        }

        return GalneRa.Constants.ECommandState.Nothing;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        // Any other parameter type leaves every field at its previous value.
        if (this.Parameters is LynxCommon.NegocioPlugin parameterToAnalysis)
        {
            this.analysisResult = ParseAnalysisResult(parameterToAnalysis.Codigo);
            this.norte = parameterToAnalysis.Norte;
            this.latitude = parameterToAnalysis.Latitud;
            this.Meshes = parameterToAnalysis.Mallas;

            List<List<double>> Puntos = parameterToAnalysis.Puntos;

            // A new list replaces the old one, so points from an earlier request are not kept.
            this.Positions = new List<Point3d>();
            foreach (List<double> Punto in Puntos)
            {
                // Each point needs at least three entries. Coordinates are rounded to three
                // decimals, so 1.23456 becomes 1.235.
                Positions.Add(new Point3d(Math.Round(Punto[0], 3), Math.Round(Punto[1], 3), Math.Round(Punto[2], 3)));
            }
        }
    }

    private EAnalysis_CSPD_Shadow_Result ParseAnalysisResult(string Codigo)
    {
        // An unrecognised or null code maps to Error, which reaches the default branch and
        // reports Code200004.
        switch (Codigo)
        {
            case "ThereIsMeshes":
                return EAnalysis_CSPD_Shadow_Result.ThereIsMeshes;
            case "ThereIsNotMeshes":
                return EAnalysis_CSPD_Shadow_Result.ThereIsNotMeshes;
            case "LimitExceeded":
                return EAnalysis_CSPD_Shadow_Result.LimitExceeded;
            case "PointInsideObject":
                return EAnalysis_CSPD_Shadow_Result.PointInsideObject;
            default:
                return EAnalysis_CSPD_Shadow_Result.Error;
        }
    }

    /// <summary>
    /// Elapsed time from GlobalState.EndDate to now, printed in TimeSpan's default format such as
    /// 00:00:02.5000000.
    /// </summary>
    static string BuildSuccessMessage() => $"Finished successfully. Time: {DateTime.Now - GlobalState.EndDate}";
}

/// <summary>
/// Command that cannot run from the console; it copies a latitude value and a north value into the
/// solar panel's sliders.
/// </summary>
class UpdateSunCommand : AlnoviaCommandWPF
{
    double Norte;
    double Latitude;

    public override string Name => "lyUpdateSun";

    public override bool CanExecuteFromConsole => false;

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        SolarPanelWindow.LatitudeSlider.Value = Latitude;
        SolarPanelWindow.NorthSlider.Value = Norte;

        return GalneRa.Constants.ECommandState.Success;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        if (Parameters is LynxCommon.NegocioPlugin parametrosValues)
        {
            Norte = parametrosValues.Norte;
            Latitude = parametrosValues.Latitud;
        }
        else
        {
            // Without a NegocioPlugin both values fall back to 0, so both sliders are set to 0.
            Norte = 0;
            Latitude = 0;
        }
    }
}

/// <summary>
/// Command that cannot run from the console; it renders SolarPanelWindow.View2d to a PNG in the
/// plugin folder, using the file name the caller supplies.
/// </summary>
class ViewCaptureLynxToRhinoCommand : AlnoviaCommandWPF
{

    string fileName;

    public override string Name => "lyViewCaptureLynxToRhino";
    public override bool CanExecuteFromConsole => false;

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        var carpetaPlugin = AppConfig.gf_CarpetaPlugin;

        // A missing folder and a failed export are both reported by throwing rather than through a
        // return state.
        if (!Directory.Exists(carpetaPlugin))
            throw new Exception();

        // With no NegocioPlugin, fileName is null, and the concatenation yields the folder path
        // followed by a backslash.
        string filename_output = carpetaPlugin + "\\" + fileName;
        var widthTextBox = SolarPanelWindow.ImageWidthTextBox;
        var heightTextBox = SolarPanelWindow.ImageHeightTextBox;
        // Non-numeric text in either box throws FormatException.
        int width = Convert.ToInt32(widthTextBox.Text);
        int height = Convert.ToInt32(heightTextBox.Text);
        // The typed height is discarded: height is always half the width, and the box is updated
        // to show it, so a width of 801 gives 400.
        height = width / 2;
        heightTextBox.Text = Convert.ToString(height);
        // Integer division happens before the conversion to double. For width 800 and height 400,
        // 76800 / 360 = 213 and 38400 / 180 = 213, so the bitmap spans 800 × 96 / 213 ≈ 360.6 by
        // 400 × 96 / 213 ≈ 180.3 layout units.
        double unitario_dpi_x = Math.Abs(width * 96 / 360);
        double unitario_dpi_y = Math.Abs(height * 96 / 180);
        ElementImageExporter viewCapture = new ElementImageExporter(width, height, unitario_dpi_x, unitario_dpi_y);

        viewCapture.Element = SolarPanelWindow.View2d;

        if (!viewCapture.ExportarPNG(filename_output))
            throw new Exception();

        return GalneRa.Constants.ECommandState.Nothing;
    }

    protected override void SetParameters()
    {
        base.SetParameters();

        if (this.Parameters is LynxCommon.NegocioPlugin image_parameters)
        {
            fileName = image_parameters.Objeto_1.ToString();
        }
        else
        {
            fileName = null;
        }
    }
}

/// <summary>
/// Command that cannot run from the console; it loads the export file from the plugin folder into
/// the panel's background rectangle and then deletes that file.
/// </summary>
class ViewCaptureRhinoToLynxCommand : AlnoviaCommandWPF
{
    public override string Name => "lyViewCaptureRhinoToLynx";

    public override bool CanExecuteFromConsole => false;

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        var carpetaPlugin = AppConfig.gf_CarpetaPlugin;
        var nombreArchivo = AppConfig.gf_ArchivoExportacion;
        var file_path = Path.Combine(carpetaPlugin, nombreArchivo);

        // A missing file throws, so the command does not report a state.
        if (!File.Exists(file_path))
            throw new Exception();

        BitmapImage src = new BitmapImage();

        using (FileStream fs = File.OpenRead(file_path))
        {
            src.BeginInit();
            // OnLoad decodes the whole image during EndInit, so the using block can close the
            // stream and the file can be deleted below without breaking the image.
            src.CacheOption = BitmapCacheOption.OnLoad;
            src.StreamSource = fs;
            src.EndInit();
        }

        ImageBrush brush = new ImageBrush(src);
        // Fill stretches the image to the rectangle's size without keeping its aspect ratio.
        brush.Stretch = Stretch.Fill;

        SolarPanelWindow.ImageBackgroundRectangle.Fill = brush;

        // Once the file is deleted, a later run throws unless a new file has been written.
        if (File.Exists(file_path)) File.Delete(file_path);

        return GalneRa.Constants.ECommandState.Success;
    }
}
