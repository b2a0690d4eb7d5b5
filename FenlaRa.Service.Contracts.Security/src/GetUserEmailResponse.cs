/*
 * Returns one email address. The constructor leaves EmailAddress null, so an unset response sends
 * a null string.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUserEmailResponse : BaseResponse
    {
        public GetUserEmailResponse()
        {
        }
        [DataMember(IsRequired = true)]
        public string EmailAddress { get; set; }
    }

}
