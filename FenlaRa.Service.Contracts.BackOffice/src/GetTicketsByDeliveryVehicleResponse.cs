/*
 * Response contract that returns a list of TicketDeliveryVehicleInformation items on top of what
 * BaseResponse carries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetTicketsByDeliveryVehicleResponse : BaseResponse
    {
        public GetTicketsByDeliveryVehicleResponse()
        {
            // The list starts empty, not null, so code building a response can add tickets
            // directly.
            Tickets = new List<TicketDeliveryVehicleInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<TicketDeliveryVehicleInformation> Tickets { get; set; }
    }
}
