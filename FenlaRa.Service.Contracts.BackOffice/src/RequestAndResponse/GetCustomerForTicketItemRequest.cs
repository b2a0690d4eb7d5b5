/*
 * Asks for the customer tied to one ticket item, whose id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetCustomerForTicketItemRequest : BaseRequest
    {
        public GetCustomerForTicketItemRequest()
        {
            TicketItemId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
    }
}
