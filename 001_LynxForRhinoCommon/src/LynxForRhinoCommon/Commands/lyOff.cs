/*
 * Shuts the plug-in down: clears the sessions held by SessionRegistry, then closes Storage; no
 * document is needed.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyOff
    {
        /// <summary>
        /// Implementación del comando lyOff
        /// </summary>
        public static void Go()
        {
            SessionRegistry.ClearSessions(true);
            Storage.Close();
        }
    }   
}
