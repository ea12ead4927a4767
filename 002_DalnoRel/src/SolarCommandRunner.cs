/*
 * Clears the pattern canvas through a new SolarViewModel's command, then shows the active
 * console's progress bar as complete in the OK colour. Any exception is swallowed silently.
 */
using DalnoRel.ViewModel.SolarViewModel;
using System.Collections.Generic;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;

internal class SolarCommandRunner
{
    public static void RunSolarCommand(List<object> lista)
    {
        try
        {
            SolarViewModel solarViewModel = new SolarViewModel();
            solarViewModel.ClearPatternCanvasCommand.Execute(null);
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Value = 100;
            AlnoviaConsoleCommandWPF.ActiveConsole.ProgressBar.Foreground = Appearance.ProgressBar_Ok;
        }
        catch { }
    }
}
