/*
 * Asks for the shipments on one invoice, whose id starts as Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetInvoiceShipmentsRequest : BaseRequest
    {
        public GetInvoiceShipmentsRequest()
        {
            InvoiceId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }
    }
}
