/*
 * Keeps two static read-only observable collections, created once for the type and shared by every
 * caller.
 */
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public static class InventoryMovementObject
    {
        public static readonly ObservableCollection<InventoryAdjustmentsEditViewModel> ViewModelCollection = new ObservableCollection<InventoryAdjustmentsEditViewModel>();
        public static readonly ObservableCollection<InventoryMultipleMovementViewModel> MultipleViewModelCollection = new ObservableCollection<InventoryMultipleMovementViewModel>();
    }
}
