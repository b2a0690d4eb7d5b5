/*
 * Keeps one process-wide in-memory list of QbItem entries that is looked up by type and name.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public static class QbItemStore
    {
        private static List<QbItem> _qbItemList;

        static QbItemStore()
        {
            _qbItemList = new List<QbItem>();
        }

        /// <summary>
        /// Returns the first entry whose type matches and whose name is equal case-sensitively, or
        /// null if there is none.
        /// </summary>
        public static QbItem GetItem(QbItemType type, string name)
        {
            var items = from list in _qbItemList where list.QbItemType == type && list.Name == name select list;
            return items.FirstOrDefault();
        }

        public static void AddItem(QbItem item)
        {
            // Entries without a name or a ListID are ignored. A duplicate must match on all three
            // fields, so the same type and name with a new ListID is added, but GetItem still
            // returns the earlier entry.
            if (!string.IsNullOrEmpty(item.Name) && !string.IsNullOrEmpty(item.ListId))
            {
                var itemExists = _qbItemList.Any(i => i.QbItemType == item.QbItemType && i.Name == item.Name && i.ListId == item.ListId);
                if(!itemExists) _qbItemList.Add(item);
            }
        }
    }
}
