/*
 * Session-update request naming one shipment to load for editing. LockShipment defaults to false,
 * and the session item type is fixed to ShipmentHead.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentForEditRequest : SessionUpdateRequest
    {
        public GetShipmentForEditRequest()
        {
            ShipmentId = Guid.Empty;

            LockShipment = false;

            // Qualified with BackOffice because the inherited numeric property of the same name
            // would otherwise be found first, and it has no ShipmentHead member.
            SessionItemType = (int)BackOffice.SessionItemType.ShipmentHead;
        }

        [DataMember(IsRequired = true)] public bool LockShipment { get; set; }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }
    }
}
