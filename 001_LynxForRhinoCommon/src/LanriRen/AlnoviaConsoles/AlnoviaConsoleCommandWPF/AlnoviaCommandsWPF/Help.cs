/*
 * Console command "help": it prints the help text of every registered command and reports Success.
 */
using GalneRa.Constants;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF
{
    public class Help : AlnoviaCommandWPF
    {
        public override string Name => "help";

        public override ECommandState Execute()
        {
            AlnoviaConsoleCommandWPF.ActiveConsole.PrintHelpAllCommands();
            return ECommandState.Success;
        }
    }
}
