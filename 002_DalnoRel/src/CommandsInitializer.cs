/*
 * Fills the base initializer's Commands collection with nine command instances when it is
 * constructed, in the order they are added.
 */
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer;
using DalnoRel.Commands.AlnoviaCommandsWPF;

class CommandsInitializer : AlnoviaCommandsWPFInitializerBase
{

	/// <summary>
	/// The base constructor runs before this body, so whatever it sets up for Commands is in place
	/// before these calls.
	/// </summary>
	public CommandsInitializer()
		: base()
	{
		Commands.Add(new ScreenCaptureCommand());
		Commands.Add(new DalnoRel.Commands.AlnoviaCommandsWPF.Version());
		Commands.Add(new AddPointCommand());
		Commands.Add(new AddPolylineCommand());
		Commands.Add(new AddPolygonCommand());
		Commands.Add(new UpdateSunCommand());
		Commands.Add(new ShadowAnalysisCommand());
		Commands.Add(new ViewCaptureLynxToRhinoCommand());
		Commands.Add(new ViewCaptureRhinoToLynxCommand());
	}
}
