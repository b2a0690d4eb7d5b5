/*
 * Response contract adding one required integer count to the BaseResponse members; the constructor
 * starts that count at zero.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetHeldShipmentCountResponse : BaseResponse
    {
        public GetHeldShipmentCountResponse()
        {
            HeldShipmentCount = 0;
        }

        [DataMember(IsRequired = true)] public int HeldShipmentCount { get; set; }
    }
}
