/*
 * Runs a command in a fixed order: load command messages, check startup, then BeforeExecute,
 * Execute and AfterExecute. Any exception becomes a Failure result and is logged. Finally always
 * runs and prints the result unless it is Nothing.
 */
using System;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

using System.Windows.Controls;
using LynxForRhinoCommon.Views;
using Rhino.UI;

internal abstract class LynxCommandBase : GalneRa.Commands.AlnoviaCommand
{
    protected DocumentSession Context;

    /// <summary>
    /// The argument is ignored, and derived commands assign Context themselves, so it stays null
    /// until then.
    /// </summary>
    public LynxCommandBase(DocumentSession pLynxLib)
    {

    }

    public override void Go()
    {
        try
        {
            Messages.LoadLanguage(StartupStage.Commands);

            if (Startup.Initialize())
            {
                BeforeExecute();
                Result = Execute();
                AfterExecute();
            }
            else
            {
                Result = GalneRa.Constants.ECommandState.NotLicense;
                // When startup fails, any compass is switched off and removed from the session,
                // and views are redrawn so it disappears.
                if (Context != null)
                {
                    Context.Compass?.Disable(); // si existe el panel abierto lo deshabilitamos
                    Context.Compass = null;

                    Context.Document?.Views.Redraw();
                }
                
            }
        }
        catch (Exception ex)
        {
            Result = GalneRa.Constants.ECommandState.Failure;
            NullLogger.Log(ex.ToString());
        }
        finally
        {
            Finally();
        }           
    }


    public override void Finally()
    {
        base.Finally();
        Notify();
    }

    private void Notify()
    {
        if (Result == GalneRa.Constants.ECommandState.Nothing)
        {
            return;
        }

        var strState = Messages.FormatCommandResult(Name, Result);

        RhinoApp.WriteLine("Lynx4D:: " + strState);
    }
}
