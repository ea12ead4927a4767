/*
 * Appends lines of text to a rich-text output box as separate coloured paragraphs, and keeps the
 * box scrolled to the newest line.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleInfoWPF
{
    /// <summary>
    /// Lógica de interacción para AlnoviaConsoleInfoWPF.xaml
    /// </summary>
    public partial class AlnoviaConsoleInfoWPF : UserControl
    {
        public enum Case { FirstWordUpperCase };
        public AlnoviaConsoleInfoWPF()
        {
            InitializeComponent();
        }

        public void WriteLine(string pText, SolidColorBrush? pColor = null, string pAddStart = "", string pAddEnd = ".", Case pCase = Case.FirstWordUpperCase)
        {
            try
            {
                // Null or empty text writes nothing, so the prefix and suffix never appear on
                // their own.
                if (string.IsNullOrEmpty(pText)) { return; }
                var colorFinal = pColor ?? Brushes.Gray;
                var result = pText;
                // With the defaults, "saved" becomes "saved." and is shown in gray.
                result = pAddStart + result;
                result = result + pAddEnd;
                var run = new Run(result) { Foreground = colorFinal };
                // Each call adds its own paragraph, so every call starts a new line.
                var paragraph = new Paragraph(run) { LineHeight = 3 };
                OutputBox.Document.Blocks.Add(paragraph);
                // Scrolling after the add keeps the latest line visible.
                ScrollHost.ScrollToBottom();
            }
            catch { }
        }

    }
}
