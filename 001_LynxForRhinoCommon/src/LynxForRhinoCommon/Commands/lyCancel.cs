using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    /// <summary>
    /// Entry point for lyCancel. Calling it has no effect.
    /// </summary>
    public class lyCancel
    {
        /// <summary>
        /// Implementación del comando lyCancel
        /// </summary>
        public static void Go( )
        {
        }
    }   
}
