/*
 * Builds the list of printable shipping documents for one transfer and lets the user preview them,
 * print one or print all of them, and in the background saves enabled documents as PDFs and passes
 * them to Jpegger. The constructor runs LoadData to fill DocumentList from the transfer and then
 * starts the background PDF export, so the export sees the loaded list. Preview and print work on
 * SelectedDocument. PrintAllDocuments moves SelectedDocument through the list and reuses
 * PrintDocument. The export goes through two private steps: the first builds report parameters per
 * document, and the second checks per-type computer settings before calling the public
 * save-and-capture methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    ///Class TransferDocumentsPrintViewModel
    /// </summary>
    public class TransferDocumentsPrintViewModel : ViewModel, IViewModelExtended
    {
        #region Fields

        /// <summary>
        /// The bill to Id
        /// </summary>
        public Guid BillToId;

        /// <summary>
        /// Backing field for SelectedDocument; its setter also invalidates the view actions.
        /// </summary>
        private PrintReportDocumentDataModel _selectedDocument;
        private ObservableCollection<PrintReportDocumentDataModel> _documentList = new ObservableCollection<PrintReportDocumentDataModel>();
        private TicketInformation _ticket;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferDocumentsPrintViewModel"/> class.
        /// </summary>
        /// <param name="transfer">The transfer.</param>
        public TransferDocumentsPrintViewModel(TransferSentHeadPrintDataModel transfer)
        {
            // Transfer must be assigned before LoadData, because LoadData and the Jpegger export
            // both read its ids, type and number.
            Transfer = transfer;
            LoadData();

            // Must follow LoadData because it takes the enabled documents from DocumentList; the
            // work runs through AsyncWorker, so construction finishes without waiting for the
            // PDFs.
            SavePdfToJpegger();

            // Each caption is looked up with First, which throws if TextOptions has no entry for
            // that binding code, so a missing text stops construction.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CloseDialogue).Text, false, a =>
            {
                Controller.CloseViewForModel(this);
            })
            {
                IconCssClassResource = "CODE.Framework-Icon-ClosePane"
            });

            // Preview, print and print-all act on SelectedDocument or DocumentList, not on a
            // command parameter.
            PreviewCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Preview).Text, false, a => PreviewDocument());

            PrintCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Print).Text, false, a => PrintDocument());

            PrintAllCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintAll).Text, false, a => PrintAllDocuments());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the copies display.
        /// </summary>
        /// <value>
        /// The copies display.
        /// </value>
        public string CopiesDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Copies).Text; } }
        /// <summary>
        /// Gets or sets the create freight ticket command.
        /// </summary>
        /// <value>
        /// The create freight ticket command.
        /// </value>
        public ViewAction CreateFreightTicketCmd { get; set; }

        /// <summary>
        /// Gets or sets the collection of Document List.
        /// </summary>
        /// <value>
        /// The collection of DocumentList.
        /// </value>
        public ObservableCollection<PrintReportDocumentDataModel> DocumentList
        {
            get { return _documentList; }
            set { _documentList = value; }
        }

        public ViewAction PreviewCmd { get; set; }

        public ViewAction PrintAllCmd { get; set; }

        public ViewAction PrintCmd { get; set; }

        /// <summary>
        /// Gets the printer display.
        /// </summary>
        /// <value>
        /// The printer display.
        /// </value>
        public string PrinterDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Printer).Text; } }

        /// <summary>
        /// Setting this calls InvalidateAllActions so the view actions are re-evaluated for the new
        /// selection.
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

        /// <summary>
        /// Gets or sets the transfer.
        /// </summary>
        /// <value>
        /// The transfer.
        /// </value>
        public TransferSentHeadPrintDataModel Transfer { get; set; }

        /// <summary>
        /// Gets the view title.
        /// </summary>
        /// <value>
        /// The view title.
        /// </value>
        public string ViewTitle { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintTransferDocuments).Text; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is cancel; otherwise, <c>false</c>.
        /// </value>
        public bool IsCancel { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Saves the PDF to jpegger.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="reportId">The report identifier.</param>
        /// <param name="parameters">The parameters.</param>
        public void SavePdfToJpegger(ShipmentDocument type, Guid reportId, List<ReportParameterViewModel> parameters)
        {
            // The ticket number is the transfer number prefixed with T, so transfer 1234 gives
            // "T1234"; the invariant culture keeps the digits free of local formatting, and the
            // same value names the PDF and the capture record.
            var ticketNbr = $"T{Transfer.TransferNumber.ToString(CultureInfo.InvariantCulture)}";

            var response = ReportHelper.SaveReportAsPdf(new SaveReportAsPdfRequest
            {
                ReportId = reportId,
                Directory = ComputerSettings.FormPdfDirectory,
                Parameters = parameters,
                UniqueIdentifier = ticketNbr
            });

            // On failure the status bar shows the report error and no capture is attempted;
            // nothing is thrown to the caller.
            if (!response.Success)
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failed, DispatcherPriority.ApplicationIdle);
                return;
            }

            // Event_Code is the enum name of the document type, for example "DeliveryTicket", and
            // File_Name is the path of the PDF just saved.
            SingleFileCapture(new JpeggerInformation
            {
                Table = "Shipments",
                Camera_Name = ComputerSettings.CameraPdf,
                Ticket_Nbr = ticketNbr,
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = type.ToString(),
                File_Name = response.FullFilePath
            });
        }

        /// <summary>
        /// Singles the file capture.
        /// </summary>
        /// <param name="jpeggerInformation">The jpegger information.</param>
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            // A failed capture is reported only as a status message with the Loading status; the
            // caller is not told and no exception is raised.
            if (!Jpegger.SingleFileCapture(jpeggerInformation))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.JpeggerFail), ApplicationStatus.Loading, DispatcherPriority.ApplicationIdle);
            }
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        private void LoadData()
        {
            // Clearing first lets the list be rebuilt without duplicating entries.
            DocumentList.Clear();

            // A packing list is added only for wood transfers that have a pack-list head id; its
            // ParameterGuid is that head id rather than the transfer id.
            if (Transfer.ShipmentType == ContractShipmentType.Wood) // Wood Transfer uses the PackingList
            {
                // Load Packing List on Wood Transfer
                if (Transfer.TransferPackListHeadId != null)
                    DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.PackingList)
                    {
                        ParameterGuid = Transfer.TransferPackListHeadId.Value
                    });
            }
            // If creating the bill-of-lading entry throws, a notification is shown and loading
            // continues, so the delivery ticket is still added.
            if (Transfer.BillOfLadingNameUdlvId != null)
            {
                try
                {
                    DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.BillOfLading, Transfer.BillOfLadingNameUdlvId)
                    {
                        ParameterGuid = Transfer.Id
                    });
                }
                catch (Exception)
                {
                   Controller.Notification( TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SupplierBillOfLadingLoadException).Text,"","", "", null);
                }
            }

            // The delivery ticket is always added, so the list ends with it after any packing list
            // and bill of lading.
            DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.DeliveryTicket)
            {
                ParameterGuid = Transfer.Id
            });

            // Raises a change notification so bound views refresh after the list is rebuilt.
            NotifyChanged("");
        }




        /// <summary>
        /// Previews the document.
        /// </summary>
        private void PreviewDocument()
        {
            // Preview needs a selected, enabled document that has a report; otherwise it does
            // nothing.
            if (SelectedDocument == null || SelectedDocument.ReportId == null) return;
            if (!SelectedDocument.IsEnabled) return;

            // Set the default parameters.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    // For a packing list the guid is the pack-list head id and the parameter is
                    // "PackListHeadId"; for every other type it is the transfer id under
                    // "TransferHeadId".
                    GuidValue = SelectedDocument.ParameterGuid,
                    ParameterType = ReportParameterControlTypes.Enumeration,
                    ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" :"TransferHeadId",
                    IsFilter = true
                },
                new ReportParameterViewModel{
                    ParameterName="IsTransfer",
                    BoolValue=true,
                    ParameterType = ReportParameterControlTypes.Bool, 
                    IsFilter=true
                }
            };

            // Preview sends only the two filter parameters; printer and copies are used only when
            // printing.
            Helper.PreviewReportByIdPopUp(SelectedDocument.ReportId.Value, parameters);
        }

        /// <summary>
        /// Print All Documents.
        /// </summary>
        private void PrintAllDocuments()
        {
            // Only enabled documents with a report are printed; each one becomes SelectedDocument
            // in turn, which invalidates actions each time and leaves the last printed document
            // selected.
            foreach (var document in DocumentList.Where(doc => doc.IsEnabled))
            {
                if (document.ReportId == null) continue;
                SelectedDocument = document;
                PrintDocument();
            }
        }

        /// <summary>
        /// Prints the document.
        /// </summary>
        private void PrintDocument()
        {
            // A document with zero copies is skipped silently, as is one with no report.
            if (SelectedDocument == null || SelectedDocument.PrintCopies == 0 || SelectedDocument.ReportId == null)
                return;

            var printer = SelectedDocument.SelectedPrinter;
            // A null or empty printer name stops printing with a message box instead of sending
            // the job.
            if (string.IsNullOrEmpty(printer) || printer == null)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PrinterCanNotBeNull));
                return;
            }

            var documentCopies = SelectedDocument.PrintCopies;

            // Printer and copy count go to the report as text parameters, so 3 copies is passed as
            // "3".
            var parameters = new List<ReportParameterViewModel>()
            {
                new ReportParameterViewModel{ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList ? "PackListHeadId" :"TransferHeadId", GuidValue = SelectedDocument.ParameterGuid ,IsFilter = true, ParameterType = ReportParameterControlTypes.Enumeration}, 
                new ReportParameterViewModel{ParameterName = "IsTransfer", BoolValue = true,ParameterType = ReportParameterControlTypes.Bool, IsFilter=true},
                new ReportParameterViewModel{ParameterName = "Printer", TextValue = printer, ParameterType = ReportParameterControlTypes.String}, 
                new ReportParameterViewModel{ParameterName = "NumberPrintCopies", TextValue = documentCopies == 0 ? "1" : documentCopies.ToString(), ParameterType = ReportParameterControlTypes.String}, 
            };

            Helper.PrintReportById(SelectedDocument.ReportId.Value, parameters, true);
        }

        /// <summary>
        /// Saves the PDF to jpegger.
        /// </summary>
        private void SavePdfToJpegger()
        {
            // Where is deferred, so this filter is evaluated inside the worker when the loop
            // enumerates it, against DocumentList as it is then.
            var reportParameters = DocumentList.Where(doc => doc.IsEnabled);

            AsyncWorker.Execute(() =>
            {
                foreach (var document in reportParameters)
                {
                    try
                    {
                        // The parameter name comes from ReportHelper by document type, unlike
                        // preview and print, which choose it inline.
                        var doc = document;

                        var parameters = new List<ReportParameterViewModel>
                        {
                            new ReportParameterViewModel{ParameterName = ReportHelper.GetShipmentDocumentParameterName(doc.DocumentType), GuidValue = doc.ParameterGuid ,IsFilter = true, ParameterType = ReportParameterControlTypes.Enumeration},
                            new ReportParameterViewModel{ParameterName="IsTransfer",BoolValue=true,ParameterType = ReportParameterControlTypes.Bool, IsFilter=true}
                        };
                        SavePdfToJpegger(doc, parameters);
                    }
                    catch
                    {
                        // Any exception ends the whole loop, so later documents are not exported,
                        // and false is passed to the completion callback.
                        return false;
                    }
                }

                return true;

            }, success =>
            {
                // The completion callback reports a general PDF failure only when the loop was cut
                // short by an exception.
                if (!success)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.GeneratePdfFailed), ApplicationStatus.Failed, DispatcherPriority.ApplicationIdle);
                }
            });
        }


        /// <summary>
        /// Saves the PDF to jpegger.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="parameters">The parameters.</param>
        private void SavePdfToJpegger(PrintReportDocumentDataModel document, List<ReportParameterViewModel> parameters)
        {
            // Documents without a report id are never exported.
            if (document.ReportId == null) return;
            var sendToJpegger = false;

            // Whether a PDF goes to Jpegger is decided per document type from computer settings;
            // any other type leaves the flag false.
            switch (document.DocumentType)
            {
                case ShipmentDocument.BillOfLading:
                    // The bill-of-lading setting is matched on the transfer's NameUdlvId; if no
                    // matching entry exists, the bill of lading is not sent.
                    var billOfLading = ComputerSettings.BillOfLadingList.FirstOrDefault(lading => lading.NameUdlvId == Transfer.BillOfLadingNameUdlvId);
                    if (billOfLading != null)
                    {
                        sendToJpegger = billOfLading.PdfToJpegger;
                    }
                    break;

                case ShipmentDocument.DeliveryTicket:
                    sendToJpegger = ComputerSettings.DeliveryTicketPdfToJpegger;
                    break;

                case ShipmentDocument.PackingList:
                    sendToJpegger = ComputerSettings.PackingListPdfToJpegger;
                    break;
            }

            // Hands over to the public overload, which saves the PDF and then records the capture.
            if (sendToJpegger) SavePdfToJpegger(document.DocumentType, document.ReportId.Value, parameters);
        }
        #endregion
    }
}
