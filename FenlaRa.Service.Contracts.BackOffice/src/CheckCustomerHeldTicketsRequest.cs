/*
 * Asks how many tickets a customer has at a yard in a given ticket status.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerHeldTicketsRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid CustomerId { get; set; }

        [DataMember( IsRequired = true )]
        public TicketHeaderStatus TicketStatus { get; set; }

        [DataMember( IsRequired = true )]
        public Guid YardId { get; set; }

        public CheckCustomerHeldTicketsRequest()
        {
            this.CustomerId = Guid.Empty;
            this.YardId = Guid.Empty;
            // Hold is the default status, so a request that sets only the customer and yard asks
            // about held tickets. CustomerId and YardId stay Guid.Empty until set.
            this.TicketStatus = TicketHeaderStatus.Hold;
        }
    }
}
