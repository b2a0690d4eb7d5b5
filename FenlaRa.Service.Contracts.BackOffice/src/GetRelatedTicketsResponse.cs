/*
 * Returns related tickets only as ids, so no ticket details come back here. The list starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetRelatedTicketsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<Guid> RelatedTickets { get; set; }

        public GetRelatedTicketsResponse()
        {
            this.RelatedTickets = new List<Guid>();
        }
    }
}
