/*
 * Request and response for fetching one user menu item position cross-link by Id. The response
 * holds a single UserMenuItemPositionXLinkInformation, created in the constructor so it starts
 * non-null.
 */
using System;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Get Menu For Role

    public class GetUserMenuItemPositionXLinkRequest : BaseRequest {
        public GetUserMenuItemPositionXLinkRequest() {
            Id = Guid.Empty;
        }

		[DataMember(IsRequired=true)]
        public Guid Id { get; set; }
    }

    public class GetUserMenuItemRoleXLinkResponse : BaseResponse {
        public GetUserMenuItemRoleXLinkResponse() {
            UserMenuItemPositionXLink = new UserMenuItemPositionXLinkInformation();
        }

        [DataMember(IsRequired=true)]
        public UserMenuItemPositionXLinkInformation UserMenuItemPositionXLink { get; set; }
    }
    #endregion

}
