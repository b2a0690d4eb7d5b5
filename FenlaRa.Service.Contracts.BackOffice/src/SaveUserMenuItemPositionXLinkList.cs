/*
 * Request and response for saving user menu item position cross-links in bulk. The request carries
 * the items to save and, in a separate list, the items to delete.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Save User Menu Position Cross Reference List
	public class SaveUserMenuItemPositionXLinkListRequest : BaseRequest 
    {
       public SaveUserMenuItemPositionXLinkListRequest() {
            UserMenuPositionXLinkItems = new List<UserMenuItemPositionXLinkInformation>();
            // Both lists start empty rather than null, so a request that only saves or only
            // deletes can leave the other list untouched.
            DeletedXLinkItems = new List<UserMenuItemPositionXLinkInformation>();
       }

        [DataMember(IsRequired = true)]
        public List<UserMenuItemPositionXLinkInformation> DeletedXLinkItems { get; set; }	
 
        [DataMember(IsRequired = true)]
        public List<UserMenuItemPositionXLinkInformation> UserMenuPositionXLinkItems { get; set; }
	}

	public class SaveUserMenuItemPositionXLinkListResponse : BaseResponse 
    {
		public SaveUserMenuItemPositionXLinkListResponse() 
        {
            
		}
	}
    #endregion
}
