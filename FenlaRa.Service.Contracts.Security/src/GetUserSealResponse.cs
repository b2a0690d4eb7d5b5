/*
 * Returns the seal as raw bytes. UserSeal starts null, so callers should check for null before
 * reading it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserSealResponse : BaseResponse
    {
        public GetUserSealResponse()
        {
            this.UserSeal = null;
        }
        [DataMember(IsRequired = true)]
        public byte[] UserSeal { get; set; }
    }

}
