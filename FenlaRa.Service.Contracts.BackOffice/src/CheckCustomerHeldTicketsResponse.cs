/*
 * Returns a ticket count that starts at zero until the service sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CheckCustomerHeldTicketsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public int TicketCount { get; set; }

        public CheckCustomerHeldTicketsResponse()
        {
            this.TicketCount = 0;
        }
    }
}
