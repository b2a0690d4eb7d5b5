/*
 * Returns a found flag and the previous adjustment. The adjustment object is pre-created, so
 * callers must rely on WasInventoryAdjustmentFound rather than a null check to know whether one
 * exists.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetPreviousInventoryAdjustmentResponse : BaseResponse
    {
        public GetPreviousInventoryAdjustmentResponse()
        {
            WasInventoryAdjustmentFound = false;
            PreviousInventoryAdjustment = new InventoryAdjustmentInformation();
        }

        [DataMember(IsRequired = true)]
        public bool WasInventoryAdjustmentFound { get; set; }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentInformation PreviousInventoryAdjustment { get; set; }
    }
}
