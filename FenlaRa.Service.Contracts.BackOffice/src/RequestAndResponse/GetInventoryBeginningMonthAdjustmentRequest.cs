/*
 * Asks for the beginning-of-month adjustment of one inventory record, whose id is flagged
 * IsRequired and starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryBeginningMonthAdjustmentRequest : BaseRequest
    {
        public GetInventoryBeginningMonthAdjustmentRequest()
        {
            InventoryId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
