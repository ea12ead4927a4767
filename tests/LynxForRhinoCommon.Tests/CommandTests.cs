/*
 * Runs the plug-in's commands on a new Rhino document per test, feeding typed input through
 * RhinoApp.CommandLineIn and capturing what they write to Console. NewSession sets the active
 * document, clears the session registry and loads the StartupStage.Commands messages before making
 * the session, so the printed texts match and no earlier session is counted. The tests cover the
 * licence refusal, panel and compass toggles, north from an angle or two points, baking the
 * compass, and starting the desktop app. The "Rhino document" collection keeps these tests from
 * running at the same time as others that set RhinoDoc.ActiveDoc.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using GalneRa.Constants;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;

[Collection("Rhino document")]
public class CommandTests
{
    static DocumentSession NewSession()
    {
        RhinoDoc doc = new RhinoDoc();
        RhinoDoc.ActiveDoc = doc;
        // Clears sessions left by earlier tests, so checks such as
        // Assert.Empty(SessionRegistry.Sessions) depend only on this test.
        SessionRegistry.ClearSessions();
        Messages.LoadLanguage(StartupStage.Commands);
        return SessionRegistry.GetOrCreateSession(doc);
    }

    // Runs the command's body (behind the licence check) with typed lines; returns what it printed.
    static string Run(LynxCommandBase command, string typed, out ECommandState state)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        // The lines of typed are read in order as the command's input. For example,
        // "1,1,0\n1,3,0\n" gives two points, and an empty string gives none.
        RhinoApp.CommandLineIn = new StringReader(typed);
        // Console.Out is put back in finally even when Execute throws, so a failing command does
        // not leave later tests writing into this buffer.
        try { state = command.Execute(); }
        finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void Go_WithoutLicence_PrintsTheNotLicensedLineAndDropsTheCompass()
    {
        DocumentSession session = NewSession();
        session.Compass = new SunCompassConduit(session);
        session.Compass.Enable();
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        // Go, unlike Execute in Run, passes the licence check first. With no licence here it
        // prints the refusal line, clears the session's compass and leaves the registry empty.
        try { new PanelCommand(session).Go(); }
        finally { Console.SetOut(console); }
        Assert.EndsWith("Lynx4D:: Beta expired. Please download the last Beta version from shop.example", printed.ToString().Trim());
        Assert.Null(session.Compass);
        Assert.Empty(SessionRegistry.Sessions);
    }

    [Fact]
    public void LicenseAndTemplate_PrintTheSummaryAndDoNothing()
    {
        DocumentSession session = NewSession();
        // Without an activated licence the summary contains "the license is not activated".
        // TemplateCommand prints nothing, and both commands return Nothing rather than Success.
        Assert.Contains("the license is not activated", Run(new LicenseCommand(session), "", out ECommandState state));
        Assert.Equal(ECommandState.Nothing, state);
        Assert.Equal("", Run(new TemplateCommand(session), "", out state));
        Assert.Equal(ECommandState.Nothing, state);
    }

    [Fact]
    public void Panel_TogglesTheRegisteredPanel()
    {
        DocumentSession session = NewSession();
        // Two runs in a row toggle the panel: the first opens the panel with id
        // PanelManager.PanelId and the second closes it.
        Assert.Contains("opening LynxPanel", Run(new PanelCommand(session), "", out _));
        Assert.True(Rhino.UI.Panels.IsPanelVisible(PanelManager.PanelId));
        Assert.Contains("closing LynxPanel", Run(new PanelCommand(session), "", out _));
        Assert.False(Rhino.UI.Panels.IsPanelVisible(PanelManager.PanelId));
    }

    [Fact]
    public void OffAndCancel_RunByName()
    {
        NewSession();
        new LynxForRhinoCommon.lyOffRhinoCommand().Run(RhinoDoc.ActiveDoc);
        Assert.Empty(SessionRegistry.Sessions);
        // The command must be registered before RunScript can find it by name. The "!" cancels any
        // running command and the "_" asks for the English command name.
        Rhino.Commands.Command.Register(new LynxForRhinoCommon.lyCancelRhinoCommand());
        Assert.True(RhinoApp.RunScript("!_lyCancel", false));
    }

    [Fact]
    public void SetNorth_TakesATypedAngleOrASecondPoint()
    {
        DocumentSession session = NewSession();
        Assert.Contains("Lynx4D:: North: 30", Run(new SetNorthCommand(session), "Angle=30\n", out _));
        Assert.Equal(30, session.Document.Lights.Sun.North);
        // The points 1,1,0 then 1,3,0 give a direction along world +Y, which is 90 degrees from
        // world X, so North becomes 90.
        Run(new SetNorthCommand(session), "1,1,0\n1,3,0\n", out ECommandState state);
        Assert.Equal(ECommandState.Success, state);
        Assert.Equal(90, session.Document.Lights.Sun.North, 6);
        // A second point at another height is taken in plan, as the preview shows it.
        Run(new SetNorthCommand(session), "0,0,0\n1,1,5\n", out state);
        // In plan, 0,0,0 to 1,1,5 is (1,1), and atan2(1, 1) = 45 degrees. The height of 5 plays no
        // part.
        Assert.Equal(45, session.Document.Lights.Sun.North, 6);
    }

    [Fact]
    public void ShowCompass_TogglesTheConduitDrawnFromTheSunsNorth()
    {
        DocumentSession session = NewSession();
        Run(new ShowCompassCommand(session), "", out _);
        Assert.True(session.Compass.Enabled);
        SunCompassConduit shown = session.Compass;
        // North is world Y (90): east lies clockwise from it, on +X, like the 90 degree label.
        var texts = (List<TextEntity>)typeof(SunCompassConduit).GetField("mTexts", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(shown);
        // With North at 90 the E label sits on +X, further out than the "90" label (X 113 against
        // 103).
        Assert.Equal(113, texts.Single(t => t.PlainText == "E").Plane.Origin.X, 9);
        Assert.Equal(103, texts.Single(t => t.PlainText == "90").Plane.Origin.X, 9);
        // A second run turns the compass off: the session drops it and the old conduit is no
        // longer enabled.
        Run(new ShowCompassCommand(session), "", out _);
        Assert.Null(session.Compass);
        Assert.False(shown.Enabled);
    }

    [Fact]
    public void BakeCompass_AddsCircleAndNorthLineGrouped()
    {
        DocumentSession session = NewSession();
        session.Document.Lights.Sun.North = 90;
        // Centre 1,1,0 with radius 5 and North 90 puts the north line's end five units along +Y,
        // at 1,6,0. Group 0 holds the circle first and then the line.
        Run(new BakeCompassCommand(session), "1,1,0\nRadius=5\n", out _);
        RhinoObject[] grouped = session.Document.Groups.GroupMembers(0);
        Assert.Equal(2, grouped.Length);
        Circle circle = ((ArcCurve)grouped[0].Geometry).Circle;
        Assert.Equal(5, circle.Radius);
        Line line = ((LineCurve)grouped[1].Geometry).Line;
        Assert.Equal(0, new Point3d(1, 6, 0).DistanceTo(line.To), 9);

        // A second point sets the radius from its planar distance.
        Run(new BakeCompassCommand(session), "0,0,0\n3,4,9\n", out _);
        Assert.Equal(5, session.Document.Objects.Select(o => o.Geometry).OfType<ArcCurve>().Last().Circle.Radius, 9);
    }

    [Fact]
    public void Lynx_StartsTheDesktopAppBesideThePlugIn()
    {
        string folder = Path.GetDirectoryName(typeof(LynxCommand).Assembly.Location);
        string app = Path.Combine(folder, "DalnoRel.exe"), started = Path.Combine(folder, "started");
        // Writes a shell script under the app's file name beside the plug-in assembly. The script
        // touches the "started" file, which shows that the command launched it.
        File.WriteAllText(app, "#!/bin/sh\ntouch \"" + started + "\"\n");
        File.SetUnixFileMode(app, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
        try
        {
            Run(new LynxCommand(NewSession()), "", out ECommandState state);
            Assert.Equal(ECommandState.Success, state);
            // Polls up to 50 times at 100 ms (about 5 s), since the process starts without the
            // command waiting for it.
            for (int i = 0; i < 50 && !File.Exists(started); i++) System.Threading.Thread.Sleep(100);
            Assert.True(File.Exists(started));
        }
        finally { File.Delete(app); File.Delete(started); }
    }
}
