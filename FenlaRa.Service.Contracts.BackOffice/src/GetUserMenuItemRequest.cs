/*
 * Request/response pair that fetches one user menu item by Id.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetUserMenuItemRequest : BaseRequest
    {
        public GetUserMenuItemRequest()
            : base()
        {
            // Id starts as Guid.Empty, so the caller must set it.
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    [DataContract]
    public class GetUserMenuItemResponse : BaseResponse
    {
        public GetUserMenuItemResponse()
            : base()
        {
            // The response starts with an empty UserMenuItemInformation instead of null. After
            // deserialization it holds what the message carried.
            UserMenu = new UserMenuItemInformation();
        }

        [DataMember(IsRequired = true)]
        public UserMenuItemInformation UserMenu { get; set; }
    }
}
