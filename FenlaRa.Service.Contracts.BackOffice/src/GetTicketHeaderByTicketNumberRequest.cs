/*
 * Looks up a ticket header by its ticket number string within one yard id.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketHeaderByTicketNumberRequest : BaseRequest
    {
        public GetTicketHeaderByTicketNumberRequest()
        {
            // Both start at empty values, an empty string and Guid.Empty, rather than null.
            TicketNumber = string.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
