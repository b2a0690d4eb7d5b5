/*
 * Implements a minimal ICommand that runs a delegate, optionally gated by a predicate, and carries
 * a caption for display. CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so
 * bound controls re-query CanExecute whenever WPF suggests it, rather than the command raising the
 * event itself.
 */
using System;
using System.Windows.Input;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class ViewActionLite : ICommand
    {
        private Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public ViewActionLite(Action<object> execute, Predicate<object> canExecute = null, string text = "")
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
            Caption = text;
        }

        public string Caption { get; set; }

        public bool CanExecute(object parameter)
        {
            // With no predicate supplied, the command is always enabled.
            return _canExecute == null || _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
