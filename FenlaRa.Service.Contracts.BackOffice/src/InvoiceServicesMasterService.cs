/*
 * Defines messages to load an invoice, save it, and set its paid flag. All three requests extend
 * SessionUpdateRequest and stamp the Invoice session item type in their constructors.
 * GetInvoiceRequest and SaveInvoiceIsPaidRequest identify the invoice by Guid. SaveInvoiceRequest
 * sends a whole InvoiceInformation, the same type GetInvoiceResponse returns, so a loaded invoice
 * can be edited and sent back.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetInvoiceRequest : SessionUpdateRequest
    {
        public GetInvoiceRequest()
        {
            Id = Guid.Empty;
            // Setting the session item type here means no caller of GetInvoiceRequest needs to
            // know its value.
            this.SessionItemType = (int)BackOffice.SessionItemType.Invoice;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }

    public class GetInvoiceResponse : BaseResponse
    {
        public GetInvoiceResponse()
        {
            Invoice = new InvoiceInformation();
        }

        [DataMember(IsRequired = true)]
        public InvoiceInformation Invoice { get; set; }
    }

    public class SaveInvoiceRequest : SessionUpdateRequest
    {
        public SaveInvoiceRequest()
        {
            Invoice = new InvoiceInformation();
            this.SessionItemType = (int)BackOffice.SessionItemType.Invoice;
        }

        [DataMember(IsRequired = true)]
        public InvoiceInformation Invoice { get; set; }
    }

    public class SaveInvoiceResponse : BaseResponse
    {
    }

    public class SaveInvoiceIsPaidRequest : SessionUpdateRequest
    {
        public SaveInvoiceIsPaidRequest()
        {
            // Only the id and the new IsPaid value are carried, so marking an invoice paid does
            // not resend the invoice body.
            InvoiceId = Guid.Empty;
            IsPaid = false;
            this.SessionItemType = (int)BackOffice.SessionItemType.Invoice;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPaid { get; set; }
    }

    public class SaveInvoiceIsPaidResponse : BaseResponse
    {
    }
}
