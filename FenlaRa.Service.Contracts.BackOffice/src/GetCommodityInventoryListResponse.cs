/*
 * Reply returning inventory options as CommodityInventoryListInformation items. This is a
 * different item type from the InventoryValueQuickInformation list in the combo-lists reply, and
 * the list starts empty.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityInventoryListResponse : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse
    {
        public GetCommodityInventoryListResponse()
            : base()
        {
            CommodityInventoryOptions = new List<CommodityInventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityInventoryListInformation> CommodityInventoryOptions { get; set; }
    }
}
