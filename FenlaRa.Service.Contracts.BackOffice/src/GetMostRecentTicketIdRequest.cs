/*
 * Asks for the most recent ticket id at a yard. YardId starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMostRecentTicketIdRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid YardId { get; set; }

        public GetMostRecentTicketIdRequest()
        {
            this.YardId = Guid.Empty;
        }
    }
}
