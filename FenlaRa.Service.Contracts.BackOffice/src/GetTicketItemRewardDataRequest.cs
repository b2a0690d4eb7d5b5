/*
 * Asks for reward data for one customer across a list of item ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketItemRewardDataRequest : BaseRequest
    {
        public GetTicketItemRewardDataRequest()
        {
            CustomerId = Guid.Empty;
            // Starts as an empty list, so ids can be added straight away.
            ItemIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> ItemIds { get; set; }
    }
}
