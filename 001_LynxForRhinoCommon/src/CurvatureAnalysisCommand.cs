using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;
using Rhino.DocObjects;
using Rhino.Input.Custom;
using System;
using System.Collections.Generic;

/// <summary>
/// Asks the user for surfaces, polysurfaces, extrusions or blocks and runs the curvature analysis
/// on them.
/// </summary>
internal class CurvatureAnalysisCommand : LynxCommandBase
{
    public CurvatureAnalysisCommand(DocumentSession pLynxLib) : base(null)
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyCurvatureAnalysis"; }
    }

    public override ECommandState Execute()
    {
        // Ejecucion por defecto
        base.Execute();

        // Ocultar toda la pantalla de Lynx
        Context.Deactivate(true);

        // Inicializar estados en el plugin
        PanelManager.ShowPanel();

        // Preparar tab correcto
        LynxForRhinoCommonView.Analisis_Curvatura_TabItem.IsSelected = true;

        // Solicitar introducción de objetos
        List<TrackedObject> iDataObjects = TrackedObject.SelectObjects(ObjectType.Brep | ObjectType.InstanceReference, "Lynx4D:: Get objects for Curvature Analysis. Type: Surface | Polysurface | Extrusion | Block.", 0, 1000000000);

        // Comprobar si se deben ejecutar las acciones asociadas al comando
        if( iDataObjects.Count > 0 )
        {
            // The analysis is stored as the session's CurvatureAnalysis before it runs, so it is
            // reachable while it reads the objects.
            CurvatureAnalysis iCurvatureAnalysis = new CurvatureAnalysis(Context, iDataObjects);
            Context.CurvatureAnalysis = iCurvatureAnalysis;

            // Leer objetos
            iCurvatureAnalysis.RunAnalysis();

            // Success is returned only when at least one object was selected. Selecting nothing
            // gives Cancel and starts no analysis.
            return ECommandState.Success;
        }
        else
        {
            return ECommandState.Cancel;
        }
    }
}
