/*
 * Session-update request carrying a ShipmentHeadInformation to save and a VoidExistingTicket flag
 * that defaults to false. The session item type is fixed to ShipmentHead, as in the other shipment
 * session requests.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveShipmentRequest : SessionUpdateRequest
    {
        public SaveShipmentRequest()
        {
            Shipment = new ShipmentHeadInformation();

            VoidExistingTicket = false;

            SessionItemType = (int)BackOffice.SessionItemType.ShipmentHead;
        }

        [DataMember(IsRequired = true)] public ShipmentHeadInformation Shipment { get; set; }

        [DataMember(IsRequired = true)] public bool VoidExistingTicket { get; set; }
    }
}
