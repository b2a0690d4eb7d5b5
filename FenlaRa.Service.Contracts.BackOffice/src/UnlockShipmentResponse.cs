using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Returns the shipment's ItemLockEnum result. With no constructor, it keeps the enum's default
    /// value until the service sets it.
    /// </summary>
    public class UnlockShipmentResponse : BaseResponse
    {
        /// <summary>
        /// Gets/Sets the item's lock enumeration.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum ShipmentLockEnum { get; set; }
    }
}
