/*
 * Wraps a parameterless action as a WPF command that can always run, ignores the command parameter
 * and never raises CanExecuteChanged.
 */
using System;
using System.Windows.Input;

namespace EquitySipPlugin
{
    public class RelayCommand : ICommand
    {
        private readonly Action _action;

        public RelayCommand(Action action)
        {
            _action = action;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action();
    }
}
