/*
 * Requests the user list; ForDispatch is its only member and is sent as false unless the caller
 * sets it.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.Security
{
    public class GetUsersRequest : BaseRequest
    {
        public GetUsersRequest()
        {
            this.ForDispatch = false;
        }
        [DataMember(IsRequired = true)]
        public bool ForDispatch { get; set; }
    }
}
