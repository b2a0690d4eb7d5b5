/*
 * Request/response pair that fetches one parent commodity by ParentId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetParentCommodityRequest : BaseRequest
    {
        public GetParentCommodityRequest()
            : base()
        {
            // ParentId starts as Guid.Empty, so the caller must set it.
            ParentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
    }

    [DataContract]
    public class GetParentCommodityResponse : BaseResponse
    {
        /// <summary>
        /// ParentCommodity is not set by the constructor and stays null until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public CommodityInformation ParentCommodity { get; set; }

        public GetParentCommodityResponse()
            : base()
        {
        }
    }
}
