/*
 * Same shape as the by-booking response: a list of ShipmentListInformation rows, created empty by
 * the constructor so it is not null on a new instance.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByContainerResponse : BaseResponse
    {
        public GetShipmentsByContainerResponse()
        {
            Shipments = new List<ShipmentListInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentListInformation> Shipments { get; set; }
    }
}
