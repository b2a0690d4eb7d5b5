/*
 * Returns matching commodities as CommodityListInformation rows, the same row type the freight and
 * refresh responses use. Commodities starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SearchCommodityListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<CommodityListInformation> Commodities
        {
            get;
            set;
        }

        public SearchCommodityListResponse()
        {
            this.Commodities = new List<CommodityListInformation>();
        }
    }
}
