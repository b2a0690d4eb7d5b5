/*
 * Request/response pair that fetches one parent inventory item by ParentId.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetParentInventoryItemRequest : BaseRequest
    {
        public GetParentInventoryItemRequest()
            : base()
        {
            // ParentId starts as Guid.Empty, so the caller must set it.
            ParentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
    }

    [DataContract]
    public class GetParentInventoryItemResponse : BaseResponse
    {
        /// <summary>
        /// Inventory is not set by the constructor and stays null until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public InventoryInformation Inventory { get; set; }     

        public GetParentInventoryItemResponse()
            : base()
        {
        }
    }
}
