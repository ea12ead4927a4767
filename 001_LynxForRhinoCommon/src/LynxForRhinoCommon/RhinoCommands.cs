/*
 * Turns each Rhino command into a one-line class. EntryCommand keeps a command name and an entry
 * that takes the document. Rhino reads the name through EnglishName, and RunCommand hands the
 * document that Rhino passes to that entry. The subclasses below only pair a name with an entry in
 * LynxForRhinoCommon.Commands.
 */
using System;
using Rhino;
using Rhino.Commands;

namespace LynxForRhinoCommon
{
    /// <summary>
    /// A command that Rhino registers by its name and that runs its entry in
    /// LynxForRhinoCommon.Commands with the document.
    /// </summary>
    public abstract class EntryCommand : Command
    {
        /// <summary>
        /// Fixed at construction; EnglishName returns it, so it is the text the user types to run
        /// the command.
        /// </summary>
        private readonly string name;
        /// <summary>
        /// Receives only the document, so RunCommand's run mode is not passed on to it.
        /// </summary>
        private readonly Action<RhinoDoc> entry;

        protected EntryCommand(string name, Action<RhinoDoc> entry)
        {
            this.name = name;
            this.entry = entry;
        }

        public override string EnglishName => name;

        /// <summary>
        /// Success is returned once the entry returns, whatever the entry did. An exception from
        /// the entry is not caught here, so entries that must not fail catch their own errors, as
        /// Checked does.
        /// </summary>
        protected override Result RunCommand(RhinoDoc doc, RunMode mode)
        {
            entry(doc);
            return Result.Success;
        }
    }


    /// <summary>
    /// Each class below only pairs a command name with its entry through the base constructor. A
    /// new command needs one more such line and its entry.
    /// </summary>
    public class lynxRhinoCommand : EntryCommand { public lynxRhinoCommand() : base("lynx", Commands.lynx.Go) { } }
    public class TemplateRhinoCommand : EntryCommand { public TemplateRhinoCommand() : base("Template", Commands.Template.Go) { } }
    public class lyLicenseRhinoCommand : EntryCommand { public lyLicenseRhinoCommand() : base("lyLicense", Commands.lyLicense.Go) { } }
    public class lyPanelRhinoCommand : EntryCommand { public lyPanelRhinoCommand() : base("lyPanel", Commands.lyPanel.Go) { } }
    /// <summary>
    /// These two entries take no document, so the lambda accepts the document and drops it.
    /// </summary>
    public class lyOffRhinoCommand : EntryCommand { public lyOffRhinoCommand() : base("lyOff", doc => Commands.lyOff.Go()) { } }
    public class lyCancelRhinoCommand : EntryCommand { public lyCancelRhinoCommand() : base("lyCancel", doc => Commands.lyCancel.Go()) { } }
    public class lyShowCompassRhinoCommand : EntryCommand { public lyShowCompassRhinoCommand() : base("lyShowCompass", Commands.lyShowCompass.Go) { } }
    public class lyBakeCompassRhinoCommand : EntryCommand { public lyBakeCompassRhinoCommand() : base("lyBakeCompass", Commands.lyBakeCompass.Go) { } }
    public class lySetNorthRhinoCommand : EntryCommand { public lySetNorthRhinoCommand() : base("lySetNorth", Commands.lySetNorth.Go) { } }
    public class lyUpdateSunRhinoCommand : EntryCommand { public lyUpdateSunRhinoCommand() : base("lyUpdateSun", Commands.lyUpdateSun.Go) { } }
    public class lyScreenCaptureToLynxRhinoCommand : EntryCommand { public lyScreenCaptureToLynxRhinoCommand() : base("lyScreenCaptureToLynx", Commands.lyScreenCaptureToLynx.Go) { } }
    public class lyViewCaptureRhinoToLynxRhinoCommand : EntryCommand { public lyViewCaptureRhinoToLynxRhinoCommand() : base("lyViewCaptureRhinoToLynx", Commands.lyViewCaptureRhinoToLynx.Go) { } }
    public class lyViewCaptureLynxToRhinoRhinoCommand : EntryCommand { public lyViewCaptureLynxToRhinoRhinoCommand() : base("lyViewCaptureLynxToRhino", Commands.lyViewCaptureLynxToRhino.Go) { } }
    public class lySelectObjectsRhinoCommand : EntryCommand { public lySelectObjectsRhinoCommand() : base("lySelectObjects", Commands.lySelectObjects.Go) { } }
    public class lyAddObjectsRhinoCommand : EntryCommand { public lyAddObjectsRhinoCommand() : base("lyAddObjects", Commands.lyAddObjects.Go) { } }
    public class lyRemoveObjectsRhinoCommand : EntryCommand { public lyRemoveObjectsRhinoCommand() : base("lyRemoveObjects", Commands.lyRemoveObjects.Go) { } }
    public class lyShowObjectsRhinoCommand : EntryCommand { public lyShowObjectsRhinoCommand() : base("lyShowObjects", Commands.lyShowObjects.Go) { } }
    public class lyObjectAnalysisRhinoCommand : EntryCommand { public lyObjectAnalysisRhinoCommand() : base("lyObjectAnalysis", Commands.lyObjectAnalysis.Go) { } }
    public class lyAngleAnalysisRhinoCommand : EntryCommand { public lyAngleAnalysisRhinoCommand() : base("lyAngleAnalysis", Commands.lyAngleAnalysis.Go) { } }
    public class lyCurvatureAnalysisRhinoCommand : EntryCommand { public lyCurvatureAnalysisRhinoCommand() : base("lyCurvatureAnalysis", Commands.lyCurvatureAnalysis.Go) { } }
    public class lyShadowAnalysisLDRhinoCommand : EntryCommand { public lyShadowAnalysisLDRhinoCommand() : base("lyShadowAnalysisLD", Commands.lyShadowAnalysisLD.Go) { } }
    public class lyShadowAnalysisHDRhinoCommand : EntryCommand { public lyShadowAnalysisHDRhinoCommand() : base("lyShadowAnalysisHD", Commands.lyShadowAnalysisHD.Go) { } }
    /// <summary>
    /// This command runs Conmutar of the partial lyShadowAnalysisRT, not its Checked method.
    /// </summary>
    public class lyShadowAnalysisRTRhinoCommand : EntryCommand { public lyShadowAnalysisRTRhinoCommand() : base("lyShadowAnalysisRT", Commands.lyShadowAnalysisRT.Conmutar) { } }
}
