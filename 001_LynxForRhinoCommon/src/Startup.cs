using Rhino;


internal class Startup
{

    /// <summary>
    /// Returns false and clears every document session when the licence check fails.
    /// </summary>
    public static bool Initialize()
    {
        RhinoApp.WriteLine("Lynx4D:: initializing...");


        if (LicenseInfo.alu())
        {


            return true;
        }


        else
        {

            // Give feedback on the bad/incomplete set up

            Rhino.RhinoApp.WriteLine(LicenseInfo.alv());

            // Reset and clear all the document sessions
            SessionRegistry.ClearSessions(true);

            // Runs after the registry is cleared, so it sees an empty session dictionary.
            SessionCleanup.amb();


            return false;
        }


    }


}
