/*
 * Session-update request carrying a shipment's item list together with its id, a MillTicket string
 * and an optional delivery date. The session item type is fixed to ShipmentHead.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveShipmentItemsRequest : SessionUpdateRequest
    {
        public SaveShipmentItemsRequest()
        {
            ShipmentItems = new List<ShipmentItemInformation>();

            // new Guid() yields the same all-zero value as the Guid.Empty used by the other
            // requests.
            ShipmentId = new Guid();

            MillTicket = string.Empty;

            DateDelivered = null;

            SessionItemType = (int)BackOffice.SessionItemType.ShipmentHead;
        }

        [DataMember(IsRequired = true)] public List<ShipmentItemInformation> ShipmentItems { get; set; }

        [DataMember(IsRequired = true)] public Guid ShipmentId { get; set; }

        [DataMember(IsRequired = true)] public string MillTicket { get; set; }

        /// <summary>
        /// IsRequired concerns whether the member is present, so null is still a valid value here
        /// and is the constructor default.
        /// </summary>
        [DataMember(IsRequired = true)] public DateTime? DateDelivered { get; set; }
    }
}
