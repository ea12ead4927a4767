/*
 * Adds user-picked points, curves, breps, meshes and hatches to the session's object analysis. It
 * reports Cancel when nothing is picked and Failure when the session has no object analysis. Point
 * analysis data is rebuilt when its display is on. lyAddObjects is the entry point that binds the
 * command to the document's session.
 */
using System.Collections.Generic;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;

internal class AddObjectsCommand : LynxCommandBase
{
    /// <summary>
    /// Public constructor
    /// </summary>
    public AddObjectsCommand(DocumentSession pLynxLib)
        : base(null)
    {
        Context = pLynxLib;
    }

    /// <summary>
    /// Public Overriden Properties
    /// </summary>
    public override string Name { get { return "lyAddObjects"; } }

    /// <summary>
    /// Public Overriden methods
    /// </summary>
    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();
        List<TrackedObject> refSelection = TrackedObject.SelectObjects(ObjectType.Point | ObjectType.PointSet | ObjectType.Curve | ObjectType.Brep | ObjectType.Mesh | ObjectType.Hatch, "Lynx4D:: Add objects", 0, 1000000000);
        Context.Document.Objects.UnselectAll(true);

        // Selection is cleared before this check, so even a cancelled pick leaves nothing
        // selected.
        if (refSelection.Count == 0) return GalneRa.Constants.ECommandState.Cancel;

        var analysisManager = Context.ObjectAnalysis;
        if (analysisManager == null)
        {
            return GalneRa.Constants.ECommandState.Failure;
        }
        bool successAddObj = analysisManager.AddObjects(AnalysisManager.ModificationType.Baked, refSelection);

        // Points are rebuilt only when objects were added and the watcher shows analysed points.
        // The command still returns Success even if AddObjects returned false.
        if (((analysisManager.Watcher != null) && analysisManager.Watcher.bDisplayConduitPointsAnalysis) && successAddObj)
        {
            analysisManager.RestartAnalysisData(true); // <- Points
        }

        Context.Document.Views.Redraw();

        return GalneRa.Constants.ECommandState.Success;
    }
}

namespace LynxForRhinoCommon.Commands
{
    public class lyAddObjects
    {
        public static void Go(RhinoDoc pActiveDoc)
        {
            new AddObjectsCommand(SessionRegistry.GetOrCreateSession(pActiveDoc)).Go();
        }
    }
}
