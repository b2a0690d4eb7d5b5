/*
 * Request listing the ticket ids to void; the constructor starts the list empty, so a request
 * built in code never sends a null list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VoidRelatedTicketsRequest : BaseRequest
    {
        public VoidRelatedTicketsRequest()
        {
            TicketIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> TicketIds { get; set; }
    }
}
