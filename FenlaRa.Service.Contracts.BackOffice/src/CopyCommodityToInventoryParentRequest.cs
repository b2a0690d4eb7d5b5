/*
 * Request/response pair that carries parent commodities to be copied to inventory parents. The
 * response carries no data of its own.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CopyCommodityToInventoryParentRequest : BaseRequest
    {
        public CopyCommodityToInventoryParentRequest()
            : base()
        {
            // The list starts empty rather than null, so callers can Add to it directly. An empty
            // list still appears on the wire and so satisfies IsRequired.
            ParentCommodityList = new List<CommodityToInventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityToInventoryListInformation> ParentCommodityList { get; set; }
    }

    [DataContract]
    public class CopyCommodityToInventoryParentResponse : BaseResponse
    {
        public CopyCommodityToInventoryParentResponse()
            : base()
        {
        }
    }
}
