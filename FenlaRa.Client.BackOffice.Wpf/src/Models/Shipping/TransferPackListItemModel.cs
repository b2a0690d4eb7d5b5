/*
 * Adds two settable Guid identifiers to the inherited pack list item data.
 */
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class TransferPackListItemModel : PackListItemDataModel
    {
        public Guid TransferPackListHeadId { get; set; }
        public Guid TransferSentItemId { get; set; }
        

    }
}
