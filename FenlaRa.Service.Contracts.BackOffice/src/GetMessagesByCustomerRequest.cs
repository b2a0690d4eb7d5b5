/*
 * Asks for a customer's messages for a ticket date, sending the OnCashier and OnScale flags with
 * the request. CustomerId starts as Guid.Empty and both flags start false.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessagesByCustomerRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public Guid CustomerId { get; set; }

        [DataMember( IsRequired = true )]
        public bool OnCashier { get; set; }

        [DataMember( IsRequired = true )]
        public bool OnScale { get; set; }

        [DataMember( IsRequired = true )]
        public DateTime TicketDate { get; set; }

        public GetMessagesByCustomerRequest()
        {
            this.CustomerId = Guid.Empty;
            // TicketDate is set from DateHelper.Now() at construction, so a request sent later
            // still carries the time it was built, not the time it is sent.
            this.TicketDate = DateHelper.Now();
            this.OnCashier = false;
            this.OnScale = false;
        }
    }
}
