/*
 * Response contract returning one shipment's head data. The constructor creates an empty
 * ShipmentHeadInformation, so Shipment is not null on a new instance.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetShipmentResponse : BaseResponse
    {
        public GetShipmentResponse()
        {
            Shipment = new ShipmentHeadInformation();
        }

        [DataMember(IsRequired = true)] public ShipmentHeadInformation Shipment { get; set; }
    }
}
