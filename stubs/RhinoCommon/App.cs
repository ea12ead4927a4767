// Stand-in for the Rhino host's API (RhinoCommon): written from the plug-in's calls; not the real program.
// The application: RhinoApp (command line, Idle, RunScript), commands, plug-ins, panels, appearance settings.
using System;
using System.Collections.Generic;
using System.IO;
using Rhino.Commands;
using Rhino.PlugIns;

namespace Rhino
{
    public static class RhinoApp
    {
        private static TextReader? commandLineIn;

        /// <summary>Where prompts read their answers (see Input.cs for the line grammar); Console.In by default.</summary>
        public static TextReader CommandLineIn
        {
            get => commandLineIn ?? Console.In;
            set => commandLineIn = value;
        }

        /// <summary>Prints a command-line message (Console.WriteLine).</summary>
        public static void WriteLine(string message) => Console.WriteLine(message);

        /// <summary>Raised by the host through RaiseIdle when it has nothing else to do.</summary>
        public static event EventHandler? Idle;

        /// <summary>For the host: raise Idle once.</summary>
        public static void RaiseIdle() => Idle?.Invoke(null, EventArgs.Empty);

        /// <summary>
        /// Runs the registered command named by the script's first word, in the active document. Leading "!"
        /// and "_" are dropped; a leading "-" (also after them) runs it as RunMode.Scripted. False for an unknown
        /// command; otherwise true, whatever the command's result.
        /// </summary>
        public static bool RunScript(string script, bool echo)
        {
            if (echo) WriteLine(script);
            string name = script.Trim().TrimStart('!', ' ');
            bool scripted = false;
            while (name.Length > 0 && (name[0] == '_' || name[0] == '-'))
            {
                scripted |= name[0] == '-';
                name = name.Substring(1);
            }
            int space = name.IndexOfAny(new[] { ' ', '\t' });
            if (space >= 0) name = name.Substring(0, space);
            Command? command = Command.Find(name);
            if (command == null)
            {
                WriteLine("Unknown command: " + name);
                return false;
            }
            command.Run(RhinoDoc.ActiveDoc, scripted ? RunMode.Scripted : RunMode.Interactive);
            return true;
        }
    }
}

namespace Rhino.Commands
{
    public enum Result { Success = 0, Cancel = 1, Nothing = 2, Failure = 3, UnknownCommand = 4 }

    public enum RunMode { Interactive = 0, Scripted = 1 }

    /// <summary>A command the user runs by name. The host registers instances (Register) so RunScript finds them.</summary>
    public abstract class Command
    {
        private static readonly Dictionary<string, Command> registry = new Dictionary<string, Command>(StringComparer.OrdinalIgnoreCase);

        public abstract string EnglishName { get; }

        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);

        /// <summary>For the host: run the command in a document.</summary>
        public Result Run(RhinoDoc doc, RunMode mode = RunMode.Interactive) => RunCommand(doc, mode);

        /// <summary>Makes the command available by its EnglishName (replacing one of the same name).</summary>
        public static void Register(Command command) => registry[command.EnglishName] = command;

        /// <summary>The registered command of that name (case-insensitive), or null.</summary>
        public static Command? Find(string englishName) => registry.TryGetValue(englishName, out Command? c) ? c : null;
    }
}

namespace Rhino.PlugIns
{
    public enum LoadReturnCode { Success = 1, ErrorShowDialog = 0, ErrorNoDialog = -1 }

    public abstract class PlugIn
    {
        /// <summary>The plug-in whose Load succeeded last.</summary>
        public static PlugIn? LoadedPlugIn { get; private set; }

        protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;

        /// <summary>For the host: calls OnLoad; on ErrorShowDialog the message is written to the command line.</summary>
        public LoadReturnCode Load(out string errorMessage)
        {
            string message = string.Empty;
            LoadReturnCode rc = OnLoad(ref message);
            errorMessage = message;
            if (rc == LoadReturnCode.Success) LoadedPlugIn = this;
            else if (rc == LoadReturnCode.ErrorShowDialog && message.Length > 0) RhinoApp.WriteLine(message);
            return rc;
        }
    }
}

namespace Rhino.UI
{
    /// <summary>Dockable panels: only their visibility is kept, per panel id.</summary>
    public static class Panels
    {
        private static readonly Dictionary<Guid, bool> visible = new Dictionary<Guid, bool>();

        /// <summary>Registers a panel under panelType.GUID (initially closed).</summary>
        public static void RegisterPanel(PlugIn plugin, Type panelType, string caption, System.Drawing.Icon? icon)
        {
            if (!visible.ContainsKey(panelType.GUID)) visible[panelType.GUID] = false;
        }

        public static bool IsPanelVisible(Guid panelId) => visible.TryGetValue(panelId, out bool v) && v;
        public static void OpenPanel(Guid panelId) => visible[panelId] = true;
        public static void ClosePanel(Guid panelId) => visible[panelId] = false;
    }
}

namespace Rhino.ApplicationSettings
{
    public static class AppearanceSettings
    {
        public static System.Drawing.Color GridXAxisLineColor { get; set; } = System.Drawing.Color.FromArgb(150, 75, 75);
        public static System.Drawing.Color GridYAxisLineColor { get; set; } = System.Drawing.Color.FromArgb(75, 150, 75);
    }
}
