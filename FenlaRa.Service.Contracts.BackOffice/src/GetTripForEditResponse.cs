/*
 * Response contract returning the trip plus who holds its lock, on which workstation, and the lock
 * state as an ItemLockEnum.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTripForEditResponse : RequestAndResponse.BaseResponse
    {
        public GetTripForEditResponse()
        {
            // Only Trip is created here; LockedBy and LockedOnWorkstation stay null until set.
            this.Trip = new DispatchTripInformation();     
        }

        [DataMember( IsRequired = true )]
        public DispatchTripInformation Trip { get; set; }

        [DataMember( IsRequired = true )]
        public string LockedBy { get; set; }

        [DataMember( IsRequired = true )]
        public string LockedOnWorkstation { get; set; }

        [DataMember( IsRequired = true )]
        public ItemLockEnum ItemLockEnum { get; set; }
    }
}
