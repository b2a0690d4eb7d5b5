/*
 * Request and response for saving one user menu item position cross-link. The request carries a
 * single UserMenuItemPositionXLinkInformation created in the constructor, and the response has no
 * members beyond BaseResponse.
 */
using System.Runtime.Serialization;
using System.Windows;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice {
    #region Save User Menu Position Cross Reference
	public class SaveUserMenuItemPositionXLinkRequest : BaseRequest 
    {
       public SaveUserMenuItemPositionXLinkRequest() {
			UserMenuItemPositionXLink = new UserMenuItemPositionXLinkInformation();
       }

        [DataMember(IsRequired=true)]
        public UserMenuItemPositionXLinkInformation UserMenuItemPositionXLink { get; set; }
	}

	public class SaveUserMenuItemPositionXLinkResponse : BaseResponse 
    {
		public SaveUserMenuItemPositionXLinkResponse() 
        {
            
		}
	}
    #endregion
}
