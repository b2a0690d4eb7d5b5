/*
 * Names the sent transfer to unlock by Guid. TransferSentId stays Guid.Empty until the caller sets
 * it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockTransferSentRequest : BaseRequest
    {
        public UnlockTransferSentRequest()
        {
            TransferSentId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TransferSentId { get; set; }
    }
}
