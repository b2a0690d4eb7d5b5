/*
 * Asks for the first adjustment of one inventory record, whose id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetFirstInventoryAdjustmentRequest : BaseRequest
    {
        public GetFirstInventoryAdjustmentRequest()
        {
            InventoryId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
