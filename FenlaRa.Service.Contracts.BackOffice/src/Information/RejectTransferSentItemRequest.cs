/*
 * Request to reject one sent transfer item. It names the item, whether it is a pack, the acting
 * user and the receiving transfer head.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class RejectTransferSentItemRequest : BaseRequest
    {
        /// <summary>
        /// UserId keeps Guid's default and TransferReceivedHead stays null, so the caller must set
        /// both before sending.
        /// </summary>
        public RejectTransferSentItemRequest()
        {
            TransferSentItemId = Guid.Empty;
            IsPack = false;
        }

        [DataMember(IsRequired = true)]
        public Guid TransferSentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPack { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired = true)]
        public TransferReceivedHeadInformation TransferReceivedHead { get; set; }
    }
}
