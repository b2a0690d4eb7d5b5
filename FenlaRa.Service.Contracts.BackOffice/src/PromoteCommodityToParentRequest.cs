/*
 * Request/response pair that sends a commodity description and receives a ParentId Guid in return.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PromoteCommodityToParentRequest : BaseRequest
    {
        public PromoteCommodityToParentRequest()
            : base()
        {
            // The description starts as string.Empty, not null.
            CommodityDescription = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string CommodityDescription { get; set; }
    }

    [DataContract]
    public class PromoteCommodityToParentResponse : BaseResponse
    {
        /// <summary>
        /// ParentId is not set by the constructor, so it is Guid.Empty until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        public PromoteCommodityToParentResponse()
            : base()
        {
        }
    }
}
