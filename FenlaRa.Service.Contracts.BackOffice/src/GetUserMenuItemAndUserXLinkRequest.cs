/*
 * Request/response pair that fetches one UserMenuItemAndUserXLinkInformation record by Id.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetUserMenuItemAndUserXLinkRequest : BaseRequest
    {
        public GetUserMenuItemAndUserXLinkRequest()
            : base()
        {
            // Id starts as Guid.Empty, so the caller must set it.
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    [DataContract]
    public class GetUserMenuItemAndUserXLinkResponse : BaseResponse
    {
        public GetUserMenuItemAndUserXLinkResponse()
            : base()
        {
            // The response starts with an empty information object instead of null. After
            // deserialization it holds what the message carried.
            UserMenuItemAndUserXLink = new UserMenuItemAndUserXLinkInformation();
        }

        [DataMember(IsRequired = true)]
        public UserMenuItemAndUserXLinkInformation UserMenuItemAndUserXLink { get; set; }
    }
}
