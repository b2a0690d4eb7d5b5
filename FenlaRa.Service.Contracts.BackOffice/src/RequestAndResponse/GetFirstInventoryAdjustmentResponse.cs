/*
 * Returns whether an adjustment was found, plus the adjustment itself. The adjustment object is
 * pre-created, so callers should test WasAdjustmentFound rather than checking for null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetFirstInventoryAdjustmentResponse : BaseResponse
    {
        public GetFirstInventoryAdjustmentResponse()
        {
            WasAdjustmentFound = false;
            InventoryAdjustmentInformation = new InventoryAdjustmentInformation();
        }

        [DataMember(IsRequired = true)]
        public bool WasAdjustmentFound { get; set; }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentInformation InventoryAdjustmentInformation { get; set; }
    }
}
