/*
 * Request/response pair that sends a list of inventory items plus a yard id and receives inventory
 * items back. Both sides use the same element type, InventoryListInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetFilteredAssignedInventoryItemsRequest : BaseRequest
    {
        public GetFilteredAssignedInventoryItemsRequest()
            : base()
        {
            // The request list starts empty and YardId starts as Guid.Empty, so the caller fills
            // both before sending.
            InventoryListRequest = new List<InventoryListInformation>();
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryListRequest { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    [DataContract]
    public class GetFilteredAssignedInventoryItemsResponse : BaseResponse
    {
        public GetFilteredAssignedInventoryItemsResponse()
            : base()
        {
            // The response list starts empty for responses built in code. A deserialized response
            // carries whatever the message held, because DataContractSerializer skips
            // constructors.
            InventoryItems = new List<InventoryListInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> InventoryItems { get; set; }
    }
}
