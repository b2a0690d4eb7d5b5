/*
 * Names one inventory adjustment whose cumulative values are updated. Its id is flagged IsRequired
 * and starts as Guid.Empty until the caller sets it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{   
    public class UpdateInventoryAdjustmentCumulativeValuesRequest : BaseRequest
    {
        public UpdateInventoryAdjustmentCumulativeValuesRequest()
        {
            InventoryAdjustmentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryAdjustmentId { get; set; }
    }
}
