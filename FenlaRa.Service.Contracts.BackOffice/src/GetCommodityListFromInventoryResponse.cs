/*
 * Reply listing commodities as CommodityListInformation items, the same item type used by the
 * commodity list, quick list and parent-list messages; the list starts empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityListFromInventoryResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityListFromInventoryResponse()
            : base()
        {
            CommodityList = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> CommodityList { get; set; }
    }
}
