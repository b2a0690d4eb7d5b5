/*
 * Response contract returning a list of ShipmentViewerInformation entries. The constructor creates
 * the list empty, so an unfilled response holds an empty list instead of null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentLinesForViewerResponse : BaseResponse
    {
        public GetShipmentLinesForViewerResponse()
        {
            Shipments = new List<ShipmentViewerInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentViewerInformation> Shipments { get; set; }
    }
}
