/*
 * Adapts an Action to ICommand; Execute ignores its parameter.
 */
using System;
using System.Windows.Input;

namespace DalnoRel.ViewModel
{
    /// <summary>
    /// A command that runs an action.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action action;

        public RelayCommand(Action action)
        {
            this.action = action;
        }

        /// <summary>
        /// Handlers are discarded: CanExecute is always true, so nothing ever needs raising.
        /// </summary>
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => action();
    }
}
