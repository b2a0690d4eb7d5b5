/*
 * Request selecting pack lists by one required ShipmentId Guid, which the constructor starts at
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetPackListsByShipmentRequest : BaseRequest
    {
        public GetPackListsByShipmentRequest()
        {
            ShipmentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentId { get; set; }
    }
}
