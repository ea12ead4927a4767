/*
 * Runs the main window of a WPF app. On load it closes unless it is the only running instance and
 * the license is valid. It then watches the user directory, connects the paint slider and colour
 * list to the ink canvas, shows version and license details, and applies the saved appearance
 * through the SolarViewModel data context. Changes to the watched file are passed to the UI
 * thread, where the GlobalState theme name gates a plugin request. Mouse moves are turned into
 * azimuth and elevation, and closing saves AppConfig before shutdown.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer;
using DalnoRel.ViewModel.SolarViewModel;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media.Media3D;
using System.Drawing;
using System.Windows.Media.Effects;

using System.Windows.Media.Animation;
using DalnoRel.ViewModel;
namespace DalnoRel;

/// <summary>
/// MainWindow
/// </summary>
public partial class MainWindow : Window

{
    public MainWindow()
    {
        // Command messages are initialized before the XAML is built, and the console commands are
        // added only after InitializeComponent has created the elements.
        CommandMessages.Initialize(global::Language.English);
        InitializeComponent();
        ControlDeUsuario_DSPC_Sombra_ConsolaComando_1_AgregarComandos();
        Loaded += MainWindow_Loaded;
    }

    private void MainWindow_Loaded(object sender, RoutedEventArgs e)
    {
        try
        {
            //Una sola instancia
            if (InstanceGuard.GetRunningInstances() > 1)
            {
                // Closing here still runs OnClosed, so AppConfig is saved and the application
                // shuts down.
                Close();
                return;
            }

            //Licencia
            if (!LicenseChecker.Validate())
            {
                Close();
                return;
            }

            // These handlers are attached only after both checks pass, so a rejected start never
            // watches files or reacts to state changes.
            StateChanged += MainWindow_StateChanged;
            FileSystemWatcher_StartWatcher();

            SolarPanelWindow.PaintThicknessSlider.ValueChanged += Slider_InkCanvasColorSize_ValueChanged;
            SolarPanelWindow.PaintColorsListBox.SelectionChanged += ComboBox_InkCanvasColor_SelectionChanged;

            //Versión
            HeaderResources.HeaderTextBlock.Text = "Version " + AppInfo.GetInfo().Version + ". Build " + AppInfo.GetInfo().Date.ToString();

            SolarPanelWindow.WatermarkTextBlock.Visibility = Visibility.Collapsed;
            LicenseWindow.LicenseUserTextBlock.Text = LicenseChecker.GetLicenseUser();

            //Apariencia guardada
            ((SolarViewModel)DataContext).LoadSavedAppearance();

            if (DataContext is SolarViewModel viewModel)
            {
                // The latitude and sun path layers are refreshed after the saved appearance is
                // loaded.
                viewModel.RefreshLatitudeLayerCommand.Execute(null);
                viewModel.RefreshSunPathLayerCommand.Execute(null);
            }
        }

        catch
        {
            // Any failure during startup ends the process with exit code 0, not just the window.
            Close();
            Application.Current.Shutdown();
            Environment.Exit(0);
        }
    }

    protected override void OnClosed(EventArgs e)
    {
        base.OnClosed(e);
        AppConfig.Save();
        Application.Current.Shutdown();
    }

    private void MainWindow_StateChanged(object? sender, EventArgs e)
    {
        switch (WindowState)
        {
            case WindowState.Maximized:
                // The window stays above other windows except when maximized.
                Topmost = false;
                break;

            case WindowState.Normal:
                Topmost = true;
                break;

            case WindowState.Minimized:
                Topmost = true;
                break;
        }
    }

    #region Listen Directorio

    /// <summary>
    /// This field is set only once the watcher starts; it stays null if the directory could not be
    /// prepared.
    /// </summary>
    private FileSystemWatcher? _watcher;

    private delegate void PollCallback();

    // Directorio y archivo a observar

    private void Remote_Actualizar()
    {
        try
        {
            // Setting EndDate to a time read after StartDate normally ends the loop after one
            // pass, so each change usually triggers one plugin request.
            GlobalState.StartDate = DateTime.Now;

            if (GlobalState.ThemeName == "Verde")
            {
                while (GlobalState.StartDate > GlobalState.EndDate)
                {
                    // While the request is processed ThemeName is "Rojo", so a nested call during
                    // that time finds it is not "Verde" and does nothing.
                    GlobalState.ThemeName = "Rojo";
                    GlobalState.EndDate = DateTime.Now;
                    PluginRequestHandler.ProcessPluginRequest();
                    GlobalState.ThemeName = "Verde";
                }
            }
        }

        catch
        {
            //Nada
        }
    }

    private PollCallback remoteActualizar
    {
        get
        {
            // Each read builds a new delegate around Remote_Actualizar.
            return new PollCallback(Remote_Actualizar);
        }
    }

    private void Directorio_FileSystemWatcher(object source, FileSystemEventArgs e)
    {
        try
        {
            // FileSystemWatcher raises Changed on a worker thread, so the work is queued on the
            // window's dispatcher; BeginInvoke returns without waiting.
            Dispatcher.BeginInvoke(remoteActualizar, Array.Empty<object>());
        }

        catch
        {
            //Nada
        }


    }

    private void Directorio_StartFileSystemWatcher(string path)
    {
        try
        {
            // Filter limits events to the file named by AppConfig.RemoteFile inside the given
            // directory.
            _watcher = new FileSystemWatcher
            {
                Path = path,
                Filter = AppConfig.RemoteFile
            };

            // Enganchar eventos antes de habilitar las ísnotificaciones
            _watcher.Changed += Directorio_FileSystemWatcher;
            _watcher.EnableRaisingEvents = true;
        }

        catch
        {
            //error
        }


    }

    private void FileSystemWatcher_StartWatcher()
    {
        try
        {
            //Crear el directorio si no existe
            var path = AppConfig.UserDirectory;

            // The watcher starts whether the directory already existed or was just created; any
            // failure is swallowed and the app runs without it.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path!);
                Directorio_StartFileSystemWatcher(path!);
            }
            else
            {
                Directorio_StartFileSystemWatcher(path!);
            }
           
        }

        catch
        {
            //error
        }
    }

    #endregion



    #region Canvas

    private void Canvas_ControlDeUsuario_MouseMove(object sender, MouseEventArgs e)
    {
        try
        {
            var canvasPrincipal = SolarPanelWindow.CoordinatesMainCanvas;
            var canvasPuntero = SolarPanelWindow.CoordinatesPointerCanvas;
            var coordenada = SolarPanelWindow.CoordinatesTextBlock;

            //Ubicar el objeto sobre el mouse
            var point = e.GetPosition(canvasPrincipal);

            //Calcular azimuth y elevacion
            var azimuth = Math.Round((point.X - 180), 3);
            // Each canvas unit across is one degree of azimuth, and two units down are one degree
            // of elevation. For example, point (270, 60) gives azimuth 90 and elevation 60.
            var elevacion = Math.Round(90 - (point.Y / 2), 3);

            //Cambiar la posición del objeto sobre el mouse
            var translateTransform = new TranslateTransform()
            {
                X = point.X - 5,
                Y = point.Y - 5
            };

            //Asignar la posición
            canvasPuntero.RenderTransform = translateTransform;

            //Cambiar la posición del texto
            var translateTransformTexto = new TranslateTransform();
          

            // The label goes right of the pointer at azimuth 0 or less, and left of it otherwise.
            // It goes lower at elevation 45 or more and higher below that, which keeps the text
            // near the pointer.
            if (azimuth <= 0)
            {
                translateTransformTexto.X = 5;
            }

            else
            {
                translateTransformTexto.X = -28;
            }

            if (elevacion >= 45)
            {
                translateTransformTexto.Y = 6;
            }

            else
            {
                translateTransformTexto.Y = -2;
            }

            //Asignar la posición
            coordenada.RenderTransform = translateTransformTexto;

            //Mostrar las coordenadas
            coordenada.Text = "  " + azimuth + ",  " + elevacion;
        }

        catch
        {
            //error
        }
    }

    #endregion


    #region

    private void ComboBox_InkCanvasColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection (Ctrl+click on the selected colour) keeps the current pen colour.
        if (SolarPanelWindow.PaintColorsListBox.SelectedItem is not DrawingAttributes Atributos) return;

        // Only the colour comes from the selected DrawingAttributes, so the current pen width and
        // height are kept.
        var Atributo_DrawingAttribute_InkCanvas = SolarPanelWindow.PaintInkCanvas.DefaultDrawingAttributes;

        //Por defecto
        Atributo_DrawingAttribute_InkCanvas.Color = Atributos.Color;
        Atributo_DrawingAttribute_InkCanvas.FitToCurve = true;
    }

    private void Slider_InkCanvasColorSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        //Por defecto, otro en la página. De dibujo
        var Atributo_DrawingAttribute_InkCanvas = SolarPanelWindow.PaintInkCanvas.DefaultDrawingAttributes;
        // Width and height always take the same slider value, so the pen tip stays as wide as it
        // is tall.
        Atributo_DrawingAttribute_InkCanvas.Width = e.NewValue;
        Atributo_DrawingAttribute_InkCanvas.Height = e.NewValue;
        Atributo_DrawingAttribute_InkCanvas.FitToCurve = true;
    }
    #endregion
}
