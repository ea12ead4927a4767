/*
 * Command "r": it puts the last repeatable command name, plus a space, into the active console's
 * input box. "r" itself is never recorded as repeatable.
 */
using GalneRa.Constants;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF
{
    public class RepeatCommand : AlnoviaCommandWPF
    {
        public override string Name => "r";

        public override string Help => "r\n\tRepeat previous command.";

        public override bool CanRepeatCommand => false;

        public override ECommandState Execute()
        {
            AlnoviaConsoleCommandWPF.ActiveConsole.WriteLastCommand();
            return ECommandState.Nothing;
        }
    }
}
