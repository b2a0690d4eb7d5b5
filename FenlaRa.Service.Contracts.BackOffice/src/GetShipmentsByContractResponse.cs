/*
 * Unlike the booking, container and status responses, this one lists ShipmentHeadInformation
 * objects rather than ShipmentListInformation rows. The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByContractResponse : BaseResponse
    {
        public GetShipmentsByContractResponse()
        {
            Shipments = new List<ShipmentHeadInformation>();
        }

        [DataMember(IsRequired = true)] public List<ShipmentHeadInformation> Shipments { get; set; }
    }
}
