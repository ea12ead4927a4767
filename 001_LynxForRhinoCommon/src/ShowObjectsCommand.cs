/*
 * Command lyShowObjects: splits the object analysis's ObjectsToAdd with TrackedObject.Partition
 * into objects to add, objects to select and objects already selected, and stores the three lists
 * back on the analysis. When there are objects to select, the Rhino selection is replaced by them
 * and the views are redrawn.
 */
using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;

internal class ShowObjectsCommand : LynxCommandBase
{
    public ShowObjectsCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyShowObjects"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        (var _to_add, var _to_select, var _already_selected) = TrackedObject.Partition( Context.ObjectAnalysis.ObjectsToAdd );

        Context.ObjectAnalysis.ObjectsToAdd = _to_add;
        Context.ObjectAnalysis.ObjectsToSelect = _to_select;
        Context.ObjectAnalysis.SelectedObjects = _already_selected;

        if (_to_select.Count > 0)
        {
            // Deseleccionar todos los objetos
            Context.Document.Objects.UnselectAll();

            foreach(TrackedObject _object in _to_select)
                Context.Document.Objects.Select(_object.ObjectId);

            Context.Document.Views.Redraw( );
        }

        return ECommandState.Success;
    }
}
