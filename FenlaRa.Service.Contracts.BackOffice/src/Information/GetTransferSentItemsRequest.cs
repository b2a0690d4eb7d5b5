/*
 * Request naming the one transfer whose sent items are wanted. TransferId starts as Guid.Empty
 * until the caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class GetTransferSentItemsRequest : BaseRequest
    {
        public GetTransferSentItemsRequest()
        {
            TransferId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TransferId { get; set; }
    }
}
