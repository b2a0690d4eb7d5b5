/*
 * Response contract returning one trip in list form as DispatchTripListInformation.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripQuickListResponse : BaseResponse
    {
        public GetTripQuickListResponse()
            : base()
        {
            // Created up front so a fresh response has a non-null Trip.
            this.Trip = new DispatchTripListInformation();
        }

        [DataMember( IsRequired = true )]
        public DispatchTripListInformation Trip { get; set; }
    }
}
