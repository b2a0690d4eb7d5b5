/*
 * Drawer search request: text, a list of yards and a flag for inactive entries. The constructor
 * starts with an empty string and an empty yard list, so neither is null when a request built in
 * code is sent; IncludeInactive starts false.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SearchDrawerListRequest : BaseRequest
    {
        public SearchDrawerListRequest()
        {
            SearchText = string.Empty;
            YardList = new List<YardListInformation>();
        }

        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }

        [DataMember(IsRequired = true)]
        public List<YardListInformation> YardList { get; set; }

        [DataMember(IsRequired = true)]
        public bool IncludeInactive { get; set; }
    }
}
