/*
 * Request contract carrying a container id, a decimal ContainerWeight starting at 0, and a
 * ClearExistingShipments flag starting false. It also carries a ShipmentId that, unlike
 * ContainerId, is nullable and left null by default.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateShipmentContainerRequest : BaseRequest
    {
        public UpdateShipmentContainerRequest()
        {
            ShipmentId = null;

            ContainerId = Guid.Empty;

            ContainerWeight = 0.0M;

            ClearExistingShipments = false;
        }

        [DataMember(IsRequired = true)] public bool ClearExistingShipments { get; set; }

        [DataMember(IsRequired = true)] public Guid ContainerId { get; set; }

        [DataMember(IsRequired = true)] public decimal ContainerWeight { get; set; }

        /// <summary>
        /// Required yet nullable: the member must be present, but null is a permitted value.
        /// </summary>
        [DataMember(IsRequired = true)] public Guid? ShipmentId { get; set; }
    }
}
