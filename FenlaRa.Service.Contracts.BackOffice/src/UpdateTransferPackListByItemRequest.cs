/*
 * Request naming a transfer pack list head and a list of transfer sent item ids. The constructor
 * sets the head id to Guid.Empty and starts the list empty, so a request built in code never sends
 * a null list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class UpdateTransferPackListByItemRequest : BaseRequest
    {
        public UpdateTransferPackListByItemRequest()
        {
            TransferPackListHeadId = Guid.Empty;
            TransferSentItemIds = new List<Guid>();
        }

        [DataMember(IsRequired = true)]
        public Guid TransferPackListHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> TransferSentItemIds { get; set; }
    }
}
