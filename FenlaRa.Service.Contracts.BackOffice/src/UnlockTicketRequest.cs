/*
 * Names one ticket to unlock. TicketId defaults to a fresh random Guid, so the caller sets the
 * real id before sending.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockTicketRequest : BaseRequest
    {
        public UnlockTicketRequest()
        {
            TicketId = Guid.NewGuid();
        }

        [DataMember(IsRequired = true)]
        public Guid TicketId { get; set; }
    }
}
