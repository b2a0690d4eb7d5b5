/*
 * Returns refreshed commodities as CommodityListInformation rows, the same row type the search and
 * freight list responses use. CommodityList starts empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class RefreshCommodityListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<CommodityListInformation> CommodityList
        {
            get;
            set;
        }

        public RefreshCommodityListResponse()
        {
            this.CommodityList = new List<CommodityListInformation>();
        }
    }
}
