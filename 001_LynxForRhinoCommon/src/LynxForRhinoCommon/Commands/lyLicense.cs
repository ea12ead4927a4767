/*
 * Entry point: runs a LicenseCommand on the session that SessionRegistry gives for the document,
 * which prints the license summary to the command line.
 */
using Rhino;
using Rhino.Commands;
using Rhino.Geometry;
using Rhino.Input;
using GalneRa.Constants;
using Rhino.Input.Custom;

namespace LynxForRhinoCommon.Commands
{
    public class lyLicense
    {
        /// <summary>
        /// Implementación del comando lyLicense
        /// </summary>
        public static void Go( RhinoDoc pActiveDoc )
        {
            LicenseCommand iLyLicense = new LicenseCommand( SessionRegistry.GetOrCreateSession( pActiveDoc ) );

            iLyLicense?.Go( );
        }
    }   
}
