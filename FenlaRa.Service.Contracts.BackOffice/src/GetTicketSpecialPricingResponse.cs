/*
 * Returns a price with its unit of measure id and code, a list name, an override flag, line item
 * taxes, a price type and a description. It also returns optional quote commodity and purchase
 * order item ids, each with an available weight.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketSpecialPricingResponse : BaseResponse
    {
        public GetTicketSpecialPricingResponse()
            : base()
        {
            Price = 0m;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasureCode = String.Empty;
            OverridePrice = false;
            ListName = String.Empty;
            LineItemTaxList = new List<TicketItemTaxInformation>();
            // The four nullable members are not set in this constructor, so each stays null unless
            // the service fills it. Every other member gets a non-null starting value, including
            // an empty tax list.
            this.PriceType = 0;
            Description = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<TicketItemTaxInformation> LineItemTaxList { get; set; }

        [DataMember(IsRequired = true)]
        public String ListName { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean OverridePrice { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public String UnitOfMeasureCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? QuoteCommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal? AvailableQuoteWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PurchaseOrderItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Decimal? AvailablePurchaseOrderWeight { get; set; }

        /// <summary>
        /// PriceType and Description use a plain DataMember without IsRequired. Every other member
        /// of this class is marked required.
        /// </summary>
        [DataMember]
        public int PriceType { get; set; }

        [DataMember]
        public String Description { get; set; }
    }
}
