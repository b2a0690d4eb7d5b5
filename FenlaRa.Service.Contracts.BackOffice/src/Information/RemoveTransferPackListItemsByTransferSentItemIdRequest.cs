/*
 * Request to delete the transfer pack list items that belong to one sent transfer item. That item
 * is identified by TransferSentItemId, which starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class RemoveTransferPackListItemsByTransferSentItemIdRequest : BaseRequest
    {
        public RemoveTransferPackListItemsByTransferSentItemIdRequest()
        {
            TransferSentItemId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TransferSentItemId { get; set; }

    }
}
