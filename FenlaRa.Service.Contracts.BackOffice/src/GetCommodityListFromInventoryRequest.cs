/*
 * Request naming one inventory by Guid so that its commodities can be listed; InventoryId starts
 * at Guid.Empty until it is set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice 
{
    public class GetCommodityListFromInventoryRequest : FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseRequest
    {
        public GetCommodityListFromInventoryRequest()
            : base()
        {
            InventoryId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
    }
}
