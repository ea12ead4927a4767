/*
 * Runs the shadow-analysis commands against a document saved in an exchange folder and reads the
 * request file they write. The tests check what that request contains, that the overlays prompt on
 * the command line, and that real-time mode reruns and then stops. The last test deserialises the
 * same file with the app's own types, reached through the extern alias, and runs the app's shadow
 * calculator on it. Each test gets a fresh folder, document and session from the constructor, and
 * Dispose removes the folder afterwards.
 */
extern alias DalnoRelApp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using LynxCommon;
using LynxForRhinoCommon.Commands;
using Rhino;
using Rhino.Geometry;
using Xunit;
using AppRequest = DalnoRelApp::LynxCommon.NegocioPlugin;

[Collection("Rhino document")]
public class ShadowAnalysisTests : IDisposable
{
    readonly ExchangeFolder folder = new ExchangeFolder();
    readonly RhinoDoc doc;
    readonly DocumentSession s;

    // The request file is written only while a process named DalnoRel runs.
    public ShadowAnalysisTests()
    {
        // The app is started before the document exists, because the request file is only written
        // while it runs.
        folder.StartApp(60);
        // Saving the document inside the exchange folder ties its session key to this folder.
        doc = new RhinoDoc(Path.Combine(folder.Path, "scene.3dm"));
        RhinoDoc.ActiveDoc = doc;
        s = SessionRegistry.GetOrCreateSession(doc);
        doc.Lights.Sun.North = 30;
        doc.Lights.Sun.Latitude = 40;
    }

    public void Dispose() => folder.Dispose();

    static List<TrackedObject> Track(params Guid[] ids) => ids.Select(id => new TrackedObject { ObjectId = id }).ToList();

    // Station at the origin; a 10 x 10 x 10 box south of it, x -5..5, y -20..-10.
    void Scene()
    {
        s.ShadowAnalysis.SelectedPoints = Track(doc.Objects.AddPoint(new Point3d(0, 0, 0)));
        s.ShadowAnalysis.SelectedObjects = Track(doc.Objects.AddBrep(Brep.CreateFromBox(new BoundingBox(-5, -20, 0, 5, -10, 10))));
    }

    /// <summary>
    /// The file is read again on every call, so each call sees the most recent request.
    /// </summary>
    static NegocioPlugin Request() => JsonSerializer.Deserialize<NegocioPlugin>(File.ReadAllText(Storage.PluginFile));

    [Fact]
    public void ShadowAnalysis_SendsPointsObstacleFacesAndNorth()
    {
        Scene();
        new ShadowAnalysisLDCommand(s).Execute();
        NegocioPlugin low = Request();

        // Norte is expected to be 60 although the sun's North was set to 30, so the command does
        // not copy the value unchanged.
        Assert.Equal(("lyShadowAnalysisLD", "ThereIsMeshes", 60.0, 40.0), (low.Comando, low.Codigo, low.Norte, low.Latitud));
        Assert.Equal(new[] { new List<double> { 0, 0, 0 } }, low.Puntos);
        // The box gives six meshes, one per face, and each face in the LD request is a quad of
        // four corners.
        Assert.Equal(6, low.Mallas.Count);
        IEnumerable<List<double>> corners = low.Mallas.SelectMany(m => m).SelectMany(f => f);
        Assert.All(low.Mallas.SelectMany(m => m), f => Assert.Equal(4, f.Count));
        Assert.All(corners, c => Assert.True(c[0] >= -5 && c[0] <= 5 && c[1] >= -20 && c[1] <= -10 && c[2] >= 0 && c[2] <= 10));

        new ShadowAnalysisHDCommand(s).Execute();
        // The HD command writes more faces for the same obstacle, so its first mesh is compared
        // against the LD one.
        Assert.True(Request().Mallas[0].Count > low.Mallas[0].Count);
    }

    [Fact]
    public void ShadowAnalysis_WithoutPointsOrObstacles_SendsThereIsNotMeshes()
    {
        s.ShadowAnalysis.SelectedObjects = Track(doc.Objects.AddBrep(Brep.CreateFromBox(new BoundingBox(0, 0, 0, 1, 1, 1))));
        AnalysisController.RunShadowAnalysis(s);
        // With no stations the code is ThereIsNotMeshes, and no meshes are sent even though an
        // obstacle is selected.
        Assert.Equal(("ThereIsNotMeshes", 0, 0), (Request().Codigo, Request().Puntos.Count, Request().Mallas.Count));

        s.ShadowAnalysis.SelectedPoints = Track(doc.Objects.AddPoint(new Point3d(5, 5, 0)));
        s.ShadowAnalysis.SelectedObjects = new List<TrackedObject>();
        AnalysisController.RunShadowAnalysis(s);
        // With a station but no obstacles the code is still ThereIsNotMeshes, and the one point is
        // still sent.
        Assert.Equal(("ThereIsNotMeshes", 1, 0), (Request().Codigo, Request().Puntos.Count, Request().Mallas.Count));
    }

