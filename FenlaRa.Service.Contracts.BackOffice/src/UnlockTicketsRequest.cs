/*
 * Names several tickets to unlock by Guid. The list is created empty, so an untouched request
 * sends an empty list rather than null.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockTicketsRequest : BaseRequest
    {
        public UnlockTicketsRequest()
        {
            TicketIds = new List<Guid>();
        }
        
        [DataMember(IsRequired = true)]
        public List<Guid> TicketIds { get; set; }
    }
}
