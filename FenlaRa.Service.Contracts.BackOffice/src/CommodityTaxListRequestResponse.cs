/*
 * Asks for the tax lines that apply to one commodity, for one customer, at a given price, and
 * returns them as TicketItemTaxInformation entries. The request starts with empty ids and a zero
 * price, and the response starts with an empty list.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
#region references
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
#endregion

    //---------------------------------
    // GET COMMODITY TAX LIST
    //---------------------------------
    public class GetCommodityTaxListRequest : BaseRequest
    {
        /// <summary>
        /// Price is a decimal starting at 0M. While both ids are still Guid.Empty, a request sent
        /// unchanged names no commodity and no customer.
        /// </summary>
        public GetCommodityTaxListRequest() { CommodityId = Guid.Empty; CustomerId = Guid.Empty; Price = 0M; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
    }

    public class GetCommodityTaxListResponse : BaseResponse
    {
        public GetCommodityTaxListResponse() { LineItemTaxList = new List<TicketItemTaxInformation>(); }

        [DataMember(IsRequired = true)]
        public List<TicketItemTaxInformation> LineItemTaxList { get; set; }
    }
}
