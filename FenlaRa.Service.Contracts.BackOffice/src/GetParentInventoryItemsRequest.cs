/*
 * Request/response pair for listing parent inventory items. A single request flag, ProcessingOn,
 * starts false.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class GetParentInventoryItemsRequest : BaseRequest
    {
        public GetParentInventoryItemsRequest()
            : base()
        {
            ProcessingOn = false;
        }

        [DataMember(IsRequired = true)]
        public bool ProcessingOn { get; set; }
    }

    [DataContract]
    public class GetParentInventoryItemsResponse : BaseResponse
    {
        /// <summary>
        /// Unlike most responses here, ParentInventoryList is not created in the constructor and
        /// stays null until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<InventoryListInformation> ParentInventoryList { get; set; }

        public GetParentInventoryItemsResponse()
            : base()
        {
        }
    }
}
