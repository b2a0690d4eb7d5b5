using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Looks up one shipment by its number within a yard.
    /// </summary>
    public class GetShipmentByShipmentNumberRequest : BaseRequest
    {
        public GetShipmentByShipmentNumberRequest()
        {
            // Both start empty, so the caller must set the number and the yard.
            ShipmentNumber = string.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public string ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
