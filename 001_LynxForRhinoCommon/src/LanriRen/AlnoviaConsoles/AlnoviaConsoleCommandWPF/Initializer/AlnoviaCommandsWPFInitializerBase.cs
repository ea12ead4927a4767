/*
 * Base class for command sets: a subclass fills Commands, and the console's AddCommands registers
 * each entry in turn.
 */
using System.Collections.Generic;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer
{
    public abstract class AlnoviaCommandsWPFInitializerBase
    {
        public List<AlnoviaCommandWPF> Commands { get => _commands; set => _commands = value; }

        private List<AlnoviaCommandWPF> _commands = new List<AlnoviaCommandWPF>();
    }
}
