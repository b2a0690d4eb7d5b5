/*
 * Asks for special pricing of one commodity for one customer at a given Net amount, with a
 * QuotesApplied flag and an optional purchase order. The ids start as Guid.Empty, Net as zero and
 * QuotesApplied as false.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketSpecialPricingRequest : BaseRequest
    {
        public GetTicketSpecialPricingRequest()
            : base()
        {
            CustomerId = Guid.Empty;
            CommodityId = Guid.Empty;
            Net = Decimal.Zero;
            QuotesApplied = false;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal Net { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean QuotesApplied { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts null. The property is nullable while
        /// marked required, so null is the value a caller sends when it names no purchase order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? PurchaseOrderId { get; set; }
    }
}
