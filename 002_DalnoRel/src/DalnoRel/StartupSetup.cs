using System.IO;

namespace DalnoRel
{
    /// <summary>
    /// Creates the folders that the app and the plug-in exchange files through.
    /// </summary>
    internal class StartupSetup
    {
        public static void Initialize()
        {
            Directory.CreateDirectory(AppConfig.gf_CarpetaPlugin);
        }
    }
}
