/*
 * Adds a sequence to an observable collection one item at a time, so each item raises its own
 * change notification.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public static class ObservableCollectionHelper
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
                collection.Add(item);
        }
    }
}
