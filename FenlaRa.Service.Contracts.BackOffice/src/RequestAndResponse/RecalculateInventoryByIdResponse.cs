/*
 * Returns inventory lock information that starts null rather than pre-created, so callers must
 * null-check it before use.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class RecalculateInventoryByIdResponse : BaseResponse
    {
        public RecalculateInventoryByIdResponse()
        {
            InventoryLockInformation = null;
        }

        [DataMember(IsRequired = true)]
        public InventoryAdjustmentLockInformation InventoryLockInformation { get; set; }
    }
}
