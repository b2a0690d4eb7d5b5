/*
 * Carries the creation time, summary text and yard key for a new invoice transfer log entry.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AddInvoiceTransferLogRequest : BaseRequest
    {
        public AddInvoiceTransferLogRequest()
        {
            TransferSummary = string.Empty;
            YardId = Guid.Empty;
        }

        /// <summary>
        /// DateCreated gets no default, so it is DateTime.MinValue unless it is set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string TransferSummary { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
