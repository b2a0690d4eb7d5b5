using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Use to update the freight cost of a shipment head.
    /// </summary>
    public class UpdateShipmentHeadFreightCostRequest : BaseRequest
    {
        /// <summary>
        /// The id starts empty and the cost at zero; neither member is required on the wire.
        /// </summary>
        public UpdateShipmentHeadFreightCostRequest()
        {
            ShipmentHeadId = Guid.Empty;
            FreightCost = 0;
        }

        /// <summary>
        /// ShipmentHeadId
        /// </summary>
        [DataMember]
        public Guid ShipmentHeadId { get; set; }

        /// <summary>
        /// FreightCost
        /// </summary>
        [DataMember]
        public decimal FreightCost { get; set; }
    }
}
