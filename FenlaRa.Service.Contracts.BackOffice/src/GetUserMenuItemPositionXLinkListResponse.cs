/*
 * Response carrying a list of user menu item position cross-links. The list is created empty, so a
 * new response has zero items instead of null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
	public class GetUserMenuItemPositionXLinkListResponse : BaseResponse {
		public GetUserMenuItemPositionXLinkListResponse() {
            UserMenuPositionXLinkItems = new List<UserMenuItemPositionXLinkInformation>();
		}

        [DataMember(IsRequired=true)]
        public List<UserMenuItemPositionXLinkInformation> UserMenuPositionXLinkItems { get; set; }
	}

}
