/*
 * View model exposing one TouchActions collection that is created once and never replaced, so
 * views bound to it see items added or removed in place.
 */
using System.Collections.ObjectModel;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public class TouchActionViewModel : IdentifiableViewModel
    {
        private readonly ObservableCollection<TouchViewAction> _touchActions = new ObservableCollection<TouchViewAction>();

        public ObservableCollection<TouchViewAction> TouchActions
        {
            get { return _touchActions; }
        }
    }
}
