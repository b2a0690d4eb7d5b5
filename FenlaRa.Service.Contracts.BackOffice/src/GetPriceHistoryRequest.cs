/*
 * Request message carrying three required Guids, CommodityId, CustomerId and CurrentTicketId; the
 * constructor sets each to Guid.Empty, which is what the request sends for any of them the caller
 * leaves unassigned.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPriceHistoryRequest : BaseRequest
    {
        public GetPriceHistoryRequest() :
            base()
        {
            CustomerId = Guid.Empty;
            CommodityId = Guid.Empty;
            CurrentTicketId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CurrentTicketId { get; set; }
    }
}
