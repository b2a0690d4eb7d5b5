/*
 * Names the invoice whose taxes are removed. Unlike the add-taxes request, no tax list is sent.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class RemoveInvoiceTaxesRequest : BaseRequest
    {
        public RemoveInvoiceTaxesRequest()
        {
            InvoiceId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }
    }
}
