/*
 * Wraps an action and an optional predicate as a WPF command. CanExecute is true when no predicate
 * was given and otherwise returns the predicate's answer. Both CanExecute and Execute cast the
 * parameter to T first.
 */
using System;
using System.Windows.Input;

namespace Ixdalin.Praesensa.NetworkConfigurator.Gui
{
    /// <summary>
    /// Command that hands its parameter, typed as T, to the given action.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
