/*
 * Names an invoice, a default currency and a yard for a call that returns a recalculated amount
 * due. It carries the same ids as RecalculateInvoiceRequest but no tax list; all three start as
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetRecalculatedInvoiceAmountRequest : BaseRequest
    {
        public GetRecalculatedInvoiceAmountRequest()
        {
            InvoiceId = Guid.Empty;
            DefaultCurrencyId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
