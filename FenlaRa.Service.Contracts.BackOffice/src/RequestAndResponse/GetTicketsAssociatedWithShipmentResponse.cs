/*
 * Response returning the tickets tied to a shipment as BasicTicketHeadInformation items.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetTicketsAssociatedWithShipmentResponse : BaseResponse
    {
        public GetTicketsAssociatedWithShipmentResponse()
        {
            // The property is typed ICollection but starts as a List, so readers should rely only
            // on ICollection members because a caller may assign another collection type.
            TicketHeadCollection = new List<BasicTicketHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public ICollection<BasicTicketHeadInformation> TicketHeadCollection { get; set; }
    }
}
