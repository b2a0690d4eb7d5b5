/*
 * Drives a WPF window that batch prints customer certificates and their mailing labels for one or
 * more yards. Construction loads the local printers and fetches certificates from the back-office
 * service in the background; SetCertificates then splits them into an unprinted list and a
 * batch-flagged list. Reading BatchCount filters both lists by the chosen application type and the
 * two selection flags, and stores the result in the shared _printCertificateCollection that the
 * Print action works from. Each print pass records the print date through the service and reloads
 * the lists. Certificate PDFs can also be saved to a folder and passed to Jpegger capture through
 * a completion callback.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using Information = FenlaRa.Service.Contracts.BackOffice.Information;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class BatchPrintCertificateViewModel : ViewModel
    {
        public BatchPrintCertificateViewModel()
        {
            // Printers load synchronously, but LoadAllBatchCertificates only starts a background
            // request, so both certificate collections are still empty when the constructor
            // returns.
            LoadPrinters();
            LoadAllBatchCertificates();
            // The Print action acts on whatever list the last read of BatchCount produced; Cancel
            // simply closes this view through the controller.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintText), false, (a, o) => Print(), brushResourceKey: "CODE.Framework-Icon-Print"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelText), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Passing false sends the chosen folder to PdfFolderFilePath, the folder that SavePdf
            // prefers over the computer-wide PDF directory.
            PdfDirectorySearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LookupDirectory), false, (a, o) => DirectoryLookup(false));
            YardSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardsText), false, (a, o) => EditYards());
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BatchPrintText) + ": " + Helper.GetTextOptionsText(TextBindingName.CertificateText); }
        }

        /// <summary>
        /// The caption properties from here to SaveToJpeggerCustCertsDisplay look up their
        /// localized text through Helper.GetTextOptionsText on every read and keep no cached copy.
        /// </summary>
        public string PrintSelectionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintSelectionDisplay); }
        }
        public string PrintOptionsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintOptionsDisplay); }
        }

        public string CodeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CodeText); }
        }

        public string YardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.YardText); }
        }

        public string NotPrintedDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NotPrintedDisplay); }
        }

        public string BatchPrintDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BatchPrintText); }
        }
        public string BatchCountDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BatchCountDisplay); }
        }

        public string PrintMailingLabelsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintMailingLabelsDisplay); }
        }
        public string PrintCertificatesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintCertificatesDisplay); }
        }

        public string PrinterDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrinterDisplay); }
        }

        public string SavePdfToFolderDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SavePdfToFolderDisplay); }
        }

        public string FilePathDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FilePathDisplay); }
        }

        public string SaveToJpeggerCustCertsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SaveToJpeggerCustCertsDisplay); }
        }

        public ViewAction YardSearchCommand { get; set; }

        public ViewAction GetPrinterCommand { get; set; }
        public ViewAction PdfDirectorySearchCommand { get; set; }
        public ViewAction CustCertsDirectorySearchCommand { get; set; }

        /// <summary>
        /// Builds a new bindable list of the CertificateApplicationType values on every read;
        /// SetCertificates takes its first entry as the default selection.
        /// </summary>
        public List<EnumsForBinding<CertificateApplicationType>> ApplicationTypeList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<CertificateApplicationType>();

                return list;
            }
        }

        private CertificateApplicationType _selectedApplicationType;

        public CertificateApplicationType SelectedApplicationType
        {
            get { return _selectedApplicationType; }
            // Raising BatchCount as well makes the view read the count again, and that read
            // rebuilds the print list for the new application type.
            set
            {
                _selectedApplicationType = value;
                NotifyChanged("BatchCount");
                NotifyChanged("SelectedApplicationType");
            }
        }

        public ObservableCollection<Information.PrinterInformation> PrinterList
        {
            get { return _printerList; }
            set
            {
                _printerList = value;
                NotifyChanged("PrinterList");
            }
        }

        /// <summary>
        /// Plain property with no change notification; only certificate printing uses it, while
        /// mailing labels go to the printer named in ComputerSettings.
        /// </summary>
        public Information.PrinterInformation SelectedPrinter { get; set; }

        private ObservableCollection<Information.PrinterInformation> _printerList;

        public int BatchCount
        {
            // Besides returning a count, this getter replaces _printCertificateCollection, so the
            // list Print uses is whatever the most recent read built. With neither flag set the
            // list stays empty and the count is 0.
            get
            {
                _printCertificateCollection = new List<CertificateQuickListDataViewModel>();

                List<CertificateQuickListDataViewModel> batchCollection = new List<CertificateQuickListDataViewModel>();
                // ApplicationType is compared as an int, so a certificate whose type does not
                // match the selected enum value is left out of both filtered lists.
                BatchCertificateCollection.Where(ct => ct.ApplicationType == (int)SelectedApplicationType).ToList()
                    .ForEach(batchCollection.Add);

                List<CertificateQuickListDataViewModel> unprintedCollection = new List<CertificateQuickListDataViewModel>();
                UnprintedCertificateCollection.Where(ct => ct.ApplicationType == (int)SelectedApplicationType).ToList()
                    .ForEach(unprintedCollection.Add);

                // Only batch-flagged certificates are chosen when BatchPrintFlag alone is set; the
                // next if is false in that case and its else-if needs both flags, so this choice
                // stands.
                if (BatchPrintFlag && !NotPrintedFlag)
                {
                    _printCertificateCollection = batchCollection.ToList();
                    }

                if (NotPrintedFlag && !BatchPrintFlag)
                {
                     _printCertificateCollection = unprintedCollection.ToList();
                   }

                else if (BatchPrintFlag && NotPrintedFlag)
                {
                    // With both flags set, start from the batch list and append the unprinted
                    // certificates whose Id is not already in it. Example: batch Ids A and B,
                    // unprinted Ids B and C give A, B, C and a count of 3.
                    _printCertificateCollection = batchCollection.ToList();

                    var notAddedItems = unprintedCollection.Where(it => !batchCollection.Any(b => b.Id == it.Id)).ToList();

                    _printCertificateCollection = _printCertificateCollection.Concat(notAddedItems).ToList();
                }
                return _printCertificateCollection.Count;
            }
            set { _batchCount = value; }
        }


        public bool NotPrintedFlag
        {
            get { return _notPrintedFlag; }
            // The flag setters raise only BatchCount, which makes the view recompute the count and
            // with it the print list.
            set
            {
                _notPrintedFlag = value;
                NotifyChanged("BatchCount");
            }
        }

        public bool BatchPrintFlag
        {
            get { return _batchPrintFlag; }
            set
            {
                _batchPrintFlag = value;
                NotifyChanged("BatchCount");
            }
        }

        private int _batchCount = 0;
        private bool _notPrintedFlag = false;
        private bool _batchPrintFlag;

        /// <summary>
        /// Auto property with no notification; Print checks it together with PrintCertificates to
        /// decide whether anything was chosen.
        /// </summary>
        public bool PrintMailingLabels { get; set; }

        public bool PrintCertificates
        {
            get { return _printCertificates; }
            set
            {
                _printCertificates = value;
                NotifyChanged("PrintCertificates");
            }
        }

        public bool SavePdfToFolder
        {
            get { return _savePdfToFolder; }
            set
            {
                _savePdfToFolder = value;
                NotifyChanged("SavePdfToFolder");
            }
        }

        public bool SaveToJpeggerCustCerts
        {
            get { return _saveToJpeggerCustCerts; }
            set
            {
                _saveToJpeggerCustCerts = value;
                NotifyChanged("SaveToJpeggerCustCerts");
            }
        }

        private bool _printCertificates = false;
        private bool _savePdfToFolder = false;
        private bool _saveToJpeggerCustCerts = false;
        private string _pdfFolderFilePath;

        public string PdfFolderFilePath
        {
            get { return _pdfFolderFilePath; }
            set
            {
                _pdfFolderFilePath = value;
                NotifyChanged("PdfFolderFilePath");
            }
        }

        /// <summary>
        /// Assigned only inside the BatchCount getter and read by Print, which passes the same list
        /// to both printing methods.
        /// </summary>
        private List<CertificateQuickListDataViewModel> _printCertificateCollection;

        private ObservableCollection<CertificateQuickListDataViewModel> _unprintedCertificateCollection = new ObservableCollection<CertificateQuickListDataViewModel>();

        public ObservableCollection<CertificateQuickListDataViewModel> UnprintedCertificateCollection
        {
            get { return _unprintedCertificateCollection; }
            set
            {
                _unprintedCertificateCollection = value;
                NotifyChanged("UnprintedCertificateCollection");
            }
        }

        private ObservableCollection<CertificateQuickListDataViewModel> _batchCertificateCollection = new ObservableCollection<CertificateQuickListDataViewModel>();


        public ObservableCollection<CertificateQuickListDataViewModel> BatchCertificateCollection
        {
            get { return _batchCertificateCollection; }
            set
            {
                _batchCertificateCollection = value;
                NotifyChanged("BatchCertificateCollection");
            }
        }

        private string _yardListDisplay;

        public string YardListDisplay
        {
            // Empty when no yard is selected, the yard's name when exactly one is, and the
            // localized MultipleText for two or more. The setter does not raise a notification;
            // the view learns of a new yard selection from the NotifyChanged("") that
            // SetCertificates raises after the reload.
            get
            {
                var returnValue = "";

                if (SelectedYardCollection.Count == 1)
                {
                    returnValue = SelectedYardCollection[0].Name;
                }
                else if (SelectedYardCollection.Count > 1)
                {
                    returnValue = Helper.GetTextOptionsText(TextBindingName.MultipleText);
                }
                return returnValue;
            }
            set { _yardListDisplay = value; }
        }

        private ObservableCollection<Shared.YardListDataViewModel> _selectedyardCollection = new ObservableCollection<Shared.YardListDataViewModel>();

        public ObservableCollection<Shared.YardListDataViewModel> SelectedYardCollection
        {
            get { return _selectedyardCollection; }
            set
            {
                _selectedyardCollection = value;
                NotifyChanged("SelectedYardCollection");
            }
        }

        #region Methods
        private void EditYards()
        {
            // The callback runs when the yard lookup view closes. It ignores a missing result, a
            // model of another type or a cancelled lookup; otherwise it takes the chosen yards and
            // reloads the certificates for them.
            var eventSink = new ViewResultEventSinks
            {
                ViewClosed = (sender, args) =>
                {
                    Yard.YardLookupMultiSelectViewModel model;
                    if (args.ViewResult != null)
                    {
                        model = args.ViewResult.Model as Yard.YardLookupMultiSelectViewModel;
                        if (model != null)
                        {
                            if (!model.IsCancel)
                            {
                                SelectedYardCollection = model.SelectedYards;
                                LoadAllBatchCertificates();
                            }
                        }
                    }
                }
            };
            // The current selection is handed to the lookup view so it can open with those yards
            // already chosen.
            Controller.Action("Yard", "YardLookupMultiSelect", new { yardList = SelectedYardCollection }, eventSink);
        }

        private void LoadPrinters()
        {
            PrinterList = Helper.LoadPrinters(Environment.MachineName);

            // Replacing a null result with an empty collection lets the printer list binding and
            // later code count on a non-null list.
            if (PrinterList == null)
            {
                PrinterList = new ObservableCollection<Information.PrinterInformation>();
            }
        }

        private static GetCertificatesForPrintingResponse GetCertificatesForPrinting(GetCertificatesForPrintingRequest request)
        {
            // The as cast yields null if the call returns nothing or an unexpected type, and
            // PopulateNullResponse then supplies the response object. Callers therefore read
            // Success without a null check of their own.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificatesForPrinting(request)) as GetCertificatesForPrintingResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCertificatesForPrintingResponse>();
            }
            return response;
        }

        private static UpdateCertificatePrintDateResponse UpdateCertificatePrintDate(UpdateCertificatePrintDateRequest request)
        {
            // Same null handling as GetCertificatesForPrinting, for the print date update.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCertificatePrintDate(request)) as UpdateCertificatePrintDateResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UpdateCertificatePrintDateResponse>();
            }
            return response;
        }

        private void DirectoryLookup(bool forCerts)
        {
            // Uses the Windows Forms folder dialog; if the user closes it without OK, the stored
            // path stays as it was.
            var filedialog = new System.Windows.Forms.FolderBrowserDialog();
            if (filedialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            // Only the PDF folder is stored; a call with forCerts set to true shows the dialog but
            // keeps no selection.
            if (!forCerts)
            {
                PdfFolderFilePath = filedialog.SelectedPath;
            }
        }

        private void LoadAllBatchCertificates()
        {
            // The first lambda runs in the background and its response is passed to the second
            // lambda, which updates the collections and shows any error; this view model is passed
            // as the third argument.
            AsyncWorker.Execute(() =>
                {
                    // With no yard selected, the request falls back to the single yard from
                    // YardOptions; otherwise it sends the Id of every selected yard.
                    // CertificatesOnly is always true here.
                    var request = new GetCertificatesForPrintingRequest
                        {
                            YardIds = !SelectedYardCollection.Any() ? new List<Guid> { YardOptions.YardId } : SelectedYardCollection.Select(y => y.Id).ToList(),
                            CertificatesOnly = true
                        };
                  return GetCertificatesForPrinting(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        SetCertificates(response.Certificates);

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this);

        }

        private void Print()
        {
            // Stops with a message when the current print list is empty or when neither
            // certificates nor mailing labels were chosen.
            if (!_printCertificateCollection.Any() || (!PrintMailingLabels && !PrintCertificates))
            {
                MessageBoxHelper.Show("Nothing selected to print!");
                return;
            }

            // Certificates are printed before labels; each of the two methods updates the print
            // date and reloads the lists on its own.
            if (PrintCertificates)
            {
                PrintCertificate(_printCertificateCollection);
            }

            if (PrintMailingLabels)
            {
                PrintMailingLabel(_printCertificateCollection);
            }
        }

        private void PrintMailingLabel(IEnumerable<CertificateQuickListDataViewModel> certificatesToPrint)
        {
            // The configured report id is nullable; without one, labels are skipped and the
            // certificates keep their print date.
            var reportId = ComputerSettings.MailingLabelRepordId;
            if (reportId == null)
            {
                MessageBoxHelper.Show("No mailing form template configured");
                return;
            }
            var printer = ComputerSettings.MailingLabelPrinter;
            if (printer == null || string.IsNullOrEmpty(printer))
            {
                MessageBoxHelper.Show("Printer configuration for form is invalid");
                return;
            }

            // One report run per certificate, filtered to that certificate's customer through a
            // one-item Customers option list and sent to the configured label printer.
            foreach (var certificate in certificatesToPrint)
            {
                var tempPValues = new ObservableCollection<Report.ReportParameterOptionViewModel>();
                tempPValues.Add(new Report.ReportParameterOptionViewModel {GuidValue = certificate.CustomerId});

                var parameters = new List<Report.ReportParameterViewModel>
                    {
                        new Report.ReportParameterViewModel
                            {
                                ParameterName = "Customers",
                                AvailableOptions = tempPValues,
                                IsFilter = true,
                                ParameterType = ReportParameterControlTypes.MultiRequiredList
                            },
                        new Report.ReportParameterViewModel
                            {
                                ParameterName = "Printer",
                                TextValue = printer,
                                Text1 = "mailingLabel",
                                ParameterType = ReportParameterControlTypes.Printer
                            }
                    };

                Helper.PrintReportById(reportId.Value, parameters, true);
            }
            // The print date is recorded once, after the loop, for every certificate passed in.
            UpdatePrintDate(certificatesToPrint.Select(ct => ct.Id).ToList());
        }

        private void PrintCertificate(List<CertificateQuickListDataViewModel> certificatesToPrint)
        {
            if (!certificatesToPrint.Any())
                return;

            // The first certificate's application type chooses the template for the whole run;
            // BatchCount filtered the list by one type, so the certificates normally share it. A
            // null type ends the method without printing.
            var appType = certificatesToPrint.First().ApplicationType;
            if (appType == null)
                return;

            var reportId = Guid.Empty;

            var selectedType = (CertificateApplicationType)appType;
            // Only ScrapSale maps to a template, the internal report named CashTransactionCard.
            // Any other type, or a missing or empty report id, leaves Guid.Empty, and the check
            // below shows the missing template text and prints nothing.
            if (selectedType == CertificateApplicationType.ScrapSale)
            {
                var report = Helper.LoadInternalReport("CashTransactionCard");
                if (report != null && report.ReportId != Guid.Empty)
                {
                    reportId = report.ReportId;
                }
            }

            if (reportId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoCertificateTemplateText));
                return;
            }

            var printer = SelectedPrinter;

            // Certificates need a printer chosen in this view; a missing selection or an empty
            // name stops the run before anything is printed.
            if (printer == null || string.IsNullOrEmpty(printer.Name))
            {
                MessageBoxHelper.Show("Printer configuration for form is invalid");
                return;
            }

            var tempPValues = new ObservableCollection<Report.ReportParameterOptionViewModel>();

            // Each certificate is printed separately, filtered by its own CertificateId and given
            // the JpeggerDatabase name from YardOptions and the selected printer's name.
            foreach (var certificate in certificatesToPrint)
            {
               var parameters = new List<Report.ReportParameterViewModel>
                {
                    new Report.ReportParameterViewModel
                        {
                            ParameterName = "CertificateId",
                            GuidValue = certificate.Id,
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Yard
                        },
                        new Report.ReportParameterViewModel
                        {
                            ParameterName = "JpeggerDatabase",
                            TextValue = YardOptions.JpeggerDatabaseName,
                            IsFilter = true,
                            ParameterType = ReportParameterControlTypes.Printer
                        },
                                   
                    new Report.ReportParameterViewModel
                        {
                            ParameterName = "Printer",
                            TextValue = printer.Name,
                            Text1 = "certificate",
                            ParameterType = ReportParameterControlTypes.Printer
                        }
                };

                Helper.PrintReportById(reportId, parameters, false);

                // The same parameter list used for printing is reused when the PDF copy is saved.
                if (SavePdfToFolder)
                {
                    SavePdf(reportId, parameters, certificate);
                }
            }

            // Runs only after every certificate was sent, so a stop earlier in this method leaves
            // the print dates unchanged.
            UpdatePrintDate(certificatesToPrint.Select(ct => ct.Id).ToList());
        }

        private void SavePdf(Guid reportId, List<Report.ReportParameterViewModel> parameters, CertificateQuickListDataViewModel certificate)
        {
            // The folder chosen in this view wins; with none chosen, the folder from
            // ComputerSettings.FormPdfDirectory is used, and if both are empty a setup message
            // appears and no file is saved.
            var directory = string.IsNullOrEmpty(PdfFolderFilePath) ? ComputerSettings.FormPdfDirectory : PdfFolderFilePath;
            if (string.IsNullOrEmpty(directory))
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PdfText) + ": " + Helper.GetTextOptionsText(TextBindingName.SETUP) + "!");
                return;
            }

            // Each save gets a fresh Guid as its unique identifier. The JpeggerInformation built
            // here carries the customer and certificate details into SingleFileCapture once the
            // save completes; File_Name is not set in this initializer.
            ReportHelper.SaveReportAsJpgWithCallBack(new SaveReportAsPdfRequest<JpeggerInformation>
                {
                    ReportId = reportId,
                    Directory = directory,
                    Parameters = parameters,
                    UniqueIdentifier = Guid.NewGuid().ToString(),
                    OnComplete = SingleFileCapture,
                    OnCompleteParameter = new JpeggerInformation
                        {
                            Table = "cust_certs",
                            Camera_Name = ComputerSettings.CameraPdf,
                            Location = YardOptions.JpeggerLocationCode,
                            Event_Code = "BATCH PRINT CERTIFICATE",
                            Cust_Nbr = Helper.GetCustomerUpdateListInfo(certificate.CustomerId).CustomerNumber,
                            Cust_Name = certificate.Customer,
                            Cert_Nbr = certificate.CertificateNumber
                        }
                });
        }

        private void SingleFileCapture(JpeggerInformation info)
        {
            // The completion callback runs for every saved PDF but only captures when
            // SaveToJpeggerCustCerts is checked.
            if (!SaveToJpeggerCustCerts)
            {
                return;
            }

            // With no file name on the completed save, a setup message appears and the capture is
            // skipped.
            if (string.IsNullOrEmpty(info.File_Name))
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveToJpeggerCustCertsDisplay) + ": " + Helper.GetTextOptionsText(TextBindingName.SETUP) + "!");
                return;
            }


            // The customer and certificate details were filled in by SavePdf for the one
            // certificate this saved file belongs to. A failed capture only shows a status
            // message naming the customer.
            if (!Classes.Jpegger.SingleFileCapture(info))
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.UnprintedCertificateText) + ": "  + info.Cust_Name);
            }
        }

        private void Refresh()
        {
            LoadAllBatchCertificates();
        }

        /// <summary>
        /// Marks every given certificate as printed with the local time and PostBatchPrint set. A
        /// failed update shows the error and skips the reload, so the lists still show the old
        /// state.
        /// </summary>
        private void UpdatePrintDate(List<Guid> certificatesToUpdate)
        {
            var response = UpdateCertificatePrintDate(new UpdateCertificatePrintDateRequest
                {
                    CertificateIds = certificatesToUpdate,
                    DatePrinted = DateTime.Now,
                    PostBatchPrint = true
                });

            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }
            // The reload runs in the background, so the status message can appear before the
            // refreshed lists arrive.
            Refresh();
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.DataChangesSaved));
        }

        private void SetCertificates(List<CertificateListInformation> certificates)
        {

            // Both lists are rebuilt from scratch on each load. A certificate that has never been
            // printed and is also flagged for batch printing is converted twice and appears in
            // both lists.
            UnprintedCertificateCollection.Clear();
            BatchCertificateCollection.Clear();

            foreach (var item in certificates.Where(itm => !itm.LastPrinted.HasValue))
            {
                UnprintedCertificateCollection.Add(item.ConvertToType<CertificateListInformation, CertificateQuickListDataViewModel>());
            }

            foreach (var itm in certificates.Where(itm => itm.BatchPrint))
            {
                BatchCertificateCollection.Add(itm.ConvertToType<CertificateListInformation, CertificateQuickListDataViewModel>());
            }

            // Passes an empty property name, which WPF bindings treat as every property having
            // changed, so BatchCount and YardListDisplay are read again.
            NotifyChanged("");
            // Resets the application type to the first enum entry after every load, so a choice
            // made before a yard change or a reprint is lost. The setter also raises BatchCount,
            // which rebuilds the print list from the new collections.
            SelectedApplicationType = ApplicationTypeList.First().ItemType;
        }
        #endregion
    }
}
