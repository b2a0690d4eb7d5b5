/*
 * Searches commodities by text across a list of yards. Flags cover the inventory filter, the
 * parent check and whether disabled commodities are included. YardList holds YardListInformation
 * objects, not the bare Guids GetFreightCommodityListRequest sends.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchCommodityListRequest : BaseRequest
    {
        [DataMember( IsRequired = true )]
        public bool IsInventoryFilterOn
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public bool IsParentChecked
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public string SearchText
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public List<YardListInformation> YardList
        {
            get;
            set;
        }

        [DataMember( IsRequired = true )]
        public bool IncludeDisabled 
        {
            get;
            set;
        }

        /// <summary>
        /// An unfilled request sends an empty search string, an empty yard list and all three flags
        /// set to false.
        /// </summary>
        public SearchCommodityListRequest()
        {
            this.SearchText = string.Empty;
            this.IsParentChecked = false;
            this.YardList = new List<YardListInformation>();
            this.IsInventoryFilterOn = false;
            this.IncludeDisabled = false;
        }
    }
}
