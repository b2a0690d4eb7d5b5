/*
 * Reply listing commodities for the quick list as CommodityListInformation items, the same shape
 * as the full list reply; the list starts empty rather than null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityQuickListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityQuickListResponse()
            : base()
        {
            CommodityList = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> CommodityList { get; set; }
    }
}
