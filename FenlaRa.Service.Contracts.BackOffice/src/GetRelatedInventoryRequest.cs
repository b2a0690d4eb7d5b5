/*
 * Request/response pair that sends a parent id and a yard id and receives a list of related
 * inventory items.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetRelatedInventoryRequest : BaseRequest
    {
        public GetRelatedInventoryRequest()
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
    public class GetRelatedInventoryResponse : BaseResponse
    {
        public GetRelatedInventoryResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code. A
            // deserialized response holds what the message carried, since DataContractSerializer
            // skips constructors.
            ParentInventoryList = new List<InventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> ParentInventoryList { get; set; }
    }
}
