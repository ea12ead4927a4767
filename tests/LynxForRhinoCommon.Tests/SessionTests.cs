/*
 * Checks three helper areas: how the session registry keys and reuses document sessions, the
 * command-result text for each command state, and how tracked-object lists are partitioned, merged
 * and subtracted. The registry and the active document are shared static state, which is why the
 * class runs in the "Rhino document" collection and the registry test clears the sessions at both
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalneRa.Constants;
using Rhino;
using Rhino.Geometry;
using Xunit;

[Collection("Rhino document")]
public class SessionTests
{
    [Fact]
    public void SessionRegistry_KeysOneSessionPerDocument()
    {
        SessionRegistry.ClearSessions();
        // Setting the counter to 4 fixes the suffix of the unsaved document's temporary key, so
        // the first assertion can name it exactly.
        SessionRegistry.TemporaryCounter = 4;
        RhinoDoc unsaved = new RhinoDoc(), saved = new RhinoDoc("/models/house.3dm"), closed = new RhinoDoc("/models/old.3dm");
        closed.Dispose();

        Assert.Equal("_temporaryRuntimeSerialString_4", SessionRegistry.GetSessionKey(unsaved));
        // A saved document's key is its path combined with its file name, so the expected value is
        // built the same way rather than written out.
        Assert.Equal(System.IO.Path.Combine("/models/house.3dm", "house.3dm"), SessionRegistry.GetSessionKey(saved));
        DocumentSession session = SessionRegistry.GetOrCreateSession(saved);
        Assert.Same(session, SessionRegistry.GetOrCreateSession(saved));
        // A new document object opened at the same path gets the same session, so sessions are
        // keyed by path, not by document instance.
        Assert.Same(session, SessionRegistry.GetOrCreateSession(new RhinoDoc("/models/house.3dm")));
        Assert.NotSame(session, SessionRegistry.GetOrCreateSession(unsaved));
        // An unavailable document gets a session that is not registered.
        Assert.False(SessionRegistry.GetOrCreateSession(closed).IsRegistered());
        // Only the saved and the unsaved document count here, because the closed document's
        // session is never added to the registry.
        Assert.Equal(2, SessionRegistry.Sessions.Count);

        SessionRegistry.ClearSessions();
        Assert.Empty(SessionRegistry.Sessions);
    }

    [Fact]
    public void FormatCommandResult_GivesTheLineOfEachState()
    {
        // The language is loaded for the Commands stage before any formatting so that the state
        // lines exist.
        Messages.LoadLanguage(StartupStage.Commands);
        Assert.Equal("lyPanel command finished successfully", Messages.FormatCommandResult("lyPanel", ECommandState.Success));
        Assert.Equal("processing...", Messages.FormatCommandResult("lyPanel", ECommandState.Processing));
        Assert.Equal("lyPanel command cancelled by user", Messages.FormatCommandResult("lyPanel", ECommandState.Cancel));
        Assert.Equal("lyPanel: incorrect parameters", Messages.FormatCommandResult("lyPanel", ECommandState.IncorrectParameter));
        Assert.Equal("error in lyPanel command", Messages.FormatCommandResult("lyPanel", ECommandState.Failure));
        Assert.StartsWith("Beta expired", Messages.FormatCommandResult("lyPanel", ECommandState.NotLicense));
        // The Nothing state produces no line at all, so callers get null rather than an empty
        // string.
        Assert.Null(Messages.FormatCommandResult("lyPanel", ECommandState.Nothing));
    }

    [Fact]
    public void TrackedObject_PartitionUnionDifference()
    {
        RhinoDoc doc = new RhinoDoc();
        RhinoDoc.ActiveDoc = doc;
        TrackedObject Track(Guid id) => new TrackedObject { ObjectId = id };
        TrackedObject a = Track(doc.Objects.AddPoint(new Point3d(0, 0, 0))), hidden = Track(doc.Objects.AddPoint(new Point3d(1, 0, 0))), gone = Track(Guid.NewGuid());
        doc.Objects.Hide(hidden.ObjectId, true);

        // Partition drops the repeated id of a and the id that is not in the document. It keeps
        // first-seen order in all and puts the hidden point among the non-selectable objects.
        var (all, selectable, nonSelectable) = TrackedObject.Partition(new List<TrackedObject> { a, hidden, Track(a.ObjectId), gone });
        Assert.Equal(new[] { a, hidden }, all);
        Assert.Equal(new[] { a }, selectable);
        Assert.Equal(new[] { hidden }, nonSelectable);

        // Identity is the object id alone, whatever the serial number.
        List<TrackedObject> union = TrackedObject.Union(new List<TrackedObject> { a }, new List<TrackedObject> { new TrackedObject { ObjectId = a.ObjectId, SerialNumber = 9 }, hidden });
        // The union keeps the entry from the first list for a shared id, so a wins over the copy
        // with serial number 9.
        Assert.Equal(new[] { a, hidden }, union);
        // The difference matches by id, and an id in the second list that is missing from the
        // first is simply ignored.
        Assert.Equal(new[] { hidden }, TrackedObject.Difference(union, new List<TrackedObject> { Track(a.ObjectId), gone }));
    }
}
