/*
 * Response contract returning ShipmentListInformation rows, the same row type as the booking and
 * container responses. The list is created empty by the constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByStatusResponse : BaseResponse
    {
        public GetShipmentsByStatusResponse()
        {
            Shipments = new List<ShipmentListInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentListInformation> Shipments { get; set; }
    }
}
