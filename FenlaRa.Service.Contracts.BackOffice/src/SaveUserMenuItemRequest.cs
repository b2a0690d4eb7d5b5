/*
 * Request/response pair that sends one user menu item to be saved. The response adds nothing.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveUserMenuItemRequest : BaseRequest
    {
        public SaveUserMenuItemRequest()
            : base()
        {
            // The request starts with an empty UserMenuItemInformation instead of null.
            UserMenu = new UserMenuItemInformation();
        }

        [DataMember(IsRequired = true)]
        public UserMenuItemInformation UserMenu { get; set; }
    }

    [DataContract]
    public class SaveUserMenuItemResponse : BaseResponse
    {
        public SaveUserMenuItemResponse()
            : base()
        {
        }
    }
}
