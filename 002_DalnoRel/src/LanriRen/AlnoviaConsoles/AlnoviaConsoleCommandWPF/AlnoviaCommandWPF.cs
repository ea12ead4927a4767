/*
 * Extends the command base so that Finally first runs the base Finally and then writes the
 * command's Name and Result to the active WPF console; nothing is written when no console is
 * active.
 */
using GalneRa.Commands;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF
{
    public abstract class AlnoviaCommandWPF : AlnoviaCommand
    {
        // METODOS -----------------------------------------------------------------------------------------------------

        public AlnoviaCommandWPF() { }

        public override void Finally()
        {
            base.Finally();

            WriteResultToConsole();
        }

        void WriteResultToConsole()
        {
            AlnoviaConsoleCommandWPF? console = AlnoviaConsoleCommandWPF.ActiveConsole;
            console?.WriteLineInOutput(Name, Result);
        }
    }
}
