/*
 * Starts an angle (orientation) analysis. It closes any running analysis, opens the panel on its
 * orientation tab, then asks for breps, meshes or block instances. If any are picked, it stores a
 * new OrientationAnalysis in the session and runs it. An empty pick returns Cancel and leaves the
 * panel open.
 */
using System;
using System.Collections.Generic;

using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.DocObjects;

using LynxForRhinoCommon.Views;

internal class AngleAnalysisCommand : LynxCommandBase
{
    public AngleAnalysisCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name { get { return "lyAngleAnalysis"; } }

    public override GalneRa.Constants.ECommandState Execute()
    {
        base.Execute();

        Context.Deactivate(true); // <- esto impide que si habia un panel de control de analisis abierto mantenga abierta la paleta del mismo antes de iniciar un nuevo analisis.
        PanelManager.ShowPanel();
        LynxForRhinoCommonView.Analisis_Orientacion_TabItem.IsSelected = true;
        List<TrackedObject> refSelection = TrackedObject.SelectObjects(Rhino.DocObjects.ObjectType.Brep |
                 Rhino.DocObjects.ObjectType.Mesh |
                 Rhino.DocObjects.ObjectType.InstanceReference,
                "Lynx4D:: Get objects for Angle Analysis. Type: Surface | Polysurface | Extrusion | Mesh | Block.", 0, 1000000000);

        if (refSelection.Count > 0)
        {
            OrientationAnalysis newAnalysis = new OrientationAnalysis(Context, refSelection);
            // Stored before it runs, so anything reading Context.OrientationAnalysis during the
            // run sees the new analysis.
            Context.OrientationAnalysis = newAnalysis;
            newAnalysis.RunAnalysis();
            return GalneRa.Constants.ECommandState.Success;
        }

        return GalneRa.Constants.ECommandState.Cancel;            
    }

}

namespace LynxForRhinoCommon.Commands
{
    public class lyAngleAnalysis
    {
        public static void Go(RhinoDoc pActiveDoc)
        {
            new AngleAnalysisCommand(SessionRegistry.GetOrCreateSession(pActiveDoc)).Go();
        }
    }
}
