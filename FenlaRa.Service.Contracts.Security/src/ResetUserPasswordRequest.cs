/*
 * Carries old and new password strings plus a ForceReset flag. ForceReset has a plain DataMember,
 * so unlike the two passwords a message may omit it, and it then reads false.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.Security
{
    public class ResetUserPasswordRequest : BaseRequest
    {
        public ResetUserPasswordRequest()
        {
            this.ForceReset = false;
            this.OldPassword = string.Empty;
            this.NewPassword = string.Empty;
        }
        [DataMember]
        public bool ForceReset { get; set; }
        [DataMember(IsRequired=true)]
        public string OldPassword { get; set; }
        [DataMember(IsRequired = true)]
         public string NewPassword { get; set; }
    }

}
