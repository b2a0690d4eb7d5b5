/*
 * Holds a single static, shared collection of inventory correction list view models for the whole
 * application.
 */
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public static class InventoryCorrectionObject
    {
        public static readonly ObservableCollection<InventoryCorrectionListViewModel> ViewModelCollection = new ObservableCollection<InventoryCorrectionListViewModel>();
    }
}
