/*
 * Pairs a QuickBooks item type and name with the ListID they resolve to.
 */
using FenlaRa.GeneralLedger.Quickbooks;

namespace FenlaRa.GeneralLedger.Quickbooks.Transfer.Objects
{
    public class QbItem
    {
        public QbItemType QbItemType { get; set; }
        public string Name { get; set; }
        public string ListId { get; set; }
    }
}
