/*
 * Session-update request naming one shipment by Id. The constructor fixes the session item type to
 * ShipmentHead, namespace-qualified for the same reason as in GetShipmentForEditRequest.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentRequest : SessionUpdateRequest
    {
        public GetShipmentRequest()
        {
            Id = Guid.Empty;

            SessionItemType = (int)BackOffice.SessionItemType.ShipmentHead;
        }

        [DataMember(IsRequired = true)] public Guid Id { get; set; }
    }
}
