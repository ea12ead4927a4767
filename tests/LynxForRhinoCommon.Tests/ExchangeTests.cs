/*
 * Checks the request file that plug-in commands write for the desktop app. The file is read back
 * with the app's own AppConfig path and request type through the DalnoRelApp alias, so both sides
 * are held to one format. Each test gets its own ExchangeFolder. Commands write a request only
 * while a process named like the app is running there, and lyOff removes a pending request.
 */
extern alias DalnoRelApp;
using System;
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using GalneRa.Constants;
using Rhino;
using Xunit;
using AppConfig = DalnoRelApp::AppConfig;
using AppRequest = DalnoRelApp::LynxCommon.NegocioPlugin;

[Collection("Rhino document")]
public class ExchangeTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance per test, so each test gets a new folder. Dispose kills the
    /// process and deletes the folder.
    /// </summary>
    readonly ExchangeFolder folder = new ExchangeFolder();
    readonly DocumentSession session;

    public ExchangeTests()
    {
        RhinoDoc doc = new RhinoDoc();
        RhinoDoc.ActiveDoc = doc;
        session = new DocumentSession(doc);
    }

    public void Dispose() => folder.Dispose();

    static AppRequest Read() => JsonSerializer.Deserialize<AppRequest>(File.ReadAllText(AppConfig.RutaPluginCommand));

    [Fact]
    public void UpdateSun_WritesTheRequestThatTheAppReads()
    {
        folder.StartApp(30);
        session.Document.Lights.Sun.North = 30;
        session.Document.Lights.Sun.Latitude = 40;
        Assert.Equal(ECommandState.Success, new UpdateSunCommand(session).Execute());

        AppRequest request = Read();
        // The request carries 60 in Norte for a document North of 30, while latitude passes
        // through unchanged.
        Assert.Equal(("rhino", "lyUpdateSun", 60.0, 40.0), (request.Producto, request.Comando, request.Norte, request.Latitud));
        Assert.Equal(DalnoRelApp::AppInfo.VersionPluginRequired().Version, request.Version);
    }

    [Fact]
    public void PluginSaver_RefusesWhileTheAppIsClosed()
    {
        // With no app process running, the command fails and no request file is written.
        Assert.Equal(ECommandState.Failure, new ScreenCaptureToLynxCommand(session).Execute());
        Assert.False(File.Exists(AppConfig.RutaPluginCommand));
    }

    [Fact]
    public void ScreenCapture_RequestsTheAppsCapture_AndOffDropsIt()
    {
        folder.StartApp(30);
        Assert.Equal(ECommandState.Success, new ScreenCaptureToLynxCommand(session).Execute());
        Assert.Equal("screencapture", Read().Comando);
        // lyOff deletes the pending request file.
        LynxForRhinoCommon.Commands.lyOff.Go();
        Assert.False(File.Exists(AppConfig.RutaPluginCommand));
    }

    [Fact]
    public void ViewCaptureLynxToRhino_NamesTheImageAndWaitsWhileTheAppRuns()
    {
        // The process lives 2 s. Execute waits while it runs, so at least about 1.5 s passes and
        // the result is Nothing.
        folder.StartApp(2);
        Stopwatch waited = Stopwatch.StartNew();
        Assert.Equal(ECommandState.Nothing, new ViewCaptureLynxToRhinoCommand(session).Execute());
        Assert.True(waited.Elapsed.TotalSeconds >= 1.5);
        AppRequest request = Read();
        Assert.Equal("lyViewCaptureLynxToRhino", request.Comando);
        // Objeto_1 names the image relative to Storage.ScreenshotDirectory, and the combined path
        // must lie in the app's plug-in folder.
        Assert.StartsWith(AppConfig.gf_CarpetaPlugin, Path.Combine(Storage.ScreenshotDirectory, request.Objeto_1));
    }
}
