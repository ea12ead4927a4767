using System.Collections.Generic;
using System.IO;

using Rhino;


/// <summary>
/// Static registry of sessions shared by all open documents.
/// </summary>
internal class SessionRegistry
{
    private static Dictionary<string, DocumentSession> sessions = new Dictionary<string, DocumentSession>();  // Custom Library of Rhino Documents that are available
    private static int temporaryCounter = 0;            // Integer represent the number of temp/not yet saved Rhino Documents


    public static Dictionary<string, DocumentSession> Sessions { get => sessions; set => sessions = value; }
    public static int TemporaryCounter { get => temporaryCounter; set => temporaryCounter = value; }

    /// <summary>
    /// Gets the session of the passed in Rhino Document from the Global Library; if it doesn't already exist
    /// a new session is created and added to the dictionary
    /// </summary>
    /// <param name="rhinoDoc"></param>
    /// <returns></returns>
    public static DocumentSession GetOrCreateSession(RhinoDoc rhinoDoc)
    {
        // The key is computed before the availability check, so GetSessionKey must cope with
        // unavailable documents.
        string sessionKey = GetSessionKey(rhinoDoc);


        // Check that the passed in Rhino Document is available/not null
        if (!rhinoDoc.IsAvailable)
        {
            return new DocumentSession(rhinoDoc);
        }




        // If the Document exists in the Global Dictionary Library of documents, then return it
        if (Sessions.TryGetValue(sessionKey, out DocumentSession? value))
        {
            return value;
        }


        // Other wise create a new one
        else
        {
            DocumentSession newSession = new DocumentSession(rhinoDoc);
            Sessions[newSession.SessionKey] = newSession;
            return newSession;
        }
    }

    /// <summary>
    /// Create a Rhino Document Serial Number, based off the Path and name of the passed in Rhino Document
    /// </summary>
    /// <param name="rhinoDoc"></param>
    /// <returns></returns>
    public static string GetSessionKey(RhinoDoc rhinoDoc)
    {

        // If the document is completely unsaved i.e. File-New, then create a temp name
        // for the integer
        if (rhinoDoc.Path == null || rhinoDoc.Name == null)
        {
            return $"_temporaryRuntimeSerialString_{TemporaryCounter}";
        }


        // If it has a path and name then concatenate these values
        else
        {
            // Two documents with the same path and name map to the same session.
            return Path.Combine(rhinoDoc.Path, rhinoDoc.Name);
        }
    }





    /// <summary>
    /// Resets all the sessions in the Library of Global Rhino Documents/sessions
    /// </summary>
    /// <param name="redrawSwitch"></param>
    public static void ResetAllSessions(bool redrawSwitch = false)
    {

        foreach (DocumentSession session in Sessions.Values)
        {
            session.ResetTransient(redrawSwitch);
        }


    }

    /// <summary>
    /// Disabled all the Custom Objects in the Library of Global Rhino Documents/sessions
    /// </summary>
    /// <param name="redrawSwitch"></param>
    public static void DeactivateAllSessions(bool redrawSwitch = false)
    {

        // The redraw flag applies to each session, so every document's views may be redrawn.
        foreach (var session in Sessions.Values)
        {
            session.Deactivate(redrawSwitch);
        }
    }

    /// <summary>
    /// Resets all the sessions and clears the library
    /// </summary>
    /// <param name="redrawSwitch"></param>
    public static void ClearSessions(bool redrawSwitch = false)
    {

        // Resets all the sessions
        ResetAllSessions(redrawSwitch);

        //Instantiates a new dictonary for the custom UI. Setting it to Empty object
        Sessions = new Dictionary<string, DocumentSession>();
    }


}
