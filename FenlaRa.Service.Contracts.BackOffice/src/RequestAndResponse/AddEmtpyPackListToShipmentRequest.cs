using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains data to add an empty pack list to a shipment
    /// </summary>
    public class AddEmtpyPackListToShipmentRequest : BaseRequest
    {
        /// <summary>
        /// All ids start empty so the required members are always sent.
        /// </summary>
        public AddEmtpyPackListToShipmentRequest()
        {
            ContractHeadId = Guid.Empty;
            ShipmentHeadId = Guid.Empty;
            YardId = Guid.Empty;
        }

        /// <summary>
        /// ContractHeadId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        /// <summary>
        /// ShipmentHeadId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        /// <summary>
        /// YardId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
