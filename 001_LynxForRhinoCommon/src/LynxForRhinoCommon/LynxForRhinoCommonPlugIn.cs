using Rhino.PlugIns;
using Rhino.UI;

namespace LynxForRhinoCommon
{
    /// <summary>
    /// The plug-in that Rhino loads: it initializes the plug-in and registers its panel.
    /// </summary>
    public class LynxForRhinoCommonPlugIn : PlugIn
    {
        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            Application.Initializer.Go();
            RegisterPanel();
            return LoadReturnCode.Success;
        }

        private void RegisterPanel()
        {
            Panels.RegisterPanel(this, typeof(Views.LynxForRhinoCommonView), "Lynx", null);
        }
    }
}
