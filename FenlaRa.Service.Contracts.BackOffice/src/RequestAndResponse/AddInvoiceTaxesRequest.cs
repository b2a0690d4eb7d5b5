/*
 * Names one invoice and the tax entries to add to it, with both members flagged IsRequired.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class AddInvoiceTaxesRequest : BaseRequest
    {
        public AddInvoiceTaxesRequest()
        {
            InvoiceId = Guid.Empty;
            // The tax list starts empty rather than null, so callers can Add entries directly, and
            // an untouched request sends zero taxes.
            InvoiceTaxList = new List<InvoiceTaxInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public List<InvoiceTaxInformation> InvoiceTaxList { get; set; }
    }
}
