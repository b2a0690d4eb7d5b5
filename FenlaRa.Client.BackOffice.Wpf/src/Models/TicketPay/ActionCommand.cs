using System;
using System.Windows.Input;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// Command that hands its parameter, such as the event arguments of a bound event, to an action.
    /// </summary>
    public class ActionCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public ActionCommand(Action<T> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
