/*
 * Runs a text command console. On Enter, the typed line is echoed to the output and split into
 * tokens, and the first token is looked up in a command table that every instance shares. The
 * remaining tokens become the command's Parameters before Go runs it. Commands reach a console
 * through the static ActiveConsole, which points at whichever instance last loaded or got focus.
 * Loaded must fire before typing works, because it sets ActiveConsole, registers the basic
 * commands and attaches the key handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using GalneRa.Constants;
using LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.Initializer;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF
{
    /// <summary>
    /// Lógica de interacción para AlnoviaConsoleCommandWPF.xaml
    /// </summary>
    public partial class AlnoviaConsoleCommandWPF : UserControl
    {
        #region PRIVATE / PROTECTED FIELDS

        /// <summary>
        /// Static, so a command registered on one console is available in all of them. Keys are
        /// unique, and the first command added under a key stays.
        /// </summary>
        private static Dictionary<string, AlnoviaCommandWPF> _dictionaryCommands = new Dictionary<string, AlnoviaCommandWPF>();

        /// <summary>
        /// Null until the first console fires Loaded. With several consoles, only this one instance
        /// receives the commands' output and settings.
        /// </summary>
        private static AlnoviaConsoleCommandWPF _activeConsole;
        private ProgressBar _progressBar;

        /// <summary>
        /// Both cache fields are written only after commands whose CanRepeatCommand is true, so
        /// running r or rp never replaces them.
        /// </summary>
        private string _lastInputCommand = string.Empty;
        private string _lastInputCommandWithParameters = string.Empty;

        #endregion PRIVATE / PROTECTED FIELDS

        #region PROPERTIES

        public static AlnoviaConsoleCommandWPF ActiveConsole
        {
            get { return _activeConsole; }
            private set { _activeConsole = value; }
        }

        public ProgressBar ProgressBar
        {
            get { return _progressBar; }
            private set { _progressBar = value; }
        }

        /// <summary>
        /// Output defaults to 12 and input to 24. The fontsize command overwrites them with an int
        /// clamped to 10..100.
        /// </summary>
        public static DependencyProperty ConsoleFontSizeOutputProperty = 
            DependencyProperty.Register("ConsoleFontSizeOutput", typeof(double), typeof(AlnoviaConsoleCommandWPF), 
                new FrameworkPropertyMetadata(12.0d));

        public static DependencyProperty ConsoleFontSizeInputProperty =
            DependencyProperty.Register("ConsoleFontSizeInput", typeof(double), typeof(AlnoviaConsoleCommandWPF),
                new FrameworkPropertyMetadata(24.0d));

        public double ConsoleFontSizeOutput
        {
            get { return (double)GetValue(ConsoleFontSizeOutputProperty); }
            set { SetValue(ConsoleFontSizeOutputProperty, value); }
        }

        public double ConsoleFontSizeInput
        {
            get { return (double)GetValue(ConsoleFontSizeInputProperty); }
            set { SetValue(ConsoleFontSizeInputProperty, value); }
        }

        #endregion PROPERTIES

        #region Base

        // Strings for cache commands
        private string Input = string.Empty;

        #endregion Base


        #region CONSTRUCTORS

        public AlnoviaConsoleCommandWPF()
        {
            InitializeComponent();

            Loaded += AlnoviaConsoleCommandWPF_Loaded;
        }

        #endregion CONSTRUCTORS

        #region PUBLIC METHODS

        public static AlnoviaCommandWPF GetCommand(string pCommand)
        {

            if (_dictionaryCommands.TryGetValue(pCommand, out AlnoviaCommandWPF alnoviaCommandWPF)) {
                return alnoviaCommandWPF;
            } else {
                return null;
            }

        }

        public void AddCommands(AlnoviaCommandsWPFInitializerBase pInitializer)
        {
            foreach (var command in pInitializer.Commands)
            {
                AddCommands(command);
            }
        }

        public void AddCommands(List<AlnoviaCommandWPF> pAlnoviaCommandWPFList)
        {
            foreach (var item in pAlnoviaCommandWPFList)
            {
                AddCommands(item);
            }
        }

        /// <summary>
        /// Null commands and null keys are skipped, and an existing key is left alone. Loaded calls
        /// this through a new CommandsBasicInitializer each time it fires, so the fresh command
        /// objects from later passes are dropped.
        /// </summary>
        public void AddCommands(AlnoviaCommandWPF pAlnoviaCommandWPF)
        {
            if (pAlnoviaCommandWPF == null) { return; }
            var key = pAlnoviaCommandWPF.GetKey();
            if (key != null && !_dictionaryCommands.ContainsKey(key))
            {
                _dictionaryCommands.Add(key, pAlnoviaCommandWPF);
            }
        }


        /// <summary>
        /// Replaces the input text with the cached name plus a trailing space, ready for new
        /// arguments. Does nothing until a repeatable command has run.
        /// </summary>
        public void WriteLastCommand()
        {
            if (!string.IsNullOrEmpty(_lastInputCommand))
            {
                WriteLineInInput($"{_lastInputCommand} ");
            }
        }

        public void WriteLastCommandWithParameters()
        {
            if (!string.IsNullOrEmpty(_lastInputCommandWithParameters))
            {
                WriteLineInInput($"{_lastInputCommandWithParameters} ");
            }
        }

        /// <summary>
        /// No line break is added; the whole input text is replaced. Null or empty text leaves the
        /// box unchanged.
        /// </summary>
        public void WriteLineInInput(string pText)
        {
            if (string.IsNullOrEmpty(pText)) { return; }
            TextBox_View.Text = pText;
        }

        /// <summary>
        /// Success, Cancel, IncorrectParameter and Failure each write pText with translated words
        /// and fill the bar to 100 in a matching colour; Failure places pText between two
        /// translated words. Nothing and unlisted states write no text and reset the bar to 0. The
        /// text goes to this instance, while the bar that changes is ActiveConsole's.
        /// </summary>
        public void WriteLineInOutput(string pText, ECommandState pCommandState)
        {
            switch (pCommandState)
            {
                case ECommandState.Success:
                    WriteLineInOutput(Messages.JoinWithSeparator(" ", new string[] { pText, Messages.Translate(TranslationStore.ETranslation.Command_Ok) }), Appearance.Console_Text_Ok);
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Ok;
                    ActiveConsole.ProgressBar_View.Value = 100;
                    break;
                case ECommandState.Cancel:
                    WriteLineInOutput(Messages.JoinWithSeparator(" ", new string[] { pText, Messages.Translate(TranslationStore.ETranslation.Command_CancelledByUser) }), Appearance.Console_Text_Warning);
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Warning;
                    ActiveConsole.ProgressBar_View.Value = 100;
                    break;
                case ECommandState.IncorrectParameter:
                    WriteLineInOutput(Messages.JoinWithSeparator(" ", new string[] { pText, Messages.Translate(TranslationStore.ETranslation.Command_IncorrectParameter) }), Appearance.Console_Text_Error);
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Error;
                    ActiveConsole.ProgressBar_View.Value = 100;
                    break;
                case ECommandState.Failure:
                    WriteLineInOutput(Messages.JoinWithSeparator(" ", new string[] { Messages.Translate(TranslationStore.ETranslation.errorEn), pText, Messages.Translate(TranslationStore.ETranslation.command) }), Appearance.Console_Text_Error);
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Error;
                    ActiveConsole.ProgressBar_View.Value = 100;
                    break;
                case ECommandState.Nothing:
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Loading;
                    ActiveConsole.ProgressBar_View.Value = 0;
                    break;
                default:
                    ActiveConsole.ProgressBar_View.Foreground = Appearance.ProgressBar_Loading;
                    ActiveConsole.ProgressBar_View.Value = 0;
                    break;
            }
        }

        public void WriteLineInOutput(string pText)
        {
            WriteLineInOutput(pText, Appearance.Console_Text_Normal);
        }

        /// <summary>
        /// Each call adds its own Paragraph holding one coloured Run, then scrolls so the newest
        /// line is visible. Null or empty text is not written.
        /// </summary>
        public void WriteLineInOutput(string pText, SolidColorBrush pColor)
        {
            if (string.IsNullOrEmpty(pText)) { return; }

            Run run = new Run(pText);

            run.Foreground = pColor;
            Paragraph paragraph = new Paragraph(run);

            paragraph.LineHeight = 3;

            outputBox.Document.Blocks.Add(paragraph);
            scrollViewer.ScrollToBottom();
        }

        public void ClearInput()
        {
            TextBox_View.Text = string.Empty;
        }

        public void ClearOutput()
        {
            outputBox.Document.Blocks.Clear();
        }

        /// <summary>
        /// Returns the token at pIndex in lower case. It returns null when the list is null or
        /// empty, the index is past the end, or the token is empty. Example: ["14", "I"] with index
        /// 1 gives "i".
        /// </summary>
        public string GetParameter(List<string> Parameters, int pIndex = 0)
        {
            if (!Parameters?.Any() ?? true) return null;

            string result = Parameters.ElementAtOrDefault(pIndex);
            if (!string.IsNullOrEmpty(result))
            {
                return result.ToLower();
            }

            return null;
        }

        /// <summary>
        /// Drops the command name and returns the rest: "fontsize 14 i" gives ["14", "i"]. Returns
        /// null when only the command was typed.
        /// </summary>
        public List<string> GetParameters(List<string> pCommandWithParameters)
        {
            if (!pCommandWithParameters.Any() || pCommandWithParameters.Count == 1)
            {
                return null;
            }

            return pCommandWithParameters.GetRange(1, pCommandWithParameters.Count - 1);
        }

        /// <summary>
        /// Writes through ActiveConsole in the dictionary's enumeration order and skips commands
        /// whose Help is null or empty.
        /// </summary>
        public void PrintHelpAllCommands()
        {
            ActiveConsole.WriteLineInOutput("" +
                "--------------------------------------------------\n" +
                "HELP\n" +
                "--------------------------------------------------");

            foreach (var key in _dictionaryCommands?.Keys)
            {
                if (_dictionaryCommands.TryGetValue(key, out AlnoviaCommandWPF alnoviaCommand))
                {
                    if (!string.IsNullOrEmpty(alnoviaCommand.Help))
                    {
                        ActiveConsole.WriteLineInOutput(alnoviaCommand.Help);
                    }
                }
            }

            ActiveConsole.WriteLineInOutput("" +
                "--------------------------------------------------");

        }

        #endregion PUBLIC METHODS

        #region PRIVATE METHODS

        /// <summary>
        /// Loaded can fire more than once (for example on re-parenting), so the handlers below are
        /// detached before they are attached, and each stays attached once.
        /// </summary>
        private void AlnoviaConsoleCommandWPF_Loaded(object sender, RoutedEventArgs e)
        {
            // ProgressBar is assigned only here, so it is null before Loaded.
            ActiveConsole = this;
            ProgressBar = ProgressBar_View;

            // start commands
            AddCommands(new CommandsBasicInitializer());

            UserControl_View.GotFocus -= UserControl_View_GotFocus;
            UserControl_View.GotFocus += UserControl_View_GotFocus;
            TextBox_View.KeyDown -= TextBox_View_KeyDown;
            TextBox_View.KeyDown += TextBox_View_KeyDown;
        }

        /// <summary>
        /// GotFocus is a bubbling routed event, so focus landing on any element inside
        /// UserControl_View makes this console active.
        /// </summary>
        private void UserControl_View_GotFocus(object sender, RoutedEventArgs e)
        {
            ActiveConsole = this;
        }

        /// <summary>
        /// Only Enter is handled. Any exception from parsing or running a command is swallowed,
        /// which also skips the focus, scroll and colour steps after TextBox_Action.
        /// </summary>
        private void TextBox_View_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    Input = TextBox_View.Text;
                    TextBox_Action();
                    TextBox_View.Focus();

                    scrollViewer.ScrollToBottom();

                    TextBox_View.Foreground = Brushes.Gray;
                    TextBox_View.SelectionStart = TextBox_View.Text.Length + 1;
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void TextBox_Action()
        {
            WriteLineInOutput(Input);

            var data = KeyHelper.SplitTags(Input);

            if (!data.Any())
            {
                // nothing to do
                ClearInput();
                WriteLineInOutput(Messages.Translate(TranslationStore.ETranslation.Comando_Desconocido_EscribeAyudaYPulsaEnter));
                return;
            }

            // Lookup is by the first token, which SplitTags has lower-cased, so it is
            // case-sensitive against each command key.
            if (_dictionaryCommands.TryGetValue(data[0], out AlnoviaCommandWPF alnoviaCommand) && alnoviaCommand.CanExecuteFromConsole)
            {
                ClearInput();
                // Reassigned on every run, so a command never sees arguments from its previous
                // call.
                alnoviaCommand.Parameters = GetParameters(data);
                alnoviaCommand.Go();

                // Caching happens after Go returns, so a command that throws is not cached.
                // Example: "fontsize 14 I" stores "fontsize" and the raw line "fontsize 14 I",
                // which rp later restores with a trailing space.
                if (alnoviaCommand.CanRepeatCommand)
                {
                    _lastInputCommand = data[0];
                    _lastInputCommandWithParameters = Input;
                }
            }
            else
            {
                // Reached for unknown names and for commands whose CanExecuteFromConsole is false.
                ClearInput();
                WriteLineInOutput(Messages.Translate(TranslationStore.ETranslation.Comando_Desconocido_EscribeAyudaYPulsaEnter));
                ActiveConsole.ProgressBar_View.Value = 0;
            }
        }

        #endregion PRIVATE METHODS

    }
}
