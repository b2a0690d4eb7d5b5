/*
 * Response carrying a shipment's head data plus who holds its lock and on which workstation. The
 * constructor starts in ItemIsNotLocked with both lock-holder strings null.
 * CheckShipmentLockResponse starts the same kind of fields at string.Empty instead, so code
 * reading both responses should handle null and empty alike.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentForEditResponse : BaseResponse
    {
        public GetShipmentForEditResponse()
        {
            Shipment = new ShipmentHeadInformation();

            ShipmentLockEnum = ItemLockEnum.ItemIsNotLocked;

            ShipmentLockedBy = null;

            ShipmentLockedOnWorkstation = null;
        }

        [DataMember(IsRequired = true)] public ShipmentHeadInformation Shipment { get; set; }

        [DataMember(IsRequired = true)] public string ShipmentLockedBy { get; set; }

        [DataMember(IsRequired = true)] public string ShipmentLockedOnWorkstation { get; set; }

        [DataMember(IsRequired = true)] public ItemLockEnum ShipmentLockEnum { get; set; }
    }
}
