/*
 * Request/response pair that sends one UserMenuItemAndUserXLinkInformation record to be saved. The
 * response adds nothing.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveUserMenuItemAndUserXLinkRequest : BaseRequest
    {
        public SaveUserMenuItemAndUserXLinkRequest()
            : base()
        {
            // The request starts with an empty information object instead of null.
            UserMenuItemAndUserXLink = new UserMenuItemAndUserXLinkInformation();
        }

        [DataMember(IsRequired = true)]
        public UserMenuItemAndUserXLinkInformation UserMenuItemAndUserXLink { get; set; }
    }

    [DataContract]
    public class SaveUserMenuItemAndUserXLinkResponse : BaseResponse
    {
        public SaveUserMenuItemAndUserXLinkResponse()
            : base()
        {
        }
    }
}
