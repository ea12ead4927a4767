using GalneRa.Constants;
using System.Linq;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Constants
{
    public static class Command
    {
        /// <summary>
        /// Member names are lowercase, so their ToString text is lowercase; inserting a member
        /// shifts the numeric value of every member after it.
        /// </summary>
        public enum ECommand
        {
            cls,     // Clear screen.
                     // Possible parameter: keep-breadcrum - whether to clean current directory.

            fontsize,// Only available in command console.
                     // Possible parameter: Value from 1 to 100.

            help,    // Show help info.
                     // Possible parameter: Command name(Contains help command itself).

            r,       // Run the current file.
                     // Possible parameter: Current file available command and extra parameters that will added to current script.

            rp,      // Run the Last opened file. If there is not, then the rp command is useless.
                     // Possible parameter: Current file available command and extra parameters that will added to current script.
        }
    }
}
