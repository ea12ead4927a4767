/*
 * Startup hook that increments the session counter, then loads startup-stage messages.
 */
namespace LynxForRhinoCommon.Application
{
    public class Initializer
    {
        public static void Go()
        {
            SessionRegistry.TemporaryCounter++;
            Messages.LoadLanguage(StartupStage.Initializing);
        }
    }
}
