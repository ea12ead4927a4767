/*
 * Console command that sets the font size of the active console's input box, output area or both.
 * SetParameters stores the size and the target from the typed arguments in fields. Execute then
 * clamps the size and applies it through ActiveConsole.
 */
using System.Collections.Generic;
using GalneRa.Constants;

namespace LanriRen.AlnoviaConsoles.AlnoviaConsoleCommandWPF.AlnoviaCommandsWPF
{
    public class FontSize : AlnoviaCommandWPF
    {
        public override string Name => "fontsize";

        #region PRIVATE / PROTECTED FIELDS

        /// <summary>
        /// These fields live on the one registered instance, so their values carry over from one
        /// run to the next.
        /// </summary>
        private int _inputValue = 12;
        private FontSizeTarget ConsoleToAct = FontSizeTarget.Both;

        #endregion PRIVATE / PROTECTED FIELDS

        private enum FontSizeTarget
        {
            Input,
            Output,
            Both
        }

        /// <summary>
        /// Clamps the size to 10..100 before applying it: 5 becomes 10, 250 becomes 100, and 40
        /// stays 40.
        /// </summary>
        public override ECommandState Execute()
        {
            base.Execute();

            // limits
            _inputValue = _inputValue < 10 ? 10 : _inputValue > 100 ? 100 : _inputValue;

            switch (ConsoleToAct)
            {
                case FontSizeTarget.Input:
                    { AlnoviaConsoleCommandWPF.ActiveConsole.ConsoleFontSizeInput = _inputValue; return ECommandState.Success; }
                case FontSizeTarget.Output:
                    { AlnoviaConsoleCommandWPF.ActiveConsole.ConsoleFontSizeOutput = _inputValue; return ECommandState.Success; }
                case FontSizeTarget.Both:
                    {
                        AlnoviaConsoleCommandWPF.ActiveConsole.ConsoleFontSizeInput = _inputValue;
                        AlnoviaConsoleCommandWPF.ActiveConsole.ConsoleFontSizeOutput = _inputValue;
                        return ECommandState.Success;
                    }
                default:
                    return ECommandState.Nothing;
            }
        }

        protected override void SetParameters()
        {
            base.SetParameters();

            // When only "fontsize" is typed, Parameters is null and this block is skipped, so the
            // size and target from the previous run are reused.
            if (Parameters is List<string> textParameters)
            {
                string paramValue = AlnoviaConsoleCommandWPF.ActiveConsole.GetParameter(textParameters, 0);
                string param2 = AlnoviaConsoleCommandWPF.ActiveConsole.GetParameter(textParameters, 1);

                // 12 is passed as the fallback for a missing or unparsable first argument.
                _inputValue = IntParser.ParseIntOrDefault(paramValue, 12);

                // GetParameter lower-cases its result, so "I" and "i" both select the input box.
                // Any other second argument, or none at all, targets both.
                switch (param2)
                {
                    case "i":
                        ConsoleToAct = FontSizeTarget.Input;
                        break;
                    case "o":
                        ConsoleToAct = FontSizeTarget.Output;
                        break;
                    default:
                        ConsoleToAct = FontSizeTarget.Both;
                        break;
                }
            }
        }
    }
}
