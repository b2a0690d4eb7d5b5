/*
 * Request contract carrying one required container id, which the constructor starts at Guid.Empty,
 * for the shipments-by-container call.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentsByContainerRequest : BaseRequest
    {
        public GetShipmentsByContainerRequest()
        {
            ContainerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid ContainerId { get; set; }
    }
}
