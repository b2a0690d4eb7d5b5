/*
 * Response contract returning shipments as ShipmentListInformation rows. The constructor creates
 * the list empty, so an unfilled response serializes an empty list rather than null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByBookingResponse : BaseResponse
    {
        public GetShipmentsByBookingResponse()
        {
            Shipments = new List<ShipmentListInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentListInformation> Shipments { get; set; }
    }
}
