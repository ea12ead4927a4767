/*
 * Opens, closes or toggles one Rhino panel identified by a fixed GUID, writing to the command line
 * when it does so. Visibility is checked first, so opening a visible panel or closing a hidden one
 * does nothing. Each method returns true on every path.
 */
using Rhino.UI;
using System;
using Eto.Drawing;

internal class PanelManager
{
    public static Guid PanelId
    {
        get
        {
            return new Guid("4658A235-B465-F023-C465-5672D465CA56");
        }
    }
    
    public static bool ShowPanel()
	{
		if (!Rhino.UI.Panels.IsPanelVisible(PanelId))
		{
			Rhino.UI.Panels.OpenPanel(PanelId);
			Rhino.RhinoApp.WriteLine("SyreTix:: opening LynxPanel...");
		}
		return true;
	}
	
	public static bool HidePanel()
	{
		if (Rhino.UI.Panels.IsPanelVisible(PanelId))
		{
			Rhino.UI.Panels.ClosePanel(PanelId);
			Rhino.RhinoApp.WriteLine("SyreTix:: closing LynxPanel...");
		}
		return true;
	}
	
	public static bool TogglePanel()
	{
		if (!Rhino.UI.Panels.IsPanelVisible(PanelId))
		{
			Rhino.UI.Panels.OpenPanel(PanelId);
			Rhino.RhinoApp.WriteLine("SyreTix:: opening LynxPanel...");
		}
		else
		{
			Rhino.UI.Panels.ClosePanel(PanelId);
			Rhino.RhinoApp.WriteLine("SyreTix:: closing LynxPanel...");
		}
		return true;
	}
}
