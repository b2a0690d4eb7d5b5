/*
 * Asks for packs by the sent items of one transfer pack list, as a session update request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetPacksByTransferSentItemsRequest : SessionUpdateRequest
    {
        public GetPacksByTransferSentItemsRequest()
        {
            TransferPackListId = Guid.Empty;
            // Starts as an empty list, so ids can be added without a null check.
            TransferSentItemIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid TransferPackListId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> TransferSentItemIds { get; set; }
    }
}
