/*
 * Command "rp": it refills the active console's input box with the whole previous repeatable line
 * and a trailing space. Its own use is never recorded as repeatable.
 */
using GalneRa.Constants;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF
{
    public class RepeatCommandWithParameters : AlnoviaCommandWPF
    {
        public override string Name => "rp";

        public override string Help => "rp\n\tRepeat previous command and the previous parameters.";

        public override bool CanRepeatCommand => false;

        public override ECommandState Execute()
        {
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLastCommandWithParameters();
            return ECommandState.Nothing;
        }
    }
}
