/*
 * Contract for types that expose an observable collection of touch view actions.
 */
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public interface IHaveTouchActions
    {
        ObservableCollection<TouchViewAction> TouchActions { get; }
    }
}
