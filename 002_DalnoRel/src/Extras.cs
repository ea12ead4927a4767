/*
 * Gathers helpers used around an external host application: bringing a named process's window to
 * the front, saving and loading any class as XML, static values shared across the program, and
 * routing request files. A request travels from a file, which PluginRequestHandler reads and
 * deletes, through JSON deserialization, to a router chosen by its product string. RhinoRouter
 * then checks the version and runs a console command by name. Routing outcomes are reported
 * through the active console's output and progress bar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Xml.Serialization;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;

//Clase para traer el Rhino al frente
internal class RhinoWindowFocuser
{
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    private static extern bool ShowWindow(IntPtr hWnd, uint nCmdShow);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    public RhinoWindowFocuser()
    {
        // The search runs as soon as the object is constructed, so creating an instance is the
        // whole action.
        Find("Rhino");
    }
    void Find(string processName)
    {
        Process[] processes = Process.GetProcesses();
        Process target = null;
        foreach (Process pr in processes)
        {
            // Exact, case-sensitive comparison against the process name, which has no extension.
            // Only the first match is used, and nothing happens when none is found.
            if (pr.ProcessName == processName)
            {
                target = pr;
                break;
            }
        }
        if (target != null)
        {
            // 1 is SW_SHOWNORMAL. -1 is HWND_TOPMOST, and flags 0x0001|0x0002 are SWP_NOSIZE and
            // SWP_NOMOVE, so the zero coordinates and size are ignored and only the z-order
            // changes.
            ShowWindow(target.MainWindowHandle, 0x1);
            SetWindowPos(target.MainWindowHandle, new IntPtr(-1), 0, 0, 0, 0, 0x0001 | 0x0002);
        }
    }
}

/// <summary>
/// Serializa y Deserializa
/// </summary>
internal class XmlFileStore<T> where T : class
{
    /// <summary>
    /// Guerda y Serializa los datos
    /// </summary>
    public static void SaveXml(T e, string nombreArchivo)
    {
        // Write the object to the XML file
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using Stream flujo = new FileStream(nombreArchivo, FileMode.Create);
        // XmlSerializer writes T's public fields and properties and needs a public parameterless
        // constructor on T. The stream was opened with FileMode.Create, so an existing file is
        // overwritten.
        serializer.Serialize(flujo, e);
        flujo.Close();
        flujo.Dispose();
    }
    /// <summary>
    /// Carg y Deserializa los datos
    /// </summary>
    public static T LoadXml(string file)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        using Stream flujo = new FileStream(file, FileMode.Open);
        // as returns null rather than throwing when the stored object is not a T. FileMode.Open
        // throws if the file is missing.
        T salida = serializer.Deserialize(flujo) as T;
        flujo.Close();
        flujo.Dispose();
        return salida;
    }
}

/// <summary>
/// Static, so every part of the program reads and writes the same values without locking. StartDate
/// and EndDate hold DateTime.MinValue until assigned, and Samples starts empty rather than null.
/// </summary>
internal static class GlobalState
{
    public static DateTime StartDate;
    public static DateTime EndDate;
    public static string ThemeName = "Verde";
    public static List<List<List<double>>> Samples = new List<List<List<double>>>();
}


/// <summary>
/// Carga de base de datos acs
/// </summary>
internal class PluginRequestHandler
{
    //Carga el archivo el _cvs
    public static void ProcessPluginRequest()
    {
        try
        {
            // The file is deleted right after reading and before parsing, so a request that fails
            // to parse is removed as well.
            string requestJson = File.ReadAllText(AppConfig.RutaPluginCommand);
            File.Delete(AppConfig.RutaPluginCommand);
            LynxCommon.NegocioPlugin request = System.Text.Json.JsonSerializer.Deserialize<LynxCommon.NegocioPlugin>(requestJson);
            // Product names match exactly and in lower case. A missing file, invalid JSON, or the
            // text null (which deserializes to a null request) all throw into the catch below.
            switch (request.Producto)
            {
                case "rhino":
                    RhinoRouter.RouteRhinoCommand(request);
                    break;
                case "blender":
                    BlenderRouter.RouteBlenderCommand(request);
                    break;
                default:
                    AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code100002 }), Appearance.Console_Text_Error);
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
                    AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.Console_Text_Error;
                    break;
            }

        }
        catch (Exception err)
        {
            // Failures in reading, parsing or dispatch go only to this call and print no console
            // message.
            NullLogger.Discard(err.ToString());
        }
    }
}
internal class RhinoRouter
{
    /// <summary>
    /// Runs a command only when the request's version string equals the required one exactly;
    /// otherwise the mismatch is printed as a warning. The finally block sets the progress bar to
    /// 100 on each path, including both returns.
    /// </summary>
    public static void RouteRhinoCommand(LynxCommon.NegocioPlugin request)
    {
        try
        {
            string VersionRhino = request.Version;
            string Comando = request.Comando;

            NameHelper.QualifyName("lynx", "screencapture");

            if (VersionRhino == AppInfo.VersionPluginRequired().Version)
            {
                // Each case fetches the console command of the same name. Two cases run it without
                // setting Parameters, while the others pass the request first.
                switch (Comando)
                {
                    case "lyShadowAnalysisLD":
                        AlnoviaCommandWPF cmd = AlnoviaConsoleCommandWPF.GetCommand("lyShadowAnalysisLD");
                        cmd.Parameters = request;
                        cmd.Go();
                        break;
                    case "lyUpdateSun":
                        AlnoviaCommandWPF cmd2 = AlnoviaConsoleCommandWPF.GetCommand("lyUpdateSun");
                        cmd2.Parameters = request;
                        cmd2.Go();
                        break;
                    case "lyViewCaptureRhinoToLynx":
                        AlnoviaCommandWPF cmd3 = AlnoviaConsoleCommandWPF.GetCommand("lyViewCaptureRhinoToLynx");
                        cmd3.Go();
                        break;
                    case "lyViewCaptureLynxToRhino":
                        AlnoviaCommandWPF cmd4 = AlnoviaConsoleCommandWPF.GetCommand("lyViewCaptureLynxToRhino");
                        cmd4.Parameters = request;
                        cmd4.Go();
                        break;
                    case "screencapture":
                        AlnoviaCommandWPF cmd5 = AlnoviaConsoleCommandWPF.GetCommand("screencapture");
                        cmd5.Go();
                        break;
                    default:
                        AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code200001 }), Appearance.Console_Text_Error);
                        AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Error;
                        break;
                }
            }
            else
            {
                string msg = $"Incompatible version. Your version Lynx4D for Rhino is v.{VersionRhino}. This version requires v.{AppInfo.VersionPluginRequired().Version}. ";
                AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(msg, Appearance.Console_Text_Warning);
                AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Warning;
            }
            return;
        }
        catch 
        {
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(CommandMessages.Join(" ", new string[] { CommandMessages.Translate(Translator.ETranslation.error), ErrorCodes.Code200003 }), Appearance.Console_Text_Error);
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Error;
            return;
        }
        finally {  AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100; }
    }
}
internal class BlenderRouter
{
    public static void RouteBlenderCommand(LynxCommon.NegocioPlugin request)
    {

    }
}
