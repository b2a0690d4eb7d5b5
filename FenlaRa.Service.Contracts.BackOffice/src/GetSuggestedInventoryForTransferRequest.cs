/*
 * Request/response pair that sends inventory ids and a yard id and receives a list of inventory
 * items suggested for transfer.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetSuggestedInventoryForTransferRequest : BaseRequest
    {
        public GetSuggestedInventoryForTransferRequest()
            : base()
        {
            // The id list starts empty and YardId starts as Guid.Empty, so the caller fills both.
            InventoryIds = new List<Guid>();
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<Guid> InventoryIds { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class GetSuggestedInventoryForTransferResponse : BaseResponse
    {
        public GetSuggestedInventoryForTransferResponse()
            : base()
        {
            // The result list starts empty rather than null for responses built in code.
            // DataContractSerializer does not run this constructor when deserializing.
            InventoryList = new List<InventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryList { get; set; }
    }
}
