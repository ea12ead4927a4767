/*
 * Command lySelectObjects: the user picks points, point sets, curves, breps, meshes or hatches,
 * the Rhino selection is cleared, and the picks go to the session's object analysis as a Select
 * task. No picks gives Cancel and a missing analysis gives Failure; otherwise the views are
 * redrawn and Success is returned.
 */
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;
using Rhino.DocObjects;
using Rhino.Input.Custom;
using System.Collections.Generic;

internal class SelectObjectsCommand : LynxCommandBase
{
    public SelectObjectsCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lySelectObjects"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // Solicitar introducción de objetos
        List<TrackedObject> iDataObjects = TrackedObject.SelectObjects( ObjectType.Point | ObjectType.PointSet | ObjectType.Curve | ObjectType.Brep | ObjectType.Mesh | ObjectType.Hatch, "Lynx4D:: Select objects", 0, 1000000000 );

        // Deseleccionar todos los objetos
        Context.Document.Objects.UnselectAll( true );

        // Comprobar si se deben ejecutar las acciones asociadas al comando
        if ( iDataObjects.Count == 0 )
            return ECommandState.Cancel;
        else
        {
            // Leer objetos
            AnalysisManager iLynxLibAnalysisObject = Context.ObjectAnalysis;

            if( iLynxLibAnalysisObject == null )
                return ECommandState.Failure;

            bool iResult = iLynxLibAnalysisObject.RunTask(AnalysisManager.LTaskType.Select, iDataObjects);

            // A recalculation follows only if Select returned true and a watcher with AutoUpdate
            // on is present; Watcher is tested for null before AutoUpdate is read.
            if (iLynxLibAnalysisObject.Watcher != null && iLynxLibAnalysisObject.Watcher.AutoUpdate && iResult)
                iLynxLibAnalysisObject.Recalculate( true );

            Context.Document.Views.Redraw( );

            return ECommandState.Success;
        }
    }
}