    // Each overlay is drawn and kept until Enter; with nothing to draw the line says so.
    [Fact]
    public void Overlays_ShowPointsAndObstaclesUntilEnter()
    {
        Scene();
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            // The two newlines answer the two Enter prompts. The third overlay has nothing to
            // draw, so it prints its message without waiting.
            RhinoApp.CommandLineIn = new StringReader("\n\n");
            s.ShadowAnalysis.ShowPointOverlay();
            s.ShadowAnalysis.ShowGeometryOverlay();
            s.ShadowAnalysis.SelectedPoints = new List<TrackedObject>();
            s.ShadowAnalysis.ShowPointOverlay();
        }
        finally
        {
            Console.SetOut(console);
        }
        // TrimEntries strips the carriage returns and RemoveEmptyEntries drops the blank lines,
        // leaving only the three messages.
        string[] lines = output.ToString().Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(new[] { "Lynx4D:: Press <Enter> to continue", "Lynx4D:: Press <Enter> to continue", "Lynx4D:: " + CommandLineMessages.NothingSelected }, lines);
    }

    [Fact]
    public void RealTime_RerunsOnSelectionChange_AndStopsWhenSwitchedOff()
    {
        Scene();
        // Switching real-time mode on runs the analysis at once, so a request with the single
        // station already exists.
        lyShadowAnalysisRT.Checked(doc);
        try
        {
            Assert.Single(Request().Puntos);
            s.ShadowAnalysis.SelectedPoints = Track(s.ShadowAnalysis.SelectedPoints[0].ObjectId, doc.Objects.AddPoint(new Point3d(1, 0, 0)));
            doc.Objects.UnselectAll(true);
            // Changing the selection and then raising idle triggers the rerun, which now sends
            // both stations.
            RhinoApp.RaiseIdle();
            Assert.Equal(2, Request().Puntos.Count);
        }
        finally
        {
            lyShadowAnalysisRT.Unchecked(doc);
        }
        // The file is deleted after switching off, so any later rerun would show up as a new file.
        File.Delete(Storage.PluginFile);
        doc.Objects.Delete(s.ShadowAnalysis.SelectedPoints[1].ObjectId, true);
        RhinoApp.RaiseIdle();
        Assert.False(File.Exists(Storage.PluginFile));
    }

    // The app takes the request (its version, ThereIsMeshes) and computes. The box seen from the origin: azimuths within atan(5 / 10) = 26.57 of south, altitudes up to
    // the near top edge's middle, atan(10 / 10) = 45.
    [Fact]
    public void RequestFromPlugin_YieldsShadowSamplesInTheApp()
    {
        Scene();
        AnalysisController.RunShadowAnalysis(s);

        // The plugin's JSON is read with the app's request type to check that the app accepts what
        // the plugin writes.
        AppRequest request = JsonSerializer.Deserialize<AppRequest>(File.ReadAllText(Storage.PluginFile));
        Assert.Equal((DalnoRelApp::AppInfo.VersionPluginRequired().Version, "ThereIsMeshes"), (request.Version, request.Codigo));
        var stations = request.Puntos.Select(p => new DalnoRelApp::Point3d(p[0], p[1], p[2])).ToList();
        List<List<List<double>>> samples = new DalnoRelApp::SolarShadowCalculator(stations, request.Mallas).CalculateShadows();

        List<double> values = samples.SelectMany(section => section).SelectMany(row => row).ToList();
        // The flattened samples alternate azimuth and altitude, so even indices hold azimuths and
        // odd indices hold altitudes.
        List<double> azimuths = values.Where((v, i) => i % 2 == 0).ToList(), altitudes = values.Where((v, i) => i % 2 == 1).ToList();
        Assert.Equal(26.57, azimuths.Max(), 2);
        Assert.Equal(-26.57, azimuths.Min(), 2);
        Assert.Equal(45, altitudes.Max(), 4);
        // The box's base lies at the station's height, z = 0, so the lowest altitude is atan(0 /
        // 10) = 0.
        Assert.Equal(0, altitudes.Min(), 4);
    }
}
