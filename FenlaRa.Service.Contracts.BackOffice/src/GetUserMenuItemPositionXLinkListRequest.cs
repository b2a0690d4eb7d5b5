/*
 * Request message with no members of its own, only those inherited from BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetUserMenuItemPositionXLinkListRequest : BaseRequest
    {
        public GetUserMenuItemPositionXLinkListRequest()
            : base()
        {
        }
    }
}
