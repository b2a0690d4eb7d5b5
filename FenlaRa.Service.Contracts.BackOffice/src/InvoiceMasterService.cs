/*
 * Defines messages for printing sales invoices and for creating an invoice from shipments.
 * GetSalesInvoiceReport takes report parameters and returns InvoicePrintReportInformation rows.
 * CreateInvoiceFromShipments takes shipment ids, tax entries, currency, yard, number, date and two
 * flags. It returns an InvoiceId plus a PreviewInvoice list of that same print type, so previews
 * and printed invoices share one row shape.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetSalesInvoiceReportRequest : BaseRequest
    {
        public GetSalesInvoiceReportRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }

    public class GetSalesInvoiceReportResponse : BaseResponse
    {
        public GetSalesInvoiceReportResponse()
        {
            InvoiceItems = new List<InvoicePrintReportInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<InvoicePrintReportInformation> InvoiceItems { get; set; }
    }

    public class CreateInvoiceFromShipmentsRequest : BaseRequest
    {
        public CreateInvoiceFromShipmentsRequest()
        {
            ShipmentIdList = new List<Guid>();
            InvoiceOnMillWeights = false;
            TaxInformationList = new List<InvoiceTaxInformation>();
            // CurrencyId and YardId start as Guid.Empty and InvoiceNumber starts at 0, and they
            // keep those values unless the caller assigns them.
            CurrencyId = Guid.Empty;
            InvoiceNumber = 0;
            YardId = Guid.Empty;
            // InvoiceDate is set from DateHelper.Now() when the object is constructed, not when it
            // is sent. A request built and held before sending keeps the earlier value.
            InvoiceDate = DateHelper.Now();
            // IsPreview starts false, and InvoiceOnMillWeights is also false, so a request built
            // with new has neither option on until it is set.
            IsPreview = false;
        }

        [DataMember(IsRequired = true)]
        public Guid CurrencyId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime InvoiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public long InvoiceNumber { get; set; }
        [DataMember(IsRequired = true)]
        public bool InvoiceOnMillWeights { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPreview { get; set; }
        [DataMember(IsRequired = true)]
        public List<Guid> ShipmentIdList { get; set; }
        [DataMember(IsRequired = true)]
        public List<InvoiceTaxInformation> TaxInformationList { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }

    public class CreateInvoiceFromShipmentsResponse : BaseResponse
    {
        public CreateInvoiceFromShipmentsResponse()
        {
            InvoiceId = Guid.Empty;
            // PreviewInvoice starts null rather than as an empty list, so readers should test it
            // for null before iterating it.
            PreviewInvoice = null;
        }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }
        [DataMember(IsRequired = true)]
        public List<InvoicePrintReportInformation> PreviewInvoice { get; set; }  
    }
}
