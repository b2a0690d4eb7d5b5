/*
 * Request scoped to one yard by YardId for the inventory transaction adjustment XLink operation.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Inventory
{
    public class AddInventoryTransactionAdjustmentXLinkRequest : BaseRequest
    {
        [DataMember]
        public Guid YardId { get; set; }
    }
}
