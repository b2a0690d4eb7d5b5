/*
 * Request/response pair that sends a list of commodities and receives extended inventory-commodity
 * entries for their parent inventory.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetParentInventoryFromCommodityRequest : BaseRequest
    {
        public GetParentInventoryFromCommodityRequest()
            : base()
        {
            // The request list starts empty, so callers can append commodities directly.
            Commodities = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> Commodities { get; set; }
    }
    [DataContract]
    public class GetParentInventoryFromCommodityResponse : BaseResponse
    {
        public GetParentInventoryFromCommodityResponse()
            : base()
        {
            // The response list starts empty rather than null for responses built in code.
            // DataContractSerializer does not run this constructor on deserialization.
            InventoryCommodityInfoList = new List<InventoryCommodityExtendedInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryCommodityExtendedInformation> InventoryCommodityInfoList { get; set; }
    }
}
