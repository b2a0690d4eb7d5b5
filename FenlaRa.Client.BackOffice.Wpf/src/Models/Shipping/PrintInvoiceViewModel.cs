/*
 * Builds a sales invoice from a set of shipments and lets the user choose mill or ship weights,
 * printer, copy count and invoice date. The constructor copies the incoming invoice onto the
 * model, fills defaults from ComputerSettings and registers the Preview, optional Print and Cancel
 * actions. Preview sends a CreateInvoiceFromShipments request flagged IsPreview and shows the
 * returned invoice rows in a report popup. Print checks the report id and printer and asks for
 * confirmation. SaveInvoice then gets an invoice number if none is set, sends the same request
 * without setting IsPreview, shows the saved invoice's report by its new id and closes the view.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PrintInvoiceViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Shipment ids taken from the invoice in the constructor and passed unchanged into both
        /// the preview request and the save request.
        /// </summary>
        private readonly List<Guid> _shipmentIds;
        /// <summary>
        /// This field and the next are a pair that both mill-weight setters keep as opposites, so
        /// exactly one of the two options is on.
        /// </summary>
        private bool _invoiceOnMillOff;
        private bool _invoiceOnMillOn;
        private long _shipmentNumber;
        private DateTime _invoiceDate;
        private List<InvoiceTaxInformation> _taxes = new List<InvoiceTaxInformation>();

        public PrintInvoiceViewModel(InvoiceInformation invoice, bool invoiceMill)
        {
            // Runs before the explicit assignments below, so those assignments take precedence
            // over any value the mapping put on the same properties.
            Mapper.Map(invoice, this);

            _shipmentIds = invoice.ShipmentIds;
            PrintCopies = ComputerSettings.SalesInvoicePrintCopies;
            // Matches the configured printer only if a printer with exactly that name is
            // installed; otherwise SelectedPrinter stays null and PrintDocument later refuses to
            // continue.
            SelectedPrinter = PrinterList.FirstOrDefault(printer => printer == ComputerSettings.SalesInvoicePrinter);
            // Goes through the property so the off flag is set to the opposite value as well.
            InvoiceOnMillOn = invoiceMill;
            ShipmentNumber = invoice.OriginationDocumentNumber;

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnPreview).Text, false,
                                       (a, o) => PreviewDocument()));

            // The Print action is added only when the setting is on, and its can-execute delegate
            // reads the same setting again each time it is evaluated.
            if (ComputerSettings.SalesInvoiceIsPrint)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnPrint).Text, false,
                                           (a, o) => PrintDocument(),
                                           (a, o) => ComputerSettings.SalesInvoiceIsPrint));
            }

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtCancel).Text, false,
                                       (a, o) => this.Cancel()));
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtSalesInvoice).Text; }
        }

        public string InvoiceOnMillDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OptionInvoiceOnMillWeights).Text; }
        }

        public string InvoiceOnShipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OptionInvoiceOnShipWeights).Text; }
        }

        public string InvoiceTitleDisplay
        {
            // Replaces the "<#>" marker with the shipment number, so a text of "Invoice <#>" with
            // shipment 1042 reads "Invoice 1042". This is why the ShipmentNumber setter also
            // raises a change for this property.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TitleInvoice).Text.Replace("<#>", ShipmentNumber.ToString()); }
        }

        public string CopiesDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtCopies).Text; }
        }

        public string PrinterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtPrinter).Text; }
        }

        public string InvoiceDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtInvoiceDate).Text; }
        }
        
        /// <summary>
        /// Raises a change only for the off counterpart, not for InvoiceOnMillOn itself.
        /// </summary>
        public bool InvoiceOnMillOn
        {
            get { return _invoiceOnMillOn; }
            set
            {
                _invoiceOnMillOn = value;
                _invoiceOnMillOff = !value;
                NotifyChanged("InvoiceOnMillOff");
            }
        }

        /// <summary>
        /// Raises changes for both flags, so either radio option updates when the other is picked.
        /// </summary>
        public bool InvoiceOnMillOff
        {
            get { return _invoiceOnMillOff; }
            set
            {
                _invoiceOnMillOff = value;
                _invoiceOnMillOn = !value;
                NotifyChanged("InvoiceOnMillOn");
                NotifyChanged("InvoiceOnMillOff");
            }
        }
        public long ShipmentNumber
        {
            get { return _shipmentNumber; }
            set
            {
                _shipmentNumber = value;
                NotifyChanged("ShipmentNumber");
                NotifyChanged("InvoiceTitleDisplay");
            }
        }

        /// <summary>
        /// Built fresh on every read by enumerating the installed printers, so each read queries
        /// the system again and returns a new collection.
        /// </summary>
        public ObservableCollection<string> PrinterList
        {
            get
            {
                var printerList = new ObservableCollection<string>();
                foreach (var printer in PrinterSettings.InstalledPrinters)
                {
                    printerList.Add(printer.ToString());
                }
                return printerList;
            }
        }

        public Guid CurrencyId { get; set; }
        public string SelectedPrinter { get; set; }

        /// <summary>
        /// Fixed copy choices from 0 to 9, returned as a new list on each read. PrintCopies is
        /// loaded from settings and is not checked against this range.
        /// </summary>
        public List<int> PrintCopyList
        {
            get { return new List<int> {0, 1, 2, 3, 4, 5, 6, 7, 8, 9}; }
        }
        public int PrintCopies { get; set; }

        public DateTime InvoiceDate
        {
            get { return _invoiceDate; }
            set
            {
                _invoiceDate = value;
                NotifyChanged("InvoiceDate");
            }
        }

        public Guid Id { get; set; }
        public Guid CustomerId { get; set; }
        public Guid YardId { get; set; }
        public long InvoiceNumber { get; set; }
        public DateTime DateCreated { get; set; }
        public int InvoiceStatus { get; set; }
        public bool Printed { get; set; }
        public decimal AmountDue { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? VoidDate { get; set; }
        public Guid? VoidedByUserId { get; set; }
        public bool IsTransferred { get; set; }
        public DateTime? TransferDate { get; set; }
        public decimal? AdjustmentAmount { get; set; }
        public DateTime? AdjustmentDate { get; set; }
        public string AdjustmentReason { get; set; }
        public decimal MerchandiseAmount { get; set; }
        public decimal ShipWeightBasedAmount { get; set; }
        public decimal MillWeightBasedAmount { get; set; }
        public List<InvoiceTaxInformation> Taxes {
            get { return _taxes; }
            set { _taxes = value; }
        }

        public bool IsCancel { get; set; }

        /// <summary>
        /// A null or wrongly typed service result is replaced by PopulateNullResponse, so callers
        /// can read Success without checking for null.
        /// </summary>
        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
        }

        /// <summary>
        /// Asks the service for the next invoice number for the current yard; returns null on
        /// failure so SaveInvoice can stop before creating anything.
        /// </summary>
        private long? GetInvoiceNextNumber()
        {
            var response = GetNextNumber(new GetNextNumberRequest
                {
                    NumberType = NextNumberType.Invoice,
                    YardId = YardOptions.YardId
                });

            if (response.Success)
            {
                return response.NextNumber;
            }
            return null;
        }

        private static CreateInvoiceFromShipmentsResponse CreateInvoiceFromShipments(CreateInvoiceFromShipmentsRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.CreateInvoiceFromShipments(request)) as CreateInvoiceFromShipmentsResponse;
            return result ?? ServiceHelper.PopulateNullResponse<CreateInvoiceFromShipmentsResponse>();
        }

        private void SaveInvoice()
        {
            // A number is fetched only when none is set yet (zero), so an invoice that arrives
            // with a number keeps it.
            if (InvoiceNumber == 0)
            {
                var invoiceNextNumber = GetInvoiceNextNumber();
                if (invoiceNextNumber == null)
                {
                    MessageBoxHelper.Show("Error retrieving invoice number");
                    return;
                }
                InvoiceNumber = invoiceNextNumber.Value;
            }

            var request = new CreateInvoiceFromShipmentsRequest();

            // Copies the model's values, including the possibly new InvoiceNumber, onto the
            // request; the shipment and tax lists and the weight choice are then set explicitly.
            Mapper.Map(this, request);

            request.ShipmentIdList = _shipmentIds;
            request.TaxInformationList = Taxes;
            // True bills on mill weights; false bills on ship weights.
            request.InvoiceOnMillWeights = InvoiceOnMillOn;

            var response = CreateInvoiceFromShipments(request);
            if (response.Success)
            {
                // The server's invoice id replaces Id and becomes the InvoiceHeadId filter for the
                // report.
                Id = response.InvoiceId;

                var parameters = new List<ReportParameterViewModel>
                    {
                        new ReportParameterViewModel
                            {
                                ParameterName = "InvoiceHeadId",
                                GuidValue = Id,
                                IsFilter = true,
                                ParameterType = ReportParameterControlTypes.ShipmentListView
                            }
                    };

                // The report opens and the view closes only when a report id is configured;
                // otherwise the invoice is saved and the dialog stays open.
                if (ComputerSettings.SalesInvoiceReportId != null)
                {
                    Helper.PreviewReportByIdPopUp(ComputerSettings.SalesInvoiceReportId.Value, parameters);

                    Controller.CloseViewForModel(this);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        private void PreviewDocument()
        {
            // Preview depends entirely on the configured report, so it stops with a message before
            // calling the service.
            if (ComputerSettings.SalesInvoiceReportId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtInvalidPreviewReportId).Text);
                return;
            }

            var request = new CreateInvoiceFromShipmentsRequest();

            Mapper.Map(this, request);

            request.ShipmentIdList = _shipmentIds;
            request.TaxInformationList = Taxes;
            // Asks the service for invoice rows to display rather than a saved invoice; the
            // response's PreviewInvoice rows are handed straight to the report.
            request.IsPreview = true;
            request.InvoiceOnMillWeights = InvoiceOnMillOn;

            var response = CreateInvoiceFromShipments(request);
            if (response.Success)
            {
                // The yard logo is attached to each preview row on the client before the rows go
                // to the report.
                foreach (var n in response.PreviewInvoice)
                {
                    n.CompanyLogo = YardOptions.LogoImage;
                }

                var parameters = new List<ReportParameterViewModel>
                    {
                        new ReportParameterViewModel
                            {
                                ParameterName = "Invoice",
                                GenericValue = response.PreviewInvoice,
                                ParameterType = ReportParameterControlTypes.InvoiceView,
                                IsFilter = true
                            },
                        new ReportParameterViewModel
                            { ParameterName = "IsPreview", BoolValue = true, ParameterType = ReportParameterControlTypes.Boolean },
                        new ReportParameterViewModel
                            { ParameterName = "Printer", TextValue = SelectedPrinter, ParameterType = ReportParameterControlTypes.Text },
                        new ReportParameterViewModel
                            { ParameterName = "NumberPrintCopies", TextValue = PrintCopies.ToString(), ParameterType = ReportParameterControlTypes.Text },
                    };
                
                if (ComputerSettings.SalesInvoiceReportId != null)
                {
                    Helper.PreviewReportByIdPopUp(ComputerSettings.SalesInvoiceReportId.Value, parameters);
                }
            }
        }

        /// <summary>
        /// The confirmation result comes back through a callback, and SaveInvoice runs only when
        /// the user answers Yes. Any other answer leaves nothing saved.
        /// </summary>
        private void PreSaveInvoice()
        {
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtSaveInvoiceConfirm).Text, "",
                                  MessageBoxButtons.YesNo, MessageBoxImages.Question,
                r =>
                    {
                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            SaveInvoice();
                        }
                    });
        }

        private void PrintDocument()
        {
            if (ComputerSettings.SalesInvoiceReportId == null)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtInvalidPreviewReportId).Text);
                return;
            }

            // Stops when no printer is selected, which includes the case where the configured
            // printer was not found among the installed ones.
            if (SelectedPrinter == null || string.IsNullOrEmpty(SelectedPrinter))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TxtNoPrintersLoaded).Text);
                return;
            }
            
            // Printing goes through saving: after confirmation, SaveInvoice creates the invoice
            // and opens its report popup. Nothing is sent to the printer directly here.
            PreSaveInvoice();
        }
    }
}
