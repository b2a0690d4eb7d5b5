/*
 * Request/response pair that sends an inventory item description and receives a ParentId Guid in
 * return.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PromoteInventoryItemToParentRequest : BaseRequest
    {
        public PromoteInventoryItemToParentRequest()
            : base()
        {
            // The description starts as string.Empty, not null.
            Description = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }
    }

    [DataContract]
    public class PromoteInventoryItemToParentResponse : BaseResponse
    {
        /// <summary>
        /// ParentId is not set by the constructor, so it is Guid.Empty until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        public PromoteInventoryItemToParentResponse()
            : base()
        {
        }
    }
}
