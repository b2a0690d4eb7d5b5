/*
 * Response contract returning one DispatchTripInformation, created in the constructor so a fresh
 * response has a non-null Trip.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripResponse : RequestAndResponse.BaseResponse
    {
        public GetTripResponse()
        {
            this.Trip = new DispatchTripInformation();
        }

        [DataMember(IsRequired = true)]
        public DispatchTripInformation Trip { get; set; }
    }
}
