// Stand-in for the Rhino application: it loads the plug-in as Rhino does, builds the active document
// from a scene file, then runs each typed line as a command; the commands' prompts read the lines
// that follow. An empty line lets the host go idle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Rhino;
using Rhino.Commands;
using Rhino.PlugIns;

if (args.Length != 1)
{
    Console.Error.WriteLine("usage: RhinoHost <scene file>");
    return 1;
}

RhinoDoc doc = new RhinoDoc();
RhinoDoc.ActiveDoc = doc;
Scene.Load(doc, args[0]);

Assembly assembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "LynxForRhinoCommon.dll"));
Type[] types;
try { types = assembly.GetTypes(); }
catch (ReflectionTypeLoadException ex) { types = ex.Types.Where(t => t != null).ToArray()!; }

PlugIn plugIn = (PlugIn)Activator.CreateInstance(types.First(t => typeof(PlugIn).IsAssignableFrom(t) && !t.IsAbstract))!;
try
{
    plugIn.Load(out _);
}
catch (Exception ex)
{
    Console.WriteLine("RhinoHost:: the plug-in's panel cannot load here: " + ex.GetBaseException().Message.Trim());
}

List<string> names = new List<string>();
foreach (Type type in types.Where(t => typeof(Command).IsAssignableFrom(t) && !t.IsAbstract))
{
    Command command = (Command)Activator.CreateInstance(type)!;
    Command.Register(command);
    names.Add(command.EnglishName);
}
Console.WriteLine("RhinoHost:: commands: " + string.Join(", ", names));

string? line;
while ((line = RhinoApp.CommandLineIn.ReadLine()) != null)
{
    try
    {
        if (line.Trim().Length > 0)
            RhinoApp.RunScript(line, true);
        RhinoApp.RaiseIdle();
    }
    catch (Exception ex)
    {
        // As Rhino does, a command's error is reported and the host goes on.
        Console.WriteLine("RhinoHost:: " + line.Trim() + " failed: " + ex.GetBaseException().Message);
    }
}
return 0;
