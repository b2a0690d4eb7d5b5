/*
 * Asks for the packs tied to a set of contract items within one pack list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPacksByContractItemRequest : SessionUpdateRequest
    {
        public GetPacksByContractItemRequest()
        {
            PackListId = Guid.Empty;
            // Starts empty, not null, so callers can add ids directly.
            ContractItemIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> ContractItemIds { get; set; }
    }
}
