using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    /// <summary>Bound list of log entries.</summary>
    public class ObservableItemCollection<T> : ObservableCollection<T>
    {
    }
}
