/*
 * Returns a found flag and the beginning-month adjustment. The adjustment object is always
 * pre-created, so WasAdjustmentFound, not a null check, tells whether the record is real.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryBeginningMonthAdjustmentResponse : BaseResponse
    {
        public GetInventoryBeginningMonthAdjustmentResponse()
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
