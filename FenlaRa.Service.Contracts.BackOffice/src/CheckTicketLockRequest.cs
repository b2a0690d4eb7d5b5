/*
 * Carries the ticket id and a time limit for a lock check. The constructor fills both, so neither
 * is left at its zero value: TicketId gets a new random Guid and TimeLimit gets 4.00, whose unit
 * is not given here.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckTicketLockRequest : BaseRequest
    {
        public CheckTicketLockRequest()
        {
            TicketId = Guid.NewGuid();
            TimeLimit = 4.00;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketId { get; set; }

        [DataMember(IsRequired = true)]
        public double TimeLimit { get; set; }
    }
}
