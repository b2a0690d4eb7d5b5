/*
 * Returns the message categories as UserDefinedListValueQuickInformation entries, the same type
 * the library list response uses. Categories starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageComboListsResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<UserDefinedListValueQuickInformation> Categories
        {
            get;
            set;
        }

        public GetMessageComboListsResponse()
        {
            this.Categories = new List<UserDefinedListValueQuickInformation>();
        }
    }
}
