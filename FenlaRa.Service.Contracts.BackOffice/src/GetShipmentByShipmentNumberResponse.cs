using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Returns the head of the shipment found.
    /// </summary>
    public class GetShipmentByShipmentNumberResponse : BaseResponse
    {
        public GetShipmentByShipmentNumberResponse()
        {
            // Starts as an empty object rather than null.
            ShipmentHead = new ShipmentHeadInformation();
        }

        [DataMember(IsRequired = true)]
        public ShipmentHeadInformation ShipmentHead { get; set; }
    }
}
