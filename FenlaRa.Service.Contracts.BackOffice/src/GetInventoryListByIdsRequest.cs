/*
 * Request for inventory records picked by a list of ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetInventoryListByIdsRequest : BaseRequest
    {
        public GetInventoryListByIdsRequest()
        {
            // Starts empty so ids can be added without a null check.
            InventoryIds = new List<Guid>();
        }
        [DataMember(IsRequired = true)]
        public List<Guid> InventoryIds { get; set; }
    }
}
