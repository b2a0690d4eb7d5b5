/*
 * Request/response pair that sends a list of parent commodities plus a yard id and receives a
 * commodity list back. Both sides use the same element type, CommodityListInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetFilteredAssignedCommoditesRequest : BaseRequest
    {
        public GetFilteredAssignedCommoditesRequest()
            : base()
        {
            // The list starts empty and YardId starts as Guid.Empty, so the caller fills both.
            ParentCommodityList = new List<CommodityListInformation>();
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> ParentCommodityList { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class GetFilteredAssignedCommoditesResponse : BaseResponse
    {
        public GetFilteredAssignedCommoditesResponse()
            : base()
        {
            // The response list starts empty for responses built in code. After deserialization it
            // holds whatever arrived, since DataContractSerializer does not run this constructor.
            ParentCommodityList = new List<CommodityListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CommodityListInformation> ParentCommodityList { get; set; }
    }
}
