/*
 * Runs the print step of the contract wizard. It builds a list of shipment documents (packing
 * list, bill of lading, delivery ticket), previews or prints the selected one or every enabled
 * one, and creates an invoice for the shipment. Refresh rebuilds the list, then keeps running a
 * background pass until one succeeds; each pass saves enabled documents as PDFs and hands each
 * file to Jpegger capture. Invoicing is a chain: currencies from the back-office service, an
 * optional currency choice, an optional tax selection view whose closing resumes the chain, a new
 * invoice number, then the PrintInvoice action. PrintAllDocuments prints by setting
 * SelectedDocument and calling PrintDocument, so the selection is state that the commands share.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    /// Wizard page for the print step. It takes the contract, shipment and pack list from the
    /// shared wizard info, and its commands act on SelectedDocument.
    /// </summary>
    public class ContractWizardPrintDocumentsViewModel : ContractWizardPageViewModelBase
    {
        /// <summary>
        /// Set only by the completion callback of the background PDF pass. While it is false, every
        /// Refresh starts the pass again.
        /// </summary>
        public bool HasFormPdfsBeenSaved { get; set; }
        private PackListHeadDataModel _packList;

        private ContractWizardShipmentHeadDataModel _shipment;
        /// <summary>
        /// Only passed as BillToId to the SelectTaxes view. The invoice itself takes its customer
        /// from Shipment.BillToId.
        /// </summary>
        public Guid BillToId;

        private ObservableCollection<PrintReportDocumentDataModel> _documentList = new ObservableCollection<PrintReportDocumentDataModel>();

        private PrintReportDocumentDataModel _selectedDocument;

        /// <summary>
        /// Each command caption is looked up in TextOptions by binding code. Because First is used,
        /// construction throws if any of these codes has no entry.
        /// </summary>
        public ContractWizardPrintDocumentsViewModel(ContractWizardInfoDataModel info)
            : base(info)
        {
            Contract = info.Contract;
            Shipment = info.Shipment;
            PackList = info.PackList;

            PreviewCmd = new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 369).Text, false, (a, o) => PreviewDocument());
            PrintCmd = new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 245).Text, false, (a, o) => PrintDocument());
            PrintAllCmd = new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 371).Text, false, (a, o) => PrintAllDocuments());
            CreateInvoiceCmd = new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 370).Text, false, (a, o) => CreateInvoice());
        }

        public override WizardPageType PageType
        {
            get { return WizardPageType.Print; }
        }

        /// <summary>
        /// The page's shipment type follows whatever shipment is currently assigned, so Shipment
        /// must be set before this is read.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return Shipment.ShipmentType; }
        }

        /// <summary>
        /// The page has nothing to check, so the wizard can always move past it, but it is never
        /// skipped.
        /// </summary>
        internal override bool IsValid()
        {
            return true;
        }

        internal override bool CanSkip()
        {
            return false;
        }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 467).Text; }
        }

        /// <summary>
        /// Nothing on this page is stored, so updating always reports success.
        /// </summary>
        internal override bool Update()
        {
            return true;
        }

        internal override void Refresh()
        {
            // Must run before the PDF pass, because SavePdfToJpegger reads the enabled entries of
            // DocumentList.
            LoadData();
            if (!HasFormPdfsBeenSaved)
            {
                SavePdfToJpegger();
            }
        }

        public override long ContractNumber
        {
            get { return Contract.ContractNumber; }
        }

        public override long ShipmentNumber
        {
            get { return Shipment.ShipmentNumber; }
        }

        public ViewAction PreviewCmd { get; set; }
        public ViewAction PrintCmd { get; set; }
        public ViewAction PrintAllCmd { get; set; }
        public ViewAction CreateInvoiceCmd { get; set; }

        public PackListHeadDataModel PackList
        {
            get { return _packList; }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        public ContractWizardHeadDataModel Contract { get; set; }

        public ContractWizardShipmentHeadDataModel Shipment
        {
            get { return _shipment; }
            set
            {
                _shipment = value;
                NotifyChanged("Shipment");
            }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 372).Text; }
        }

        public string CopiesDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 373).Text; }
        }

        public string PrinterDisplay
        {
            get { return TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 374).Text; }
        }

        /// <summary>
        /// The setter raises no change notification. LoadData clears and refills the same
        /// collection instance, and the bound view sees those changes through the collection's own
        /// events.
        /// </summary>
        public ObservableCollection<PrintReportDocumentDataModel> DocumentList
        {
            get { return _documentList; }
            set { _documentList = value; }
        }

        public PrintReportDocumentDataModel SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                _selectedDocument = value;
                // Re-evaluates the commands so their availability follows the new selection.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Rebuilds the documents in a fixed order: packing list, bill of lading, delivery ticket.
        /// ParameterGuid holds the pack list head id for the packing list and the shipment id for
        /// the other two.
        /// </summary>
        private void LoadData()
        {
            DocumentList.Clear();
            // A packing list appears only for pack-list shipments that already have a pack list
            // head.
            if (Shipment.ShipmentType == ContractShipmentType.PackList)
            {
                if (Shipment.PackListHeadId != null)
                    DocumentList.Add(new PrintReportDocumentDataModel
                                         (ShipmentDocument.PackingList, null) { ParameterGuid = (Guid)Shipment.PackListHeadId});
            }

            // The bill of lading appears only when the contract names one. If creating its entry
            // throws, the error is logged, the user is notified and the rest of the list is still
            // built.
            if (Contract.BillOfLadingNameUdlvId != null)
            {
                try
                {
                    DocumentList.Add(new PrintReportDocumentDataModel
                                         (ShipmentDocument.BillOfLading, Contract.BillOfLadingNameUdlvId) { ParameterGuid = Shipment.Id });
                }
                catch (Exception ex)
                {
                    LoggingMediator.Log(ex);
                    Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CouldNotLoadReportInformation).Text);
                }
            }
            // The delivery ticket is always added, whatever the shipment type.
            DocumentList.Add(new PrintReportDocumentDataModel
                                 (ShipmentDocument.DeliveryTicket, null) { ParameterGuid = Shipment.Id });

            NotifyChanged("");
        }

        /// <summary>
        /// Prints each enabled document that has a report, in list order. After the loop, the last
        /// printed document remains selected.
        /// </summary>
        private void PrintAllDocuments()
        {
            foreach (var doc in DocumentList.Where(doc => doc.IsEnabled))
            {
                // Documents without a report are skipped here; PrintDocument would return for them
                // anyway.
                if (doc.ReportId == null) continue;
                // PrintDocument works only on SelectedDocument, so the selection must change
                // before each call.
                SelectedDocument = doc;
                PrintDocument();
            }
        }

        /// <summary>
        /// Returns silently when nothing is selected, when the document has no report, or when it
        /// is disabled.
        /// </summary>
        private void PreviewDocument()
        {
            if (SelectedDocument == null || SelectedDocument.ReportId == null) return;

            if (!SelectedDocument.IsEnabled) return;

            // The filter name depends on the document type: PackListHeadId for the packing list,
            // ShipmentHeadId otherwise. This matches what LoadData put into ParameterGuid.
            Helper.PreviewReportByIdPopUp(SelectedDocument.ReportId.Value, new ReportParameterViewModel
            {
                GuidValue = SelectedDocument.ParameterGuid,
                ParameterType = ReportParameterControlTypes.SlicerDropdown,
                ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" : "ShipmentHeadId",
                IsFilter = true
            });
        }

// ReSharper disable once RedundantAssignment
        private void PrintDocument()
        {
            // A document set to zero copies is not printed. IsEnabled is not checked here;
            // PrintAllDocuments filters on it before calling.
            if (SelectedDocument == null || SelectedDocument.PrintCopies == 0 || SelectedDocument.ReportId == null) return;

            var printerName = SelectedDocument.SelectedPrinter;

            // Without a chosen printer the user is told to pick one and nothing is sent.
            if (printerName == null || string.IsNullOrEmpty(printerName))
            {
                Helpers.MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.YouMustSelectAPrinter).Text);
                return;
            }

            var numberOfCopies = SelectedDocument.PrintCopies;


            // Three parameters go to the report. The first is the visible filter on the document's
            // key. The other two are hidden and carry the printer name and the copy count, written
            // with the invariant culture.
            var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel
                                         {
                                             ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" : "ShipmentHeadId",
                                             GuidValue = SelectedDocument.ParameterGuid,
                                             IsFilter = true,
                                             ParameterType = ReportParameterControlTypes.SlicerDropdown
                                         },
                                     new ReportParameterViewModel
                                         {
                                             ParameterName = "Printer",
                                             TextValue = printerName,
                                             ParameterType = ReportParameterControlTypes.Hidden
                                         },
                                     new ReportParameterViewModel()
                                         {
                                             ParameterName = "NumberPrintCopies",
                                             TextValue = numberOfCopies == 0 ? "1" : numberOfCopies.ToString(CultureInfo.InvariantCulture),
                                             ParameterType = ReportParameterControlTypes.Hidden
                                         }
                                 };

            Helper.PrintReportById(SelectedDocument.ReportId.Value, parameters, true);
        }

        private void CreateInvoice()
        {
            CreateInvoiceImplementation();
        }

        /// <summary>
        /// `as` turns a reply of another type into null too, and both a null reply and a wrong type
        /// are handed to PopulateNullResponse.
        /// </summary>
        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }

        /// <summary>
        /// Returns the currencies the service reports. On failure the error is shown and the list
        /// is empty, which makes CreateInvoiceImplementation stop.
        /// </summary>
        private List<CurrencyInformation> AvailableCurrencies()
        {
            var ret = new List<CurrencyInformation>();

            var r = GetCurrencyList(new GetCurrencyListRequest());
            if (!r.Success)
            {
                Helpers.MessageBoxHelper.ShowError(r.FailureInformation);
                return ret;
            }

            ret.AddRange(r.CurrencyList.Select(currencyConversionInformation => currencyConversionInformation));

            return ret;
        }

        /// <summary>
        /// With no currency it stops with a message. With exactly one, it goes straight to taxes.
        /// With several, it shows one button per currency code plus Cancel, and the clicked button
        /// continues with that currency's id.
        /// </summary>
        private void CreateInvoiceImplementation()
        {
            var availableCurrencyList = AvailableCurrencies();
            if (!availableCurrencyList.Any())
            {
                Helpers.MessageBoxHelper.Show("No available currencies at this time.");
                return;
            }
            if (availableCurrencyList.Count > 1)
            {
                var actions = new List<IViewAction>();
                foreach (var currency in availableCurrencyList)
                {
                    // Copied into a local so each button's handler keeps its own currency id.
                    var send = currency.Id;
                    actions.Add(new MessageBoxViewAction(currency.Code, false, (a, o) => GetTaxes(send)));
                }
                actions.Add(new MessageBoxViewAction("Cancel", false, (a, o) => { }));
                Helpers.MessageBoxHelper.Show("Select Invoice Currency", "Invoice", actions: actions);
            }
            else
            {
                GetTaxes(availableCurrencyList.First().Id);
            }
        }

        /// <summary>
        /// Taxes are asked for only when the current yard has a tax entry with CollectTax set.
        /// Otherwise the invoice is created at once with an empty tax list.
        /// </summary>
        private void GetTaxes(Guid currencyId)
        {
            // Don't meed to collect sales tax
            if (!YardOptions.TaxDataList.Any(x => x.CollectTax && x.YardId == YardOptions.YardId))
            {
                InvoiceShipmentImplementation(currencyId, new List<InvoiceTaxInformation>());
                return;
            }
            // This is the pre-tax total given to the tax view. For example, items with extended
            // amounts 100 and 250.50 give a TotalAmount of 350.50.
            decimal shipmentTotal = Shipment.ShipmentItems.Sum(itm => itm.ExtendedAmount);
            var invoiceSink = new ViewResultEventSinks();
            // Invoice creation continues only when the SelectTaxes view closes, carrying the
            // currency id chosen earlier.
            invoiceSink.ViewClosed += (s, a) => GetTaxesResults(currencyId, a);
            Controller.Action("Shipping", "SelectTaxes", new {TotalAmount = shipmentTotal, BillToId = BillToId}, invoiceSink);
        }

        /// <summary>
        /// Turns the closed tax view into invoice tax lines. A cancelled view, or a result of
        /// another model type, ends the chain with no invoice.
        /// </summary>
        private void GetTaxesResults(Guid parameter, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as SelectSalesTaxViewModel;
            if (viewModel == null || viewModel.IsCancel) return;
            // Only taxes the user ticked are kept. Their amounts and percents are copied as the
            // view computed them.
            var taxList = viewModel.InvoiceTaxList
                .Where(tx => tx.IsSelected)
                .Select(tax => new InvoiceTaxInformation
                {
                    TaxAmount = tax.TaxAmount,
                    TaxPercent = tax.TaxPercent,
                    SalesTaxId = tax.SalesTaxId,
                    TaxName = tax.TaxName
                })
                .ToList();
            InvoiceShipmentImplementation(parameter, taxList);
        }

        /// <summary>
        /// Builds the invoice on the client and hands it to the PrintInvoice action. Without an
        /// invoice number nothing is created, and the user sees both the service error and a
        /// generic message.
        /// </summary>
        private void InvoiceShipmentImplementation(Guid selectedCurrencyId, List<InvoiceTaxInformation> taxes)
        {
            var _invoiceNumber = GetInvoiceNumber();
            if (_invoiceNumber == null)
            {
                Helpers.MessageBoxHelper.Show("Error retrieving invoice number");
                return;
            }

            // AmountDue, MerchandiseAmount and ShipWeightBasedAmount all equal this pre-tax item
            // total. MillWeightBasedAmount is zero.
            var shipmentTotal = Shipment.ShipmentItems.Sum(itm => itm.ExtendedAmount);
            var invoice = new InvoiceInformation
            {
                Id = Guid.NewGuid(),
                CustomerId = Shipment.BillToId,
                ShipmentIds = new List<Guid> { Shipment.Id },
                YardId = YardOptions.YardId,
                CurrencyId = selectedCurrencyId,
                InvoiceNumber = (long)_invoiceNumber,
                DateCreated = DateTime.Now,
                InvoiceDate = DateTime.Now,
                Printed = false,
                AmountDue = shipmentTotal,
                MerchandiseAmount = shipmentTotal,
                Taxes = taxes,
                OriginationDocumentNumber = Shipment.ShipmentNumber,
                ShipWeightBasedAmount = Shipment.ShipmentItems.Sum(itm => itm.ExtendedAmount),
                MillWeightBasedAmount = 0M,
            };
            // Links each selected tax line to the new invoice id. This must happen after the id
            // exists and before the invoice is passed on.
            invoice.Taxes.ForEach(tx => tx.InvoiceHeadId = invoice.Id);
            // The contract's InvoiceOnMillOn flag decides whether the current yard printer is
            // used.
            Controller.Action("Shipping", "PrintInvoice", new { Invoice = invoice, UseCurrentYardPrinter = Contract.InvoiceOnMillOn });
        }

        /// <summary>
        /// Same null handling as GetCurrencyList, applied to the next-number service call.
        /// </summary>
        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
            return response;
        }

        /// <summary>
        /// Asks the service for the yard's next invoice number. It returns null after showing the
        /// failure, which InvoiceShipmentImplementation treats as a stop.
        /// </summary>
        private long? GetInvoiceNumber()
        {
            var response = GetNextNumber(new GetNextNumberRequest
            {
                NumberType = NextNumberType.Invoice,
                YardId = YardOptions.YardId
            });

            if (response.Success)
                return response.NextNumber;

            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            return null;
        }

        /// <summary>
        /// Asks for the yard's next packing list number. It returns 0 after showing the failure.
        /// </summary>
        private long GetNextNumber()
        {
            long nextNumber = 0;

            var response = GetNextNumber(new GetNextNumberRequest
            {
                NumberType = NextNumberType.PackingList,
                YardId = YardOptions.YardId
            });

            if (response.Success)
                nextNumber = response.NextNumber;
            else
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);

            return nextNumber;
        }

        /// <summary>
        /// Runs the PDF pass on a worker. Each enabled document gets one filter parameter, whose
        /// name comes from ReportHelper for its type. The first exception ends the pass with false
        /// and the remaining documents are not tried. The completion callback stores the result in
        /// HasFormPdfsBeenSaved and shows a status message on failure.
        /// </summary>
        private void SavePdfToJpegger()
        {
            // This query is deferred, so DocumentList is actually enumerated inside the worker.
            var reports = DocumentList.Where(doc => doc.IsEnabled);
            AsyncWorker.Execute(() =>
                                {
                                    foreach (var report in reports)
                                    {
                                        try
                                        {
                                            var rep = report;
                                            SavePdfToJpegger(rep, 
                                                        new List<ReportParameterViewModel>
                                                            {
                                                                new ReportParameterViewModel
                                                                    {
                                                                        ParameterName =
                                                                            ReportHelper.GetShipmentDocumentParameterName(
                                                                                rep.DocumentType),
                                                                        GuidValue = rep.ParameterGuid,
                                                                        IsFilter = true,
                                                                        ParameterType = ReportParameterControlTypes.SlicerDropdown
                                                                    }
                                                            });
                                        }
                                        catch
                                        {
                                            return false;
                                        }
                                    }
                                    return true;
                                },
                                success =>
                                {
                                    if (!success)
                                        Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PdfToJeggerFailure));
                                    HasFormPdfsBeenSaved = success;
                                });
        }

        /// <summary>
        /// Saves a document only if it has a report and the computer settings turn on PDF saving
        /// for its type. Any other type is left unsaved.
        /// </summary>
        private void SavePdfToJpegger(PrintReportDocumentDataModel document, List<ReportParameterViewModel> parameters)
        {
            if (document.ReportId != null)
            {
                var ableToSave = false;
                switch (document.DocumentType)
                {
                    case ShipmentDocument.BillOfLading:
                        // The bill of lading setting is found by the shipment's bill of lading
                        // name. If nothing matches, the document is not saved.
                        var bol = ComputerSettings.BillOfLadingList.FirstOrDefault(lading => lading.NameUdlvId == Shipment.BillOfLadingNameUdlvId);
                        if (bol != null)
                            ableToSave = bol.PdfToJpegger;
                        break;
                    case ShipmentDocument.DeliveryTicket:
                        ableToSave = ComputerSettings.DeliveryTicketPdfToJpegger;
                        break;
                    case ShipmentDocument.PackingList:
                        ableToSave = ComputerSettings.PackingListPdfToJpegger;
                        break;
                }
                if (ableToSave)
                    SavePdfToJpegger(document.DocumentType, (Guid) document.ReportId, parameters);
            }
        }

        /// <summary>
        /// Saves the report as a PDF in FormPdfDirectory, named by the shipment number, then
        /// registers the file with Jpegger under the shipment. The event code is the enum name of
        /// the document type, such as DeliveryTicket.
        /// </summary>
        public void SavePdfToJpegger(ShipmentDocument type, Guid reportId, List<ReportParameterViewModel> parameters)
        {
            var response = ReportHelper.SaveReportAsPdf(
                new SaveReportAsPdfRequest
                {
                    ReportId = reportId,
                    Directory = ComputerSettings.FormPdfDirectory,
                    Parameters = parameters,
                    UniqueIdentifier = ShipmentNumber.ToString(CultureInfo.InvariantCulture)
                });


            // A failed PDF save shows a status message and throws, so the batch loop counts it as
            // failed and a later Refresh tries again.
            if (!response.Success)
            {
                Helpers.StatusMessageHelper.Show(response.FailureInformation);
                throw new InvalidOperationException(response.FailureInformation);
            }

            // The record ties the file to the Shipments table. It uses the shipment number as
            // ticket number, the yard's Jpegger location, the PDF camera from the computer
            // settings, and the path the save returned.
            SingleFileCapture(new JpeggerInformation
            {
                Table = "Shipments",
                Camera_Name = ComputerSettings.CameraPdf,
                Ticket_Nbr = ShipmentNumber.ToString(CultureInfo.InvariantCulture),
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = type.ToString(),
                File_Name = response.FullFilePath
            });
        }

        /// <summary>
        /// A failed capture only shows a status message and does not throw. The PDF pass therefore
        /// still counts that document as saved and does not retry it.
        /// </summary>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            if (!Classes.Jpegger.SingleFileCapture(jpeggerInformation))
                Helpers.StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.JpeggerImagingFailure), ApplicationStatus.Ready);
        }
    }
}
