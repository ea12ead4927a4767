/*
 * Builds the default command set (cls, fontsize, help, r, rp) that each console registers on
 * Loaded. Registration drops a command whose key is already present.
 */
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer
{
    public class CommandsBasicInitializer : AlnoviaCommandsWPFInitializerBase
    {
        public CommandsBasicInitializer() : base()
        {
            Commands.Add(new AlnoviaCommandsWPF.Clear());
            Commands.Add(new FontSize());
            Commands.Add(new Help());

            Commands.Add(new RepeatCommand());
            Commands.Add(new RepeatCommandWithParameters());
        }
    }
}
