/*
 * Asks for one ticket by Id, with flags to lock it, include voided line items and include item
 * logs.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketRequest : SessionUpdateRequest
    {
        public GetTicketRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The booleans default to false, so each option is off unless it is set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool LockTicket { get; set; }

        [DataMember(IsRequired = true)]
        public bool GetVoidedLineItems { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeItemLogs { get; set; }
    }
}
