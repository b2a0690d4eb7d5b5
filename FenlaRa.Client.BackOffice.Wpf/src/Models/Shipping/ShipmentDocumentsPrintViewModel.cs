/*
 * Drives a shipment's document screen: it lists the documents to print, renders and files them as
 * PDFs, offers to email them, and starts invoicing. The constructor copies the shipment data into
 * properties, fills DocumentList, then starts the PDF capture and the email check, both of which
 * read those properties, so that order matters. Printing and previewing work on SelectedDocument,
 * whose setter re-evaluates which actions can run. Invoicing runs as a chain of steps: currency
 * choice, then a tax selection view, then a print-invoice view. Each step hands its result to the
 * next through callbacks.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    public class ShipmentDocumentsPrintViewModel : ViewModel
    {
        /// <summary>
        /// Copied from the shipment's InvoiceOnMillOn flag; GetTaxes uses it to pick the
        /// mill-weight amount over the ship-weight amount, and it is passed on to the print-invoice
        /// view.
        /// </summary>
        private readonly bool _invoiceMill;

        /// <summary>
        /// Set to true by PrintAllDocuments; Close reads it to decide whether to offer printing
        /// before the view closes.
        /// </summary>
        public bool IsPrinted { get; set; }
        private List<FreightRateInformation> _availableFreightRates = new List<FreightRateInformation>();
        private ObservableCollection<PrintReportDocumentDataModel> _documentList = new ObservableCollection<PrintReportDocumentDataModel>();
        private PrintReportDocumentDataModel _selectedDocument;
        private string _formDisclaimer;
        private bool _ratesAvailable;

        /// <summary>
        /// bolType becomes LadingType and decides whether a bill of lading is listed. isFirstClose
        /// controls both the unprinted-documents prompt in Close and whether an auto-send email
        /// goes out without asking.
        /// </summary>
        public ShipmentDocumentsPrintViewModel(ShipmentInfo shipInfo, Guid? bolType, bool isFirstClose = false)
        {
            IsPrinted = false;
            IsFirstClose = isFirstClose;

            ContractHeadId = shipInfo.ContractHeadId;
            InvoiceHeadId = shipInfo.InvoiceHeadId;
            ShipmentId = shipInfo.ShipmentId;
            BillToId = shipInfo.BillToCustomerId;

            ShipmentAmountByShipWeight = shipInfo.ShipWeightExtendedAmount;
            ShipmentAmountByMillWeight = shipInfo.MillWeightExtendedAmount;

            ShipmentNumber = shipInfo.ShipmentNumber;
            ShipmentType = shipInfo.ShipmentType;
            GrossWeight = shipInfo.ShipmentGrossWeight;
            TareWeight = shipInfo.ShipmentTareWeight;
            PackListHeadId = shipInfo.PackListHeadId;
            AvailableFreightRates = shipInfo.Rates;
            ShipmentStatus = shipInfo.ShipmentStatus;
            _ratesAvailable = AvailableFreightRates.Any();
            _invoiceMill = shipInfo.InvoiceOnMillOn;

            LadingType = bolType;
            // LoadData must run before SaveAllPdfToJpegger, which only looks at documents already
            // in DocumentList.
            LoadData();

            SaveAllPdfToJpegger();

            // Runs only when the shipment has a ContractHeadId, because the email setup is looked
            // up per contract.
            EmailAllDocuments();

            // Preview and Print can run only while an enabled document is selected. The
            // SelectedDocument setter calls InvalidateAllActions so that these checks are
            // re-evaluated.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Preview).Text, false, (a, o) => PreviewDocument(), (a, o) => (SelectedDocument != null && SelectedDocument.IsEnabled)));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Print).Text, false, (a, o) => PrintDocument(), (a, o) => (SelectedDocument != null && SelectedDocument.IsEnabled)));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintAll).Text, false, (a, o) => PrintAllDocuments()));
            // Invoice is available only while the shipment is still Started.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Invoice).Text, false, (a, o) => CreateInvoice(), (a, o) => ShipmentStatus == ShipmentStatus.Started));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Close()));
        }


        /// <summary>
        /// These captions come from TextOptions.TextList through First, which throws if the binding
        /// code has no entry.
        /// </summary>
        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipmentDocuments).Text;

        public string CopiesDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Copies).Text;

        public string PrinterDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Printer).Text;

        public long ShipmentNumber { get; set; }

        public FreightRateInformation SelectedFreightRate { get; set; }

        public List<FreightRateInformation> AvailableFreightRates
        {
            get { return _availableFreightRates; }
            set { _availableFreightRates = value; }
        }

        public ObservableCollection<PrintReportDocumentDataModel> DocumentList
        {
            get { return _documentList; }
            set { _documentList = value; }
        }

        /// <summary>
        /// Assigning this also re-checks every action's can-run condition, which is why
        /// PrintAllDocuments selects each document in turn before printing it.
        /// </summary>
        public PrintReportDocumentDataModel SelectedDocument
        {
            get { return _selectedDocument; }
            set
            {
                _selectedDocument = value;
                InvalidateAllActions();
            }
        }

        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public bool IsFirstClose { get; set; }
        /// <summary>
        /// Extended shipment amount priced on mill weight. GetTaxes uses it when _invoiceMill is
        /// set; otherwise it uses ShipmentAmountByShipWeight.
        /// </summary>
        public decimal ShipmentAmountByMillWeight;
        public decimal ShipmentAmountByShipWeight;

        public Guid? ContractHeadId { get; set; }
        /// <summary>
        /// Typed as object but cast to Guid in SetPrintReportDocumentDataModel, so when not null it
        /// must hold a boxed Guid.
        /// </summary>
        public object InvoiceHeadId { get; set; }

        public Guid BillToId;
        public Guid ShipmentId;
        public ContractShipmentType ShipmentType;
        public ShipmentStatus ShipmentStatus { get; set; }
        /// <summary>
        /// Identifies which bill of lading to use. It is matched against NameUdlvId in
        /// ComputerSettings.BillOfLadingList, and a null value means no bill of lading is listed or
        /// emailed.
        /// </summary>
        public Guid? LadingType;
        /// <summary>
        /// Key used for the packing list report; the packing list is only listed for purchase
        /// shipments that have it.
        /// </summary>
        public Guid? PackListHeadId;

        /// <summary>
        /// On the first close, if nothing was printed, asks whether to print all documents before
        /// the view is closed through the controller.
        /// </summary>
        private void Close()
        {
            if (!IsPrinted && IsFirstClose)
            {
                Helpers.MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.AllDocumentsNotPrinted), Helper.GetTextOptionsText(TextBindingName.Print),
                                     MessageBoxButtons.YesNo, MessageBoxImages.Information, m =>
                                     {
                                         if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                                             PrintAllDocuments();
                                     });
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Builds the document list in display order: packing list (purchase shipments with a pack
        /// list only), delivery ticket (always), then bill of lading (only with a LadingType). The
        /// packing list is keyed by PackListHeadId; the other two are keyed by ShipmentId.
        /// </summary>
        private void LoadData()
        {
            if (ShipmentType == ContractShipmentType.Purchase && PackListHeadId != null)
                DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.PackingList) { ParameterGuid = (Guid)PackListHeadId });
            DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.DeliveryTicket) { ParameterGuid = ShipmentId });
            if (LadingType != null)
                DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.BillOfLading, LadingType) { ParameterGuid = ShipmentId });

            // An empty property name notifies that every property changed, so the bound list
            // refreshes at once.
            NotifyChanged("");
        }

        /// <summary>
        /// A null service result is replaced by a populated null response, so the callback can test
        /// Success without a null check.
        /// </summary>
        private static GetShipmentEmailinformationResponse GetShipmentEmailInformation(GetShipmentEmailInformationRequest request)
        {
            var sh = new ServiceHelper();
            var response = sh.Call<IBackOfficeService>(service => service.GetShipmentEmailInformation(request)) as GetShipmentEmailinformationResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetShipmentEmailinformationResponse>();
            return response;
        }

        private void EmailAllDocuments()
        {
            // The lookup runs through AsyncWorker. Its response goes to the callback, which
            // continues only when the call succeeded and email is set up for this contract.
            if (ContractHeadId != null) AsyncWorker.Execute(() => GetShipmentEmailInformation(new GetShipmentEmailInformationRequest { ContractHeadId = (Guid)ContractHeadId }),
                                                  (GetShipmentEmailinformationResponse response) =>
                                                  {
                                                      if (response.Success && response.IsEmailSetup)
                                                      {
                                                          EmailAllDocuments(response.AutoSend, IsFirstClose);
                                                      }
                                                  });
        }

        /// <summary>
        /// Sends without asking only when the contract is set to auto-send and this is the first
        /// close. In every other case the user is asked to confirm, and a No answer sends nothing.
        /// </summary>
        private void EmailAllDocuments(bool autoSend, bool isFirstClose)
        {
            if (autoSend && isFirstClose) //Automatically send email
            {
                SendEmailAsync();
            }
            else
            {
                Helpers.MessageBoxHelper.Show("Email documents to assigned recipients?", Helper.GetTextOptionsText(TextBindingName.Email), MessageBoxButtons.YesNo, MessageBoxImages.Information,
                                     m =>
                                     {
                                         if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                                             SendEmailAsync();
                                     });
            }
        }

        /// <summary>
        /// Builds and sends the email through AsyncWorker, then reports the outcome as a status
        /// message: a warning on failure, a plain message on success.
        /// </summary>
        private void SendEmailAsync()
        {
            AsyncWorker.Execute(SendEmail,
                                response =>
                                {
                                    if (!response.Success)
                                    {
                                        Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FailedEmail), ApplicationStatus.Warning);
                                        return;
                                    }
                                    Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.EmailSuccess));
                                });
        }

        /// <summary>
        /// Prints each enabled document that has a ReportId, in list order, by selecting it and
        /// reusing PrintDocument. Selection is left on the last printed document. IsPrinted becomes
        /// true even if no document qualified.
        /// </summary>
        private void PrintAllDocuments()
        {
            // A document with zero copies or no printer is skipped inside PrintDocument, not here.
            foreach (var doc in DocumentList.Where(doc => doc.IsEnabled))
            {
                if (doc.ReportId != null)
                {
                    SelectedDocument = doc;
                    PrintDocument();
                }
            }

            IsPrinted = true;
        }

        /// <summary>
        /// Renders the enabled documents to PDF and files each one under the shipment number.
        /// Nothing happens for closed shipments or when no document is enabled.
        /// </summary>
        private void SaveAllPdfToJpegger()
        {
            if (ShipmentStatus == ShipmentStatus.Closed) return;
            var enabledDocuments = DocumentList.Where(doc => doc.IsEnabled).ToList();

            if (enabledDocuments.Any() == false) return;

            // When AllowSellPictureAccess is on, Jpegger.HideJpeggerPdfs is called for this ticket
            // number and location before the new captures are made.
            if (ComputerSettings.AllowSellPictureAccess) Jpegger.HideJpeggerPdfs(new JpeggerInformation
            {
                Ticket_Nbr = ShipmentNumber.ToString(CultureInfo.InvariantCulture),
                Location = YardOptions.JpeggerLocationCode
            });
            // The first document that throws ends the loop and returns false, so the documents
            // after it are not saved and the callback shows CaptureFailed.
            AsyncWorker.Execute(() =>
            {
                foreach (var document in enabledDocuments)
                {
                    try
                    {
                        // The list was copied with ToList above, so the loop works on a fixed
                        // snapshot of the enabled documents.
                        var d = document;
                        SavePdfToJpegger(d, new List<ReportParameterViewModel>
                                            {
                                                new ReportParameterViewModel
                                                {
                                                    // The filter name comes from GetParameterName, so a
                                                    // delivery ticket is filtered by ShipmentHeadId and
                                                    // a packing list by PackListHeadId.
                                                    ParameterName = GetParameterName(d.DocumentType),
                                                    GuidValue = d.ParameterGuid,
                                                    IsFilter = true,
                                                    ParameterType = ReportParameterControlTypes.Guid
                                                }
                                            }); // SEND PARAMETERS
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }, success =>
            {
                if (!success)
                {
                    Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.CaptureFailed), ApplicationStatus.Error);
                }
            });
        }

        /// <summary>
        /// Decides per document type whether a PDF copy is wanted, and does nothing for documents
        /// without a ReportId. A bill of lading follows the PdfToJpegger flag of the
        /// BillOfLadingList entry that matches LadingType, and is not saved when there is no match.
        /// Delivery tickets and packing lists follow their own computer settings. Sales invoices
        /// and sales orders are never saved here.
        /// </summary>
        private void SavePdfToJpegger(PrintReportDocumentDataModel document, List<ReportParameterViewModel> parameters)
        {
            if (document.ReportId != null)
            {
                var saveDocument = false;
                switch (document.DocumentType)
                {
                    case ShipmentDocument.BillOfLading:
                        var info = ComputerSettings.BillOfLadingList.FirstOrDefault(b => b.NameUdlvId == LadingType);
                        if (info != null) saveDocument = info.PdfToJpegger;
                        break;
                    case ShipmentDocument.DeliveryTicket:
                        saveDocument = ComputerSettings.DeliveryTicketPdfToJpegger;
                        break;
                    case ShipmentDocument.PackingList:
                        saveDocument = ComputerSettings.PackingListPdfToJpegger;
                        break;
                    case ShipmentDocument.SalesInvoice:
                        break;
                    case ShipmentDocument.SalesOrder:
                        break;
                }

                if (saveDocument)
                    SavePdfToJpegger(document.DocumentType, (Guid)document.ReportId, parameters);
            }
        }

        /// <summary>
        /// Renders the report to FormPdfDirectory, named uniquely by shipment number, then hands
        /// the resulting file path to SingleFileCapture. The table is Shipments, and the event code
        /// is the enum name of the document type, such as DeliveryTicket.
        /// </summary>
        private void SavePdfToJpegger(ShipmentDocument type, Guid reportId, List<ReportParameterViewModel> parameters)
        {
            var response = ReportHelper.SaveReportAsPdf(new SaveReportAsPdfRequest
                                                        {
                                                            ReportId = reportId,
                                                            Directory = ComputerSettings.FormPdfDirectory,
                                                            Parameters = parameters,
                                                            UniqueIdentifier = ShipmentNumber.ToString(CultureInfo.InvariantCulture)
                                                        });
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
        /// A false result from Jpegger.SingleFileCapture only shows a PdfNotFound status message;
        /// it does not throw, so the caller's loop goes on.
        /// </summary>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
                Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PdfNotFound));
        }

        /// <summary>
        /// For each report linked to the contract, the method classifies the report with
        /// GetDocumentType and builds its key with SetPrintReportDocumentDataModel. It then renders
        /// the report to a named PDF, copies that file to the server temp area, and collects the
        /// name as an attachment. Any exception becomes a failed response carrying the exception
        /// message. With no ContractHeadId, the method returns a new, unfilled SendEmailResponse.
        /// </summary>
        private SendEmailResponse SendEmail()
        {
            try
            {
                var resp = new SendEmailResponse();
                if (ContractHeadId != null)
                {
                    var key = (Guid)ContractHeadId;
                    var fileList = new List<string>();
                    var reportEntityXLinkInformationList = Helper.GetReportToEntityXLinkInformationList(key);
                    // One timestamp is taken for the whole send, so every attachment in this email
                    // carries the same suffix.
                    var dateString = DateTime.Now.ToString("MMddyyyyhhmmssffff");
                    foreach (var reportToEntityXLinkInformation in reportEntityXLinkInformationList)
                    {
                        var reportQuickInformation = Helper.GetReportQuickInformation(reportToEntityXLinkInformation.ReportId);
                        bool docFound;
                        // Report ids that match no configured document type are skipped, because
                        // the document type returned for them is only a default.
                        var document = GetDocumentType(reportToEntityXLinkInformation.ReportId, out docFound);
                        if (docFound)
                        {
                            var documentParameters = SetPrintReportDocumentDataModel(document);
                            if (reportQuickInformation != null && documentParameters != null)
                            {
                                // Documents whose key equals Guid.Empty are neither rendered nor
                                // attached.
                                if (!documentParameters.ParameterGuid.Equals(Guid.Empty))
                                {
                                    // The name is the document title, an underscore, and the
                                    // timestamp, with a .pdf extension. The report receives this
                                    // name through the FILENAME parameter so that
                                    // SaveFileToServerTemp can find the same file afterward.
                                    var fileName = string.Format("{0}_{1}.pdf",
                                            documentParameters.DocumentTitle, dateString);

                                    var parameters = new List<ReportParameterViewModel>
                                                         {
                                                             new ReportParameterViewModel
                                                                 {
                                                                     ParameterName = GetParameterName(document),
                                                                     GuidValue = documentParameters.ParameterGuid,
                                                                     IsFilter = true,
                                                                     ParameterType = ReportParameterControlTypes.Guid
                                                                 },
                                                             new ReportParameterViewModel()
                                                                 {
                                                                     ParameterName = "FILENAME",
                                                                     TextValue = fileName,
                                                                     ParameterType = ReportParameterControlTypes.Text
                                                                 }
                                                         };
                                    Helper.SaveReport(reportQuickInformation, parameters);
                                    Helper.SaveFileToServerTemp(fileName);
                                    fileList.Add(fileName);
                                }
                            }
                        }
                    }

                    // The email references the contract, and its attachments are the file names
                    // collected above; the list may be empty if no linked report qualified.
                    resp = EmailHelper.SendEmailFromServer(new EmailSendInformation()
                    {
                        AttachmentFileNameList = fileList,
                        HasAttachments = true,
                        HasReferenceId = true,
                        ReferenceId = (Guid)ContractHeadId,
                        Subject = ("Shipment Documents"),
                        Body = ("Please see the attached documents.")
                    });
                }
                return resp;
            }
            catch (Exception ex)
            {
                return new SendEmailResponse { Success = false, FailureInformation = ex.Message };
            }
        }

        /// <summary>
        /// Maps a document type to the report filter parameter that takes its key. Delivery tickets
        /// and bills of lading both filter by ShipmentHeadId. Any type not listed gives an empty
        /// name.
        /// </summary>
        private string GetParameterName(ShipmentDocument docType)
        {
            var parameterName = string.Empty;
            switch (docType)
            {
                case ShipmentDocument.PackingList:
                    parameterName = "PackListHeadId";
                    break;
                case ShipmentDocument.DeliveryTicket:
                    parameterName = "ShipmentHeadId";
                    break;
                case ShipmentDocument.BillOfLading:
                    parameterName = "ShipmentHeadId";
                    break;
                case ShipmentDocument.SalesInvoice:
                    parameterName = "InvoiceHeadId";
                    break;
                case ShipmentDocument.SalesOrder:
                    parameterName = "ContractHeadId";
                    break;
            }
            return parameterName;
        }

        /// <summary>
        /// Builds a document model with the key matching its type, using the same keys as LoadData
        /// plus invoice and contract keys for sales documents. It returns null for a bill of lading
        /// when there is no LadingType. When the source id is null, the key is left unassigned.
        /// </summary>
        private PrintReportDocumentDataModel SetPrintReportDocumentDataModel(ShipmentDocument docType)
        {
            PrintReportDocumentDataModel doc = null;
            switch (docType)
            {
                case ShipmentDocument.PackingList:
                    doc = new PrintReportDocumentDataModel(docType);
                    if (PackListHeadId != null) doc.ParameterGuid = (Guid)PackListHeadId;
                    break;
                case ShipmentDocument.DeliveryTicket:
                    doc = new PrintReportDocumentDataModel(docType)
                    {
                        ParameterGuid = ShipmentId
                    };
                    break;
                case ShipmentDocument.BillOfLading:
                    if (LadingType != null)
                    {
                        doc = new PrintReportDocumentDataModel(docType, LadingType);
                        doc.ParameterGuid = ShipmentId;
                    }
                    break;
                case ShipmentDocument.SalesInvoice:
                    doc = new PrintReportDocumentDataModel(docType);
                    if (InvoiceHeadId != null) doc.ParameterGuid = (Guid)(InvoiceHeadId);
                    break;
                case ShipmentDocument.SalesOrder:
                    doc = new PrintReportDocumentDataModel(docType);
                    if (ContractHeadId != null) doc.ParameterGuid = (Guid)(ContractHeadId);
                    break;
            }

            return doc;
        }
        /// <summary>
        /// Checks the configured report ids in a fixed order: bill of lading, delivery ticket,
        /// packing list, sales invoice, sales order. The first match wins. When nothing matches,
        /// docFound is false and the returned BillOfLading is only a default, so callers must check
        /// docFound first.
        /// </summary>
        private ShipmentDocument GetDocumentType(Guid reportId, out bool docFound)
        {
            var docType = ShipmentDocument.BillOfLading;
            if (ComputerSettings.BillOfLadingList.Any(b => b.PrintReportId == reportId))
            {
                docType = ShipmentDocument.BillOfLading;
                docFound = true;
            }
            else if (ComputerSettings.DeliveryTicketReportId == reportId)
            {
                docType = ShipmentDocument.DeliveryTicket;
                docFound = true;
            }
            else if (ComputerSettings.PackingListReportId == reportId)
            {
                docType = ShipmentDocument.PackingList;
                docFound = true;
            }
            else if (ComputerSettings.SalesInvoiceReportId == reportId)
            {
                docType = ShipmentDocument.SalesInvoice;
                docFound = true;
            }
            else if (ComputerSettings.SalesOrderReportId == reportId)
            {
                docType = ShipmentDocument.SalesOrder;
                docFound = true;
            }
            else
            {
                docFound = false;
            }

            return docType;
        }
        /// <summary>
        /// Previews only documents with a ReportId. The filter is PackListHeadId for packing lists
        /// and ShipmentHeadId for every other type.
        /// </summary>
        private void PreviewDocument()
        {
            if (SelectedDocument == null || !SelectedDocument.ReportId.HasValue) return;

            Helper.PreviewReportByIdPopUp(SelectedDocument.ReportId.Value,
                                       new ReportParameterViewModel
                                       {
                                           GuidValue = SelectedDocument.ParameterGuid,
                                           ParameterType = ReportParameterControlTypes.Guid,
                                           ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" : "ShipmentHeadId",
                                           IsFilter = true
                                       });
        }

        /// <summary>
        /// Skips documents with no selection, zero copies or no ReportId, and shows PrinterNotFound
        /// when no printer is chosen. Otherwise it sends the key filter, the printer name and the
        /// copy count as report parameters.
        /// </summary>
        private void PrintDocument()
        {
            if (SelectedDocument == null || SelectedDocument.PrintCopies == 0 || !SelectedDocument.ReportId.HasValue) return;

            var printer = SelectedDocument.SelectedPrinter;

            if (string.IsNullOrEmpty(printer))
            {
                Helpers.MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrinterNotFound).Text);
                return;
            }

            var copies = SelectedDocument.PrintCopies;

            var reportParameters = new List<ReportParameterViewModel>
                                   {
                                       new ReportParameterViewModel
                                       {
                                           // The filter name is chosen the same way as in
                                           // PreviewDocument, not through GetParameterName.
                                           ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" : "ShipmentHeadId",
                                           GuidValue = SelectedDocument.ParameterGuid,
                                           IsFilter = true,
                                           ParameterType = ReportParameterControlTypes.Guid
                                       },
                                       new ReportParameterViewModel
                                       {
                                           ParameterName = "Printer",
                                           TextValue = printer,
                                           ParameterType = ReportParameterControlTypes.Text
                                       },
                                       new ReportParameterViewModel
                                       {
                                           ParameterName = "NumberPrintCopies",
                                           TextValue = copies == 0 ? "1" : copies.ToString(),
                                           ParameterType = ReportParameterControlTypes.Text
                                       }
                                   };

            Helper.PrintReportById(SelectedDocument.ReportId.Value, reportParameters, true);
        }

        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }

        /// <summary>
        /// On a failed call the error is shown and an empty list is returned, so
        /// CreateInvoiceImplementation then also reports that no currencies are available.
        /// </summary>
        private List<CurrencyInformation> AvailableCurrencies()
        {
            var currencies = new List<CurrencyInformation>();
            var response = GetCurrencyList(new GetCurrencyListRequest());
            if (response.Success)
            {
                currencies.AddRange(response.CurrencyList.Select(currencyConversionInformation => currencyConversionInformation));
            }
            else
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return currencies;
        }

        private void CreateInvoice()
        {
            CreateInvoiceImplementation();
        }

        /// <summary>
        /// No currencies stops with a message, exactly one goes straight to tax selection, and more
        /// than one shows a chooser. In the chooser, each currency button continues with its own
        /// id, and Cancel ends the flow.
        /// </summary>
        private void CreateInvoiceImplementation()
        {
            var currencies = AvailableCurrencies();
            if (!currencies.Any())
            {
                Helpers.MessageBoxHelper.Show("No available currencies at this time.", "", MessageBoxButtons.Ok);
                return;
            }

            if (currencies.Count > 1)
            {
                var currencyList = new List<IViewAction>();
                foreach (CurrencyInformation currency in currencies)
                {
                    // Copying the id into a local variable makes each button's lambda capture the
                    // currency of that iteration.
                    var currencyId = currency.Id;
                    currencyList.Add(new MessageBoxViewAction(currency.Code, false, (a, o) => GetTaxes(currencyId)));
                }
                currencyList.Add(new MessageBoxViewAction("Cancel", false, (a, o) =>
                                                                               {
                                                                                   // Do Nothing.
                                                                               }));

                Helpers.MessageBoxHelper.Show("Select Invoice Currency", "Invoice", MessageBoxButtons.Ok, actions: currencyList);
                return;
            }
            GetTaxes(currencies.First().Id);
        }

        /// <summary>
        /// Opens the SelectTaxes view with the bill-to customer and the amount to tax. The amount
        /// is the mill-weight figure when _invoiceMill is set, so with mill 1200.50 and ship
        /// 1180.00 the view receives 1200.50. The chosen currency is carried into the close
        /// callback through the lambda.
        /// </summary>
        private void GetTaxes(Guid currencyId)
        {
            var amount = _invoiceMill ? ShipmentAmountByMillWeight : ShipmentAmountByShipWeight;
            var events = new ViewResultEventSinks
            {
                ViewClosed = (s, a) => GetTaxesResults(currencyId, a),
            };
            var taxParameters = new { Amount = amount, BillToId };
            Controller.Action("Shipping", "SelectTaxes", taxParameters, events);
        }

        /// <summary>
        /// Stops when the closed view is not a SelectSalesTaxViewModel or was cancelled. Otherwise
        /// it copies only the selected taxes into InvoiceTaxInformation and passes them, with the
        /// currency, on to invoice creation.
        /// </summary>
        private void GetTaxesResults(Guid parameter, ViewResultEventArgs args)
        {
            var result = args.ViewResult;
            var model = result.Model as SelectSalesTaxViewModel;
            if (model == null || model.IsCancel) return;

            var taxInfo = model.InvoiceTaxList.Where(tx => tx.IsSelected)
                .Select(tax => new InvoiceTaxInformation
                {
                    TaxAmount = tax.TaxAmount,
                    TaxPercent = tax.TaxPercent,
                    SalesTaxId = tax.SalesTaxId,
                    TaxName = tax.TaxName
                })
                .ToList();

            InvoiceShipmentImplementation(parameter, taxInfo);
        }

        /// <summary>
        /// Builds a new, unprinted invoice for this shipment's bill-to customer and yard, in the
        /// chosen currency, dated now. Its originating document number is the shipment number. The
        /// invoice is then handed to the PrintInvoice view with the mill flag.
        /// </summary>
        private void InvoiceShipmentImplementation(Guid selectedCurrencyId, List<InvoiceTaxInformation> taxes)
        {
            var invoice = new InvoiceInformation
            {
                Id = Guid.NewGuid(),
                CustomerId = BillToId,
                ShipmentIds = new List<Guid> { ShipmentId },
                YardId = YardOptions.YardId,
                CurrencyId = selectedCurrencyId,
                DateCreated = DateTime.Now,
                InvoiceDate = DateTime.Now,
                Printed = false,
                Taxes = taxes,
                OriginationDocumentNumber = ShipmentNumber
            };

            // Each tax row is linked to the invoice by its newly generated Id, so the invoice and
            // its taxes share one key before leaving this view model.
            invoice.Taxes.ForEach(tx => tx.InvoiceHeadId = invoice.Id);

            var parameters = new { Invoice = invoice, InvoiceMill = _invoiceMill };
            Controller.Action("Shipping", "PrintInvoice", parameters);
        }
    }
}
