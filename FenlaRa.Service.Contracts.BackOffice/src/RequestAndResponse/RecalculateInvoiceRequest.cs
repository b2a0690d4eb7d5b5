/*
 * Names an invoice, its tax entries, a default currency and a yard for recalculating that invoice.
 * It combines the add-taxes request's invoice id and tax list with the recalculated-amount
 * request's currency and yard ids.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class RecalculateInvoiceRequest : BaseRequest
    {
        public RecalculateInvoiceRequest()
        {
            InvoiceId = Guid.Empty;
            // The tax list starts empty rather than null, so callers can Add entries directly. All
            // ids start as Guid.Empty until the caller sets them.
            InvoiceTaxList = new List<InvoiceTaxInformation>();
            DefaultCurrencyId = Guid.Empty;
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public List<InvoiceTaxInformation> InvoiceTaxList { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DefaultCurrencyId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
