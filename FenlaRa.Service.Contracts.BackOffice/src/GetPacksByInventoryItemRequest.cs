/*
 * Asks for packs by two id lists, inventory items and transfer pack list items, as a session
 * update request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPacksByInventoryItemRequest : SessionUpdateRequest
    {
        public GetPacksByInventoryItemRequest()
        {
            // Both lists start empty, so either may be sent with no ids.
            InventoryItemIds = new List<Guid>();
            TransferPackListItemIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public List<Guid> InventoryItemIds { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> TransferPackListItemIds { get; set; }
    }
}
