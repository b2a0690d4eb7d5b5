/*
 * Returns basic ticket head records. The property is typed as ICollection, so any collection can
 * be assigned, though the constructor starts it as an empty List.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetTicketsAssignableToShipmentResponse : BaseResponse
    {
        public GetTicketsAssignableToShipmentResponse()
        {
            TicketHeadCollection = new List<BasicTicketHeadInformation>();
        }

        [DataMember(IsRequired = true)]
        public ICollection<BasicTicketHeadInformation> TicketHeadCollection { get; set; }
    }
}
