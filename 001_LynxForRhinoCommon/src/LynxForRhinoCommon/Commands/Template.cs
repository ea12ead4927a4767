/*
 * Entry point: builds a TemplateCommand on the document's session from SessionRegistry and runs
 * it; that command adds nothing beyond its base step.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class Template
    {
        /// <summary>
        /// Implementación del comando Template
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            TemplateCommand iTemplate = new TemplateCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iTemplate?.Go( );
        }
    }   
}
