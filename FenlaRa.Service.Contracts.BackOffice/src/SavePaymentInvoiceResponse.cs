/*
 * Response to a payment invoice save returning the saved id, which is Guid.Empty on a new
 * instance.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SavePaymentInvoiceResponse :RequestAndResponse.BaseResponse
    {
        public SavePaymentInvoiceResponse ()
        {
            Id = Guid.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
