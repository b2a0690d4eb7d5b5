/*
 * Request marking one invoice as transferred or not, with a transfer date. InvoiceId starts as
 * Guid.Empty; IsTransfered and TransferedDate keep their defaults, false and DateTime.MinValue,
 * until set.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SetGeneralLedgerInvoiceTransferRequest : BaseRequest
    {
        public SetGeneralLedgerInvoiceTransferRequest()
        {
            InvoiceId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsTransfered { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime TransferedDate { get; set; }
    }
}
