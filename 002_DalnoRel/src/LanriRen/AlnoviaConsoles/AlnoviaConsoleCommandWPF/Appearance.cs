/*
 * Supplies fixed brushes for the progress bar states and the console text states, one static
 * property per state.
 */
using System.Windows.Media;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF
{
    /// <summary>
    /// Each getter builds a new SolidColorBrush on every read, so every caller gets its own
    /// instance and can change it without affecting others, at the cost of one allocation per
    /// access. Loading, Warning and Error use the same RGB values in both groups, while Ok differs
    /// between progress bar and console text.
    /// </summary>
    public class Appearance
    {
        // PROGRESS BAR ================================================================================================

        public static SolidColorBrush ProgressBar_Loading
        { get { return new SolidColorBrush(Color.FromRgb(200, 080, 000)); } }
        public static SolidColorBrush ProgressBar_Ok
        { get { return new SolidColorBrush(Color.FromRgb(5, 175, 40)); } }
        public static SolidColorBrush ProgressBar_Warning
        { get { return new SolidColorBrush(Color.FromRgb(000, 120, 205)); } }
        public static SolidColorBrush ProgressBar_Error
        { get { return new SolidColorBrush(Color.FromRgb(200, 025, 025)); } }

        // CONSOLE TEXT ================================================================================================

        public static SolidColorBrush Console_Text_Normal
        { get { return new SolidColorBrush(Color.FromRgb(120, 120, 120)); } }
        public static SolidColorBrush Console_Text_Loading
        { get { return new SolidColorBrush(Color.FromRgb(200, 080, 000)); } }
        public static SolidColorBrush Console_Text_Ok
        { get { return new SolidColorBrush(Color.FromRgb(64, 153, 55)); } }
        public static SolidColorBrush Console_Text_Warning
        { get { return new SolidColorBrush(Color.FromRgb(000, 120, 205)); } }
        public static SolidColorBrush Console_Text_Error
        { get { return new SolidColorBrush(Color.FromRgb(200, 025, 025)); } }
    }
}
