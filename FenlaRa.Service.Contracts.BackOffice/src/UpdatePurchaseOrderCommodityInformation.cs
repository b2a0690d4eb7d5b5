/*
 * Plain public-field holder, with no serialization attributes, describing a change to a ticket
 * item's purchase order commodity link. It holds the new commodity, weight and scale unit, their
 * previous values, and an update type. The three Old fields start null, while the new weight
 * starts at 0 and the unit empty. UpdateType starts as AddWeight.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdatePurchaseOrderCommodityInformation
    {
        public UpdatePurchaseOrderCommodityInformation()
        {
            this.TicketItemId = Guid.Empty;
            this.PurchaseOrderCommodityId = Guid.Empty;
            this.OldPurchaseOrderCommodityId = null;
            this.TicketItemWeight = 0;
            this.TicketItemScaleUom = string.Empty;
            this.OldTicketItemScaleUom = null;
            this.OldTicketItemWeight = null;
            this.UpdateType = QuoteCommodityUpdateType.AddWeight;
        }

        public System.Guid TicketItemId;
        public System.Guid PurchaseOrderCommodityId;
        public System.Guid? OldPurchaseOrderCommodityId;
        public decimal TicketItemWeight;
        public string TicketItemScaleUom;
        public decimal? OldTicketItemWeight;
        public string OldTicketItemScaleUom;
        public QuoteCommodityUpdateType UpdateType;
    }
}
