/*
 * Response carrying two flags, VehicleExist and VehicleAdded, each false unless set before the
 * response is sent.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateCustomerVehicleFromBuyResponse : BaseResponse
    {
        [DataMember(IsRequired = true)]
        public bool VehicleExist { get; set; }

        [DataMember(IsRequired = true)]
        public bool VehicleAdded { get; set; }
    }
}
