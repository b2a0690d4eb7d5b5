/*
 * Returns a single ticket id, which stays Guid.Empty unless the service fills it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMostRecentTicketIdResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public Guid TicketId { get; set; }

        public GetMostRecentTicketIdResponse()
        {
            this.TicketId = Guid.Empty;
        }
    }
}
