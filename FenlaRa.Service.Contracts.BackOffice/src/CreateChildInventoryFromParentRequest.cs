/*
 * Request/response pair that asks for child inventory items to be created from the listed parent
 * inventory items for the listed yard ids. The response holds no extra data.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CreateChildInventoryFromParentRequest : BaseRequest
    {
        public CreateChildInventoryFromParentRequest()
            : base()
        {
            // Both lists start empty, not null, so callers can append parents and yard ids
            // directly. Once deserialized, the lists hold whatever arrived on the wire.
            ParentInventoryList = new List<InventoryListInformation>();
            YardIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> ParentInventoryList { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> YardIds { get; set; }
    }

    [DataContract]
    public class CreateChildInventoryFromParentResponse : BaseResponse
    {
        public CreateChildInventoryFromParentResponse()
            : base()
        {
        }
    }
}
