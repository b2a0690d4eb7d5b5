#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Records one general ledger transfer against a yard, with its reference number and a summary.
    /// </summary>
    public class SaveGeneralLedgerTransferLogRequest : BaseRequest
    {
        public SaveGeneralLedgerTransferLogRequest()
        {
            // The strings start empty rather than null, so they serialise as present values even
            // when the caller leaves them unset.
            ReferenceNumber = string.Empty;
            TransferSummary = string.Empty;
            // Guid.Empty names no yard and must be replaced with the transferring yard.
            YardId = Guid.Empty;
        }

        /// <summary>
        ///     Gets or sets the reference number.
        /// </summary>
        /// <value>The reference number.</value>
        [DataMember(IsRequired = true)]
        public string ReferenceNumber { get; set; }


        /// <summary>
        ///     Gets or sets the transfer summary.
        /// </summary>
        /// <value>The transfer summary.</value>
        [DataMember(IsRequired = true)]
        public string TransferSummary { get; set; }


        /// <summary>
        ///     Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
