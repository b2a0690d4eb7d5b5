/*
 * Reply holding the button menus as ButtonMenuListInformation items. The list is created empty in
 * the constructor, so callers can add to it or loop over it without a null check.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetButtonMenuListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetButtonMenuListResponse()
            : base()
        {
            Menus = new List<ButtonMenuListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ButtonMenuListInformation> Menus { get; set; }
    }
}
