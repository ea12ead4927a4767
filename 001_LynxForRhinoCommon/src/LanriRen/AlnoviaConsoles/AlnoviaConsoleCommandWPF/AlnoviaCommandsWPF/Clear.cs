/*
 * Console command "cls": it empties the active console's output area and reports the Nothing
 * state.
 */
using GalneRa.Constants;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF
{
    public class Clear : AlnoviaCommandWPF
    {
        public override string Name => "cls";

        public override string Help => "cls\n\tClear the console.";

        public override ECommandState Execute()
        {
            AlnoviaConsoleCommandWPF.ActiveConsole.ClearOutput();
            return ECommandState.Nothing;
        }
    }
}
