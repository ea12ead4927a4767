/*
 * Saves the plugin settings as JSON to a fixed file. It returns false without writing when no
 * session is open, the data folder cannot be made, or serialisation yields nothing. Any exception
 * is logged and also gives false.
 */
using System;
using System.IO;
using System.Text.Json;
using Rhino;

internal class PluginSaver : PluginSaverBase
{
    public override bool Save(LynxCommon.NegocioPlugin pPlugin)
    {
        try
        {
            if (SessionCleanup.SessionCount() < 1)
            {
                RhinoApp.WriteLine("Lynx4D:: 'DalnoRel' is closed. Help: open 'DalnoRel' with the 'Lynx' command");
                return false;
            }

            if (!Directory.Exists(Storage.DataFolder) && Directory.CreateDirectory(Storage.DataFolder) == null)
            {
                return false;
            }

            string json = JsonSerializer.Serialize(pPlugin);
            if (string.IsNullOrEmpty(json))
            {
                return false;
            }

            // WriteAllText replaces any earlier file in full.
            File.WriteAllText(Storage.PluginFile, json);
            return true;
        }
        catch (Exception ex)
        {
            NullLogger.Log(ex.ToString());
            return false;
        }
    }
}
