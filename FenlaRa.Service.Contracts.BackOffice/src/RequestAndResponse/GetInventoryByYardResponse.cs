/*
 * Returns only the ids of the yard's inventory items, not full records. The id list starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInventoryByYardResponse : BaseResponse
    {
        public GetInventoryByYardResponse()
        {
            InventoryItems = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> InventoryItems { get; set; }
    }
}
