/*
 * Sends a whole inventory adjustment record, not just an id, as the reference for finding the
 * previous adjustment. An empty record is pre-created for the caller to fill.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPreviousInventoryAdjustmentRequest : BaseRequest
    {
        public GetPreviousInventoryAdjustmentRequest()
        {
            InventoryAdjustment = new InventoryAdjustmentInformation();
        }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentInformation InventoryAdjustment { get; set; }
    }
}
