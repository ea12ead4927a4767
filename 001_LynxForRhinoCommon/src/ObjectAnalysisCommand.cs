using GalneRa.Constants;
using LynxForRhinoCommon.Views;
using Rhino;

/// <summary>
/// Reruns every analysis task on the session's AnalysisManager and then recalculates.
/// </summary>
internal class ObjectAnalysisCommand : LynxCommandBase
{
    public ObjectAnalysisCommand( DocumentSession pLynxLib ) : base( null )
    {
        Context = pLynxLib;
    }

    public override string Name
    {
        get { return "lyObjectAnalysis"; }
    }

    public override ECommandState Execute( )
    {
        // Ejecucion por defecto
        base.Execute( );

        // ObjectAnalysis holds the analysis for the session. It is null until an analysis exists.
        AnalysisManager iLynxLibAnalysisObject = Context.ObjectAnalysis;

        // Without an analysis there is nothing to rerun, so the command reports Failure.
        if (iLynxLibAnalysisObject == null)
            return ECommandState.Failure;

        // A null object list is passed together with LTaskType.All.
        iLynxLibAnalysisObject.RunTask(AnalysisManager.LTaskType.All, null);

        // The recalculation always follows the task run here, with no check of AutoUpdate.
        iLynxLibAnalysisObject.Recalculate( true );

        return ECommandState.Success;
    }
}
