namespace DalnoRel
{
    /// <summary>
    /// Loads the texts that the console commands print.
    /// </summary>
    internal class RuntimeSetup
    {
        public static void Initialize()
        {
            Messages.LoadLanguage(StartupStage.Ing);
        }
    }
}
