/*
 * Shows a scrolling log in a user control: each WriteLine call appends one colored paragraph to
 * LogTextBox and scrolls LogScrollViewer to the bottom so the newest line stays in view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleInfoWPF
{
    public partial class AlnoviaConsoleInfoWPF : UserControl
    {
        public AlnoviaConsoleInfoWPF()
        {
            InitializeComponent();
        }

        // ==================================================================================================

        public enum Case
        {
            FirstWordUpperCase
        }

        /// <summary>
        /// The shown text is pAddStart + pText + pAddEnd, so WriteLine("Saved", pAddStart: "&gt; ")
        /// shows "&gt; Saved." because of the default "." suffix; a null pColor falls back to gray.
        /// </summary>
        public void WriteLine(string pText,
                              SolidColorBrush pColor = null,
                              string pAddStart = "",
                              string pAddEnd = ".",
                              Case pCase = Case.FirstWordUpperCase)
        {
            // CONSOLE.WRITE

            try
            {
                // Null or empty text adds nothing even when a prefix or suffix is given, and any
                // exception in this block is caught and dropped, so a failing write never reaches
                // the caller.
                if (string.IsNullOrEmpty(pText)) return;

                SolidColorBrush color = pColor ?? Brushes.Gray;
                string text = pText;

                text = pAddStart + text;
                text = text + pAddEnd;

                Run run = new Run(text);
                run.Foreground = color;
                Paragraph paragraph = new Paragraph(run); paragraph.LineHeight = 3.0;
                LogTextBox.Document.Blocks.Add(paragraph);

                LogScrollViewer.ScrollToBottom();
            }
            catch { }
        }
    }
}
