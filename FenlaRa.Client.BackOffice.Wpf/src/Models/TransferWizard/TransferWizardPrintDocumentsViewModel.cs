/*
 * Builds the print page of a transfer wizard. It lists the transfer's shipment documents (a
 * packing list for freight transfers that have one, a bill of lading when a name is set, and
 * always a delivery ticket), and it previews or prints the selected one or every enabled one by
 * report id. It also creates a freight ticket once a freight rate is known, picked from the
 * transfer, from a single loaded rate, or by the user in a rate dialog. On each Refresh it
 * rebuilds the list and, until a background run succeeds, saves the enabled documents as PDFs and
 * passes each file to Jpegger under a "T"-prefixed transfer number. Preview and print act on
 * SelectedDocument, and PrintAll works by stepping SelectedDocument through the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    public class TransferWizardPrintDocumentsViewModel : TransferWizardPageViewModelBase
    {
        public Guid BillToId;
        /// <summary>
        /// Copies the transfer and pack list from the wizard info, then builds the four commands.
        /// Each label is looked up in TextOptions with First, which throws if no entry has that
        /// binding code.
        /// </summary>
        public TransferWizardPrintDocumentsViewModel(TransferWizardInfoDataModel info)
            : base(info)
        {
            Transfer = info.Transfer;
            PackList = info.PackList;
            PreviewCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PreviewDocuments).Text,
                false, ((a, o) =>
                {
                    PreviewDocument();
                }));
            PrintCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Print).Text,
                false, ((a, o) =>
                {
                    PrintDocument();
                }));
            PrintAllCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintAllDocuments).Text,
                false, ((a, o) =>
                {
                    PrintAllDocuments();
                }));
            // The freight ticket command can execute only while the transfer does not factor the
            // freight charge into cost.
            CreateFreightTicketCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreateFreightTicket).Text,
                false,(a,o)=>CreateFreightTicket(),(a,o)=>!Transfer.FactorFreightChargeInCost);
        }

        /// <summary>
        /// Set by the completion callback of the background PDF save. While it stays false, every
        /// Refresh runs the whole save again.
        /// </summary>
        public bool HasFormPdfsBeenSaved { get; set; }
        public ViewAction PreviewCmd { get; set; }
        public ViewAction PrintCmd { get; set; }
        public ViewAction PrintAllCmd { get; set; }
        public ViewAction CreateFreightTicketCmd { get; set; }
        private TransferPackListHeadDataModel _packList;

        /// <summary>
        /// Raises a change notification so bindings pick up a new pack list.
        /// </summary>
        public TransferPackListHeadDataModel PackList
        {
            get { return _packList; }
            set
            {
                _packList = value;
                NotifyChanged("PackList");
            }
        }

        public override WizardPageType PageType
        {
            get { return WizardPageType.Print; }
        }

        /// <summary>
        /// The shipment type follows the transfer, so it changes whenever Transfer.ShipmentType
        /// does.
        /// </summary>
        internal override ContractShipmentType DataRelatedShipmentType
        {
            get { return Transfer.ShipmentType; }
        }

        public TransferSentHeadDataModel Transfer { get; set; }

        public override string DisplayName
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PrintDocuments).Text; }
        }

        public override long TransferNumber
        {
            get { return Transfer.TransferNumber; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferDocuments).Text; }
        }

        public string CopiesDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Copies).Text; }
        }

        public string PrinterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Printer).Text; }   
        }

        private ObservableCollection<PrintReportDocumentDataModel> _documentList = new ObservableCollection<PrintReportDocumentDataModel>();

        /// <summary>
        /// Filled by LoadData. Replacing the collection through the setter raises no notification,
        /// so bindings keep the old instance.
        /// </summary>
        public ObservableCollection<PrintReportDocumentDataModel> DocumentList
        {
            get { return _documentList; }
            set { _documentList = value; }
        }

        private PrintReportDocumentDataModel _selectedDocument;
        /// <summary>
        /// Setting the selection invalidates all actions, so the preview and print commands
        /// re-check whether they can run.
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

        #region base method overrides
        /// <summary>
        /// The page has no input to check, so it always reports valid.
        /// </summary>
        internal override bool IsValid()
        {
            return true;
        }

        /// <summary>
        /// The page can never be skipped, so the wizard always shows the print step.
        /// </summary>
        internal override bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// Nothing on this page is written back, so Update reports success without doing anything.
        /// </summary>
        internal override bool Update()
        {
            return true;
        }


        /// <summary>
        /// LoadData must run first, because the background save reads DocumentList and would
        /// otherwise archive the previous list.
        /// </summary>
        internal override void Refresh()
        {
            LoadData();

            if (!HasFormPdfsBeenSaved)
            {
                SavePdfToJpegger();
            }
        }
        #endregion

        #region method implementations

        /// <summary>
        /// Clears and rebuilds the document list in a fixed order: packing list, bill of lading,
        /// delivery ticket. Each entry carries the Guid that the report filters on.
        /// </summary>
        private void LoadData()
        {
            DocumentList.Clear();
           
            
            // A packing list is offered only for freight transfers that also have a pack list head
            // id. Its filter Guid is that head id, not the transfer id.
            if(Transfer.ShipmentType == ContractShipmentType.FreightTransfer)
            {
                if (Transfer.TransferPackListHeadId != null)
                    DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.PackingList, null) {ParameterGuid = (Guid) Transfer.TransferPackListHeadId});
            }

            // The bill of lading is built from the transfer's name id. If building it throws, a
            // generic error notification is shown and the list goes on without it.
            if (Transfer.BillOfLadingNameUdlvId != null)
            {
                try
                {
                    DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.BillOfLading, Transfer.BillOfLadingNameUdlvId){ParameterGuid = Transfer.Id});
                }
                catch (Exception)
                {
                    Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Error).Text,"","","",null,null);
                }
            }
            // The delivery ticket is always added and filters on the transfer id.
            DocumentList.Add(new PrintReportDocumentDataModel(ShipmentDocument.DeliveryTicket,null){ ParameterGuid = Transfer.Id});

            // An empty property name tells WPF bindings that every property may have changed.
            NotifyChanged(string.Empty);
        }

        /// <summary>
        /// Prints every enabled document that has a report. For example, with a packing list, a
        /// disabled bill of lading and a delivery ticket, it prints the packing list and then the
        /// ticket. Afterwards the last printed document stays selected.
        /// </summary>
        private void PrintAllDocuments()
        {
            foreach (var doc in DocumentList.Where(doc => doc.IsEnabled))
            {
                if (doc.ReportId == null) continue;
                SelectedDocument = doc;
                PrintDocument();
            }
        }

        /// <summary>
        /// Opens a preview only when a document is selected, has a report id and is enabled.
        /// Otherwise it returns without a message.
        /// </summary>
        private void PreviewDocument()
        {
            if (SelectedDocument == null || SelectedDocument.ReportId == null )
            {
                return;
            }

            if(!SelectedDocument.IsEnabled)
            {
                return;
            }

            Helper.PreviewReportByIdPopUp((Guid)SelectedDocument.ReportId,
                new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                    {
                        // The Guid is the pack list head id for packing lists and the transfer id
                        // for the other types, which matches the parameter name chosen on the next
                        // line.
                        GuidValue = SelectedDocument.ParameterGuid,
                        ParameterType = ReportParameterControlTypes.GuidControl,
                        ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList? "PackListHeadId" : "TransferHeadId",
                        IsFilter = true
                    },
                    new ReportParameterViewModel()
                    {
                        ParameterName = "IsTransfer",
                        BoolValue = true,
                        ParameterType = ReportParameterControlTypes.HiddenControl,
                        IsFilter = true
                    }
                });
        }

        /// <summary>
        /// Returns silently with no selection, zero copies or no report. It shows a message only
        /// when no printer is chosen.
        /// </summary>
        private void PrintDocument()
        {
            if (SelectedDocument == null) return;
            if (SelectedDocument.PrintCopies == 0 || SelectedDocument.ReportId == null)
            {
                return;
            }

            var selectedPrinter = SelectedDocument.SelectedPrinter;
            if (string.IsNullOrEmpty(selectedPrinter))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PleaseSelectAPrinter).Text);
                return;
            }

            // The copy count is passed to the report as text together with the printer name, next
            // to the same filter and IsTransfer parameters that the preview uses.
            var numberOfCopies = SelectedDocument.PrintCopies;
            
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel()
                {
                    ParameterName = SelectedDocument.DocumentType == ShipmentDocument.PackingList? "PackListHeadId" : "TransferHeadId",
                    GuidValue = SelectedDocument.ParameterGuid,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.GuidControl
                },
                new ReportParameterViewModel()
                {
                    ParameterName = "IsTransfer",
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.HiddenControl,
                    IsFilter = true
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Printer",
                    TextValue = selectedPrinter,
                    ParameterType = ReportParameterControlTypes.TextControl
                },
                new ReportParameterViewModel
                {
                    ParameterName = "NumberPrintCopies",
                    TextValue = (numberOfCopies == 0? 1 : numberOfCopies).ToString(),
                    ParameterType = ReportParameterControlTypes.TextControl
                }
            };
           
            Helper.PrintReportById((Guid)SelectedDocument.ReportId, parameters, true);
        }

        #region Create Freight Ticket

        /// <summary>
        /// A ticket needs a carrier, so without one the command does nothing.
        /// </summary>
        private void CreateFreightTicket()
        {
            if (Transfer.CarrierId == null)
            {
                return;
            }
            SelectFreightRate();
        }
        
        /// <summary>
        /// A null service reply is replaced by a populated empty response, so callers can always
        /// test Success.
        /// </summary>
        static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            var client = new ServiceHelper();
            var response = client.Call<IBackOfficeService>(service => service.GetFreightRates(request), false, null) as GetFreightRatesResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();
            return response;
        }

        /// <summary>
        /// Returns an empty list for an empty carrier id or a failed call. A failure also shows a
        /// warning status, so callers see only a count of zero.
        /// </summary>
        private List<FreightRateInformation> LoadFreightRates(Guid carrierId, Guid commodityYardId, List<Guid> associatedYardIdList)
        {
            var result = new List<FreightRateInformation>();
            if (carrierId == Guid.Empty) return result;

            var response = GetFreightRates(new GetFreightRatesRequest
            {
                CarrierId = carrierId,
                BaseYardId = commodityYardId,
                YardIdList = associatedYardIdList
            });

            if (response.Success)
                result = response.Rates;
            else // Unexpected error:
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);

            return result;
        }

        private static GetCommodityResponse GetCommodity(GetCommodityRequest request)
        {
            var client = new ServiceHelper();
            var response = client.Call<IBackOfficeService>(service => service.GetCommodity(request), false, null) as GetCommodityResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCommodityResponse>();
            return response;
        }

        /// <summary>
        /// Skips session validation on the lookup. It returns null when the call fails, so callers
        /// must accept a missing commodity.
        /// </summary>
        private CommodityInformation GetCommodity(Guid id)
        {
            var result = GetCommodity(new GetCommodityRequest { Id = id, SkipSessionValidation = true});
            return result.Success ? result.Commodity : null;
        }

        /// <summary>
        /// Loads the rate's commodity by id and converts it to the list form. Returns null when the
        /// commodity was not found.
        /// </summary>
        private CommodityListInformation GetFreightRateCommodity(FreightRateInformation freightRate)
        {
            var commodity = GetCommodity(freightRate.CommodityId);
            return commodity != null ? commodity.ConvertToType<CommodityInformation, CommodityListInformation>() : null;
        }

        /// <summary>
        /// A rate already stored on the transfer is used as is. Otherwise rates for the carrier are
        /// loaded, with the transfer's yard as base and both the from and to yards in the list.
        /// Zero rates shows a required-rate message, one rate is used directly, and several open a
        /// selection view.
        /// </summary>
        private void SelectFreightRate()
        {
            if (Transfer.SelectedFreightRate == null)
            {
                var rates = LoadFreightRates(Transfer.CarrierId ?? Guid.Empty, Transfer.YardId, new List<Guid> { Transfer.YardId, Transfer.ToYardId });
                if (rates.Count == 0)
                {
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Validation_FreightRateRequired));
                    return;
                }

                if (rates.Count > 1)
                {
                    var sinks = new ViewResultEventSinks { ViewClosed = GetFreightRateResults };
                    // Returns at once. The ticket is created later in GetFreightRateResults, when
                    // the SelectRate view closes.
                    Controller.Action("Shipping", "SelectRate", new { rates }, sinks);
                    return;
                }

                // There is only one rate
                var rate = rates.First();
                // The single service rate is mapped onto a data model, because FreightTicket takes
                // the data model type.
                var rateModel = new FreightRateDataModel();
                Mapper.Map(rate, rateModel);
                var commodity = GetFreightRateCommodity(rate);
                FreightTicket(rateModel, commodity);
            }
            else
            {
                // A rate was selected
                var commodity = GetFreightRateCommodity(Transfer.SelectedFreightRate.ConvertToType<FreightRateDataModel, FreightRateInformation>());
                FreightTicket(Transfer.SelectedFreightRate, commodity);
            }
        }


        /// <summary>
        /// Builds the ticket data from the transfer's carrier, weights, unit, charge and order
        /// number, plus the chosen rate. It then hands that data and the commodity, which may be
        /// null, to a new FreightTicketFromTransferTicket.
        /// </summary>
        private void FreightTicket(FreightRateDataModel selectedFreightRate, CommodityListInformation commodity)
        {
            if (selectedFreightRate == null) return;
            if (Transfer.CarrierId == null) return;

            var data = new FreightTicketData
            {
                CarrierId = (Guid)Transfer.CarrierId,
                RelatedId = Transfer.Id,
                FreightRate = selectedFreightRate,
                FreightCharge = Transfer.FreightCharge,
                GrossWeight = Transfer.GrossWeight,
                TareWeight = Transfer.TareWeight,
                UnitOfMeasure = Transfer.UnitOfMeasure,
                PurchaseOrderNumber = Transfer.OrderNumber,
            };
            
            var ticket = new FreightTicketFromTransferTicket(data, commodity);
        }

        /// <summary>
        /// Closing the rate view without a model or a selected rate does nothing. Otherwise the
        /// chosen rate is converted only to look up its commodity.
        /// </summary>
        private void GetFreightRateResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as SelectFreightRateViewModel;
            if (viewModel == null) return;
            if (viewModel.SelectedRate == null) return;

            var rate = viewModel.SelectedRate.ConvertToType<FreightRateDataModel, FreightRateInformation>();
            var commodity = GetFreightRateCommodity(rate);

            FreightTicket(viewModel.SelectedRate,commodity);
        }
        #endregion

        /// <summary>
        /// Runs on AsyncWorker with status Saving. The filter on enabled documents is applied when
        /// the worker enumerates it. The first exception stops the loop and reports false, so
        /// documents saved before it are saved again on the next Refresh.
        /// </summary>
        private void SavePdfToJpegger()
        {
            var documents = DocumentList.Where(doc => doc.IsEnabled);

            AsyncWorker.Execute(() =>
            {
                foreach (var doc in documents)
                {
                    try
                    {
                        // Each document's parameters repeat the filter Guid and the IsTransfer
                        // flag that preview and print use. The filter name comes from
                        // ReportHelper.
                        var document = doc;
                        SavePdfToJpegger(document, new List<ReportParameterViewModel>
                        {
                            new ReportParameterViewModel()
                            {
                                ParameterName = ReportHelper.GetShipmentDocumentParameterName(document.DocumentType),
                                GuidValue = document.ParameterGuid,
                                IsFilter = true,
                                ParameterType = ReportParameterControlTypes.GuidControl
                            },
                            new ReportParameterViewModel()
                            {
                                ParameterName = "IsTransfer",
                                BoolValue = true,
                                ParameterType = ReportParameterControlTypes.HiddenControl,
                                IsFilter = true
                            }
                        });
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
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Validation_UnableToSavePdfToJpegDirectory), ApplicationStatus.Error);
                }
                HasFormPdfsBeenSaved = success;
            }, null, ModelStatus.Saving);
            
        }


        /// <summary>
        /// Documents without a report are skipped. Whether a document is archived depends on
        /// computer settings for its type: the bill of lading uses the setting whose name matches
        /// the transfer's, and sales invoices and sales orders are never archived.
        /// </summary>
        private void SavePdfToJpegger(PrintReportDocumentDataModel document, List<ReportParameterViewModel> parameters)
        {
            if (document.ReportId == null) return;

            var pdfToJpeggerEnabled = false;
            switch (document.DocumentType)
            {
                case ShipmentDocument.BillOfLading:
                    var bol = ComputerSettings.BillOfLadingList.FirstOrDefault(lading => lading.NameUdlvId == Transfer.BillOfLadingNameUdlvId);
                    if(bol!=null)
                        pdfToJpeggerEnabled = bol.PdfToJpegger;
                    break;
                case ShipmentDocument.DeliveryTicket:
                    pdfToJpeggerEnabled = ComputerSettings.DeliveryTicketPdfToJpegger;
                    break;
                case ShipmentDocument.PackingList:
                    pdfToJpeggerEnabled = ComputerSettings.PackingListPdfToJpegger;
                    break; 
                case ShipmentDocument.SalesInvoice:
                    break;
                case ShipmentDocument.SalesOrder:
                    break;
            }

            if (pdfToJpeggerEnabled)
            {
                SavePdfToJpegger(document.DocumentType, (Guid)document.ReportId, parameters);
            }
        }

        /// <summary>
        /// The identifier is "T" plus the transfer number in invariant culture; for example,
        /// transfer 1045 gives "T1045". It names the saved PDF and also serves as the Jpegger
        /// ticket number, so the two match.
        /// </summary>
        public void SavePdfToJpegger(ShipmentDocument type, Guid reportId, List<ReportParameterViewModel> parameters)
        {
            var identifier = string.Format("T{0}", TransferNumber.ToString(CultureInfo.InvariantCulture));

            var reportRequest = new SaveReportAsPdfRequest
            {
                ReportId = reportId,
                Directory = ComputerSettings.FormPdfDirectory,
                Parameters = parameters,
                UniqueIdentifier = identifier
            };

            // A failed save shows its message and throws, so the worker counts the archive as
            // failed and a later Refresh tries again.
            var reportResponse = ReportHelper.SaveReportAsPdf(reportRequest);
            if (!reportResponse.Success)
            {
                StatusMessageHelper.Show(reportResponse.FailureInformation, ApplicationStatus.Error);
                throw new InvalidOperationException(reportResponse.FailureInformation);
            }

            // The saved file is registered under the Shipments table with the PDF camera and the
            // yard's location code. The event code is the enum name, for example "DeliveryTicket".
            SingleFileCapture(new JpeggerInformation
            {
                Table = "Shipments",
                Camera_Name = ComputerSettings.CameraPdf,
                Ticket_Nbr = identifier,
                Location = YardOptions.JpeggerLocationCode,
                Event_Code = type.ToString(),
                File_Name = reportResponse.FullFilePath
            });
        }
        // Pass the saved file to jpegger
        public void SingleFileCapture(JpeggerInformation jpeggerInformation)
        {
            var response = Jpegger.SingleFileCapture(
                jpeggerInformation);

            // A failed capture only shows a status at Ready level and does not throw, so the
            // background save still counts it as a success.
            if (!response)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FailedToSendDataToJpegger), ApplicationStatus.Ready);
            }
        }

        #endregion
    }
}
