/*
 * Command lyRemoveObjects: the user picks points, point sets, curves, breps, meshes or hatches,
 * the selection is cleared, and the picks go to the session's object analysis as a Remove task. No
 * picks gives Cancel and a missing analysis gives Failure; otherwise the views are redrawn and
 * Success is returned.
 */
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;
using Rhino.DocObjects;
using Rhino.Input.Custom;
using System.Collections.Generic;

internal class RemoveObjectsCommand : LynxCommandBase
{
    public RemoveObjectsCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyRemoveObjects"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // Solicitar introducción de objetos
        List<TrackedObject> iDataObjects = TrackedObject.SelectObjects( ObjectType.Point | ObjectType.PointSet | ObjectType.Curve | ObjectType.Brep | ObjectType.Mesh | ObjectType.Hatch, "Lynx4D:: Remove objects", 0, 1000000000 );

        // Deseleccionar todos los obtejos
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

            bool iResult = iLynxLibAnalysisObject.RunTask(AnalysisManager.LTaskType.Remove, iDataObjects);

            // Recalculate only when the task reported true and the watcher exists with AutoUpdate
            // on; the null check comes first, so AutoUpdate is never read on a null watcher.
            if (iLynxLibAnalysisObject.Watcher != null && iLynxLibAnalysisObject.Watcher.AutoUpdate && iResult)
                iLynxLibAnalysisObject.Recalculate( true );

            Context.Document.Views.Redraw( );

            return ECommandState.Success;
        }
    }
}
