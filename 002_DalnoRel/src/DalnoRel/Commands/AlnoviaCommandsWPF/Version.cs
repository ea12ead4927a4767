/*
 * Console command named "version": reads the version string from AppInfo settings, prints it to
 * the active console in the warning text colour and always returns Success.
 */
using System;

namespace DalnoRel.Commands.AlnoviaCommandsWPF
{
    class Version : LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandWPF
    {
        public override string Name => "version";
        public override GalneRa.Constants.ECommandState Execute()
        {
            base.Execute();

            var version = AppInfo.GetSettings().Version;

            LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaConsoleCommandWPF.ActiveConsole.WriteLineInOutput(version, 
                LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Appearance.Console_Text_Warning);

            return GalneRa.Constants.ECommandState.Success;
        }
    }
}
