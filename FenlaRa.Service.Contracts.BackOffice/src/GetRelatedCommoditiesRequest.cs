/*
 * Request/response pair that sends a parent id and a yard id and receives a list of commodities
 * related to that parent.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetRelatedCommoditiesRequest : BaseRequest
    {
        public GetRelatedCommoditiesRequest()
            : base()
        {
            // Both ids start as Guid.Empty, so the caller must set them.
            ParentId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class GetRelatedCommoditiesResponse : BaseResponse
    {
        public GetRelatedCommoditiesResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code. A
            // deserialized response holds what the message carried, since DataContractSerializer
            // skips constructors.
            ParentCommodityList = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> ParentCommodityList { get; set; }
    }
}
