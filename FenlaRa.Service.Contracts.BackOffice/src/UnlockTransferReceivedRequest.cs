/*
 * Names the received transfer to unlock by Guid. TransferReceivedId stays Guid.Empty until the
 * caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UnlockTransferReceivedRequest : BaseRequest
    {
        public UnlockTransferReceivedRequest()
        {
            TransferReceivedId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TransferReceivedId { get; set; }
    }
}
