/*
 * Contract pair for fetching default ticket items for one yard: the request names the yard by
 * YardId, and the response returns the items as LineItemInformation entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetDefaultTicketItemsRequest : BaseRequest
    {
        public GetDefaultTicketItemsRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class GetDefaultTicketItemsResponse : BaseResponse
    {
        public GetDefaultTicketItemsResponse()
        {
            // Empty, not null, so a response built with new can be enumerated even when no items
            // are added.
            ItemList = new List<LineItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LineItemInformation> ItemList { get; set; }
    }
}
