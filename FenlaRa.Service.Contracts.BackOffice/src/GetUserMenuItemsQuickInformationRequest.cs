/*
 * Request/response pair for listing user menu items in quick form. The request carries nothing
 * beyond BaseRequest.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetUserMenuItemsQuickInformationRequest : BaseRequest
    {
        public GetUserMenuItemsQuickInformationRequest()
            : base()
        {
        }
    }

    [DataContract]
    public class GetUserMenuItemsQuickInformationResponse : BaseResponse
    {
        public GetUserMenuItemsQuickInformationResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code. A
            // deserialized response holds what the message carried, since constructors are
            // skipped.
            UserMenuItems = new List<UserMenuQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserMenuQuickInformation> UserMenuItems { get; set; }
    }
}
