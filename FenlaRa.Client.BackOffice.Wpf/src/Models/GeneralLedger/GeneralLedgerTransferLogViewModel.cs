/*
 * A WPF view model that lets a user search general ledger transfer logs by date range and yard,
 * select one, and preview its transfer summary as a Telerik report. The constructor sets both
 * dates to today, preselects the yard from YardOptions and registers the actions. Searching calls
 * the back office service through AsyncWorker and stores the returned logs. Selecting a log
 * enables Preview, which turns the log's XML summary into line items, fetches the report
 * definition and opens a preview. A second class exposes localized label texts for binding.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Linq;
using FenlaRa.GeneralLedger.Objects.Helpers;
using Image = System.Windows.Controls.Image;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    public class GeneralLedgerTransferLogViewModel : ViewModel
    {
        private bool _canExport;
        private DateTime _endDate;
        private List<GeneralLedgerTransferLogInformation> _generalLedgerTransferLogs;
        private Image _image;
        private ViewAction _searchCommand;
        private ViewAction _selectCommand;
        private GeneralLedgerTransferLogInformation _selectedGeneralLedgerTransferLog;
        private List<Guid> _selectedYards;
        private DateTime _startDate;
        private string _yardName;

        /// <summary>
        /// The order matters: SelectedYards must exist before LoadYard adds to it. Assigning the
        /// dates through their properties applies the same day truncation that later user edits
        /// get.
        /// </summary>
        public GeneralLedgerTransferLogViewModel()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            SelectedYards = new List<Guid>();
            LoadYard();
            LoadActions();
        }

        private void LoadYard()
        {
            // Preselecting the current yard means a search run without opening the picker still
            // sends one yard id.
            SelectedYards.Add(YardOptions.YardId);
            YardName = YardOptions.YardDisplayName;
        }

        private void LoadActions()
        {
            // Search and Select go through setters that only accept the first assignment, while
            // SelectYardCommand has a plain auto property.
            SelectYardCommand = new ViewAction("Pick yard(s)", execute: delegate { GetYard(); });
            SearchCommand = new ViewAction("Search Log(s)", execute: delegate { SeachLogs(); });
            SelectCommand = new ViewAction("Select", execute: delegate { LogSelected(); });
            // Preview's canExecute reads CanExport. The framework re-queries it because the
            // CanExport setter calls InvalidateAllActions.
            Actions.Add(new ViewAction("Preview", execute: delegate { ExportSelected(); }, canExecute: (a, o) => CanExport));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        public bool CanExport
        {
            get { return _canExport; }
            set
            {
                _canExport = value;
                NotifyChanged(nameof(CanExport));
                InvalidateAllActions();
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // The value is cut to midnight by round-tripping through the short date string,
                // then moved to the last tick of that day. For example, 14:30 on any day becomes
                // 23:59:59.9999999 of the same day, so the search covers the whole end day. The
                // round trip relies on the current culture parsing what it formats.
                _endDate = (DateTime.Parse(value.ToShortDateString())).AddDays(1).AddTicks(-1);
                NotifyChanged(nameof(EndDate));
            }
        }

        public List<GeneralLedgerTransferLogInformation> GeneralLedgerTransferLogs
        {
            get { return _generalLedgerTransferLogs; }
            set
            {
                _generalLedgerTransferLogs = value;
                NotifyChanged(nameof(GeneralLedgerTransferLogs));
            }
        }

        public Image Image
        {
            get { return _image; }
            set
            {
                _image = value;
                NotifyChanged(nameof(Image));
            }
        }

        public ViewAction SearchCommand
        {
            get { return _searchCommand; }
            set
            {
                // Assignments after the first are silently ignored, so the command created in
                // LoadActions stays bound.
                if (_searchCommand == null) _searchCommand = value;
            }
        }

        public ViewAction SelectCommand
        {
            get { return _selectCommand; }
            set
            {
                if (_selectCommand == null)
                    _selectCommand = value;
            }
        }

        public GeneralLedgerTransferLogInformation SelectedGeneralLedgerTransferLog
        {
            get { return _selectedGeneralLedgerTransferLog; }
            set
            {
                _selectedGeneralLedgerTransferLog = value;
                NotifyChanged(nameof(SelectedGeneralLedgerTransferLog));
                // Preview is enabled exactly when a log is selected. A null selection disables it.
                CanExport = value != null;
                InvalidateAllActions();
            }
        }

        public List<Guid> SelectedYards
        {
            get { return _selectedYards; }
            set
            {
                _selectedYards = value;
                NotifyChanged(nameof(SelectedYards));
            }
        }

        public ViewAction SelectYardCommand { get; set; }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // The time of day is dropped, so the search starts at midnight of the chosen day.
                _startDate = DateTime.Parse(value.ToShortDateString());
                NotifyChanged(nameof(StartDate));
            }
        }

        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged(nameof(YardName));
            }
        }

        /// <summary>
        /// If the call yields null or a different response type, the result of PopulateNullResponse
        /// is used instead, so callers only check Success.
        /// </summary>
        private static GetGeneralLedgerLogsResponse GetGeneralLedgerLogs(GetGeneralLedgerLogsRequest request) =>
            new ServiceHelper().Call<IBackOfficeService>(service => service.GetGeneralLedgerLogs(request)) as
                GetGeneralLedgerLogsResponse ?? ServiceHelper.PopulateNullResponse<GetGeneralLedgerLogsResponse>();

        private static GetReportByTypeNameResponse GetReportByTypeName(GetReportByTypeNameRequest request) =>
            new ServiceHelper().Call<IBackOfficeService>(service => service.GetReportByTypeName(request)) as
                GetReportByTypeNameResponse ?? ServiceHelper.PopulateNullResponse<GetReportByTypeNameResponse>();

        /// <summary>
        /// Expects TransferSummary XML made of GLObject elements, each holding GLItem elements,
        /// where an item may have a Details child, an Error child or neither. The method returns
        /// null when no GLObject elements are found. Objects without items contribute nothing.
        /// </summary>
        private List<GeneralLedgerTransferLogItemInformation> DeserializeTransferSummary(
            GeneralLedgerTransferLogInformation selectedGeneralLedgerTransferLog)
        {

            // Malformed XML makes XDocument.Parse throw, and nothing in this method catches it.
            var glObjects = XmlHelper.GetElementsByName(XDocument.Parse(selectedGeneralLedgerTransferLog.TransferSummary), "GLObject");
            if (glObjects == null) return null;

            var generalLedgerTransferLogItems = new List<GeneralLedgerTransferLogItemInformation>();
            foreach (var glObject in glObjects)
            {
                var glItems = XmlHelper.GetElementsByName(glObject, "GLItem");
                if (glItems == null) continue;
                
                foreach (var glItem in glItems)
                {
                    var vendorName = XmlHelper.GetAttribute(glItem, "Vendor");
                    var factor = XmlHelper.GetAttribute(glItem, "Factor");
                    var glItemDetailNode = glItem.Element("Details");
                    var glItemErrorNode = glItem.Element("Error");

                    var amount = 0M;
                    var cost = 0M;
                    var quantity = 0M;

                    // Each number comes from Details if present, otherwise from Error, otherwise
                    // from "0". A missing or unparsable attribute leaves it at 0, because TryParse
                    // writes 0 on failure. Parsing uses the current culture.
                    decimal.TryParse(
                        glItemDetailNode != null
                            ? XmlHelper.GetAttribute(glItemDetailNode, "Amount")
                            : glItemErrorNode != null ? XmlHelper.GetAttribute(glItemErrorNode, "Amount") : "0",
                        out amount);

                    decimal.TryParse(
                        glItemDetailNode != null
                            ? XmlHelper.GetAttribute(glItemDetailNode, "Quantity")
                            : glItemErrorNode != null ? XmlHelper.GetAttribute(glItemErrorNode, "Quantity") : "0",
                        out quantity);

                    decimal.TryParse(
                        glItemDetailNode != null
                            ? XmlHelper.GetAttribute(glItemDetailNode, "Cost")
                            : glItemErrorNode != null ? XmlHelper.GetAttribute(glItemErrorNode, "Cost") : "0",
                        out cost);

                    // Failure text is read here only from Details. The Error node's text is
                    // appended after it when the item is built.
                    var failureInformation = glItemDetailNode != null
                        ? XmlHelper.GetAttribute(glItemDetailNode, "FailureInformation")
                        : "";

                    // Every item copies the parent log's reference number and date, and takes its
                    // Category from the enclosing GLObject's Name. A missing Vendor becomes an
                    // empty string and a missing Factor becomes "1".
                    generalLedgerTransferLogItems.Add(new GeneralLedgerTransferLogItemInformation
                    {
                        ReferenceNumber = selectedGeneralLedgerTransferLog.ReferenceNumber,
                        Date = selectedGeneralLedgerTransferLog.Date,
                        Category = XmlHelper.GetAttribute(glObject, "Name"),
                        Name = XmlHelper.GetAttribute(glItem, "Name"),
                        Success = XmlHelper.GetAttribute(glItem, "Success"),
                        Amount = amount,
                        Quantity = quantity,
                        Cost = cost,
                        Error = failureInformation + (glItemErrorNode != null
                            ? XmlHelper.GetAttribute(glItemErrorNode, "FailureInformation")
                            : ""),
                        VendorName = vendorName ?? "",
                        Factor = factor ?? "1",
                        TaxCode = XmlHelper.GetAttribute(glItemDetailNode, "TaxCode")
                    });
                }
            }
            return generalLedgerTransferLogItems;
        }

        private void ExportSelected()
        {
            // Disabling first stops a second preview from starting while this one runs. Only the
            // success path re-enables it here. After a failure, setting
            // SelectedGeneralLedgerTransferLog again re-enables it.
            CanExport = false;

            // The summary is parsed on the calling side before the service request starts, so XML
            // errors surface here rather than in the callback.
            var exportData = DeserializeTransferSummary(SelectedGeneralLedgerTransferLog);

            // The first lambda fetches the report definition named GeneralLedgerLog. The second
            // handles the response while the model is flagged Busy.
            AsyncWorker.Execute(
                () => GetReportByTypeName(new GetReportByTypeNameRequest { TypeName = "GeneralLedgerLog" }),
                delegate (GetReportByTypeNameResponse response)
                {
                    if (response.Success)
                    {
                        var generator = new ReportGenerator
                        {
                            ReportDefinition = response.Report.Definition,
                            ReportName = response.Report.Name
                        };
                        // generator.Report is read only after SetReportDefinition has been called
                        // with the definition and name set above.
                        generator.SetReportDefinition();

                        var report = generator.Report;

                        report.DataSource = exportData;
                        // The report receives the selected log's reference number and transfer
                        // date as typed parameters alongside the item list.
                        report.ReportParameters.Add(
                            new Telerik.Reporting.ReportParameter("ReferenceNumber", Telerik.Reporting.ReportParameterType.Integer, SelectedGeneralLedgerTransferLog.ReferenceNumber));
                        report.ReportParameters.Add(
                            new Telerik.Reporting.ReportParameter("TransferDate", Telerik.Reporting.ReportParameterType.DateTime, SelectedGeneralLedgerTransferLog.Date));

                        // Opens the Report controller's Preview action, passing the built report
                        // in an anonymous object.
                        CODE.Framework.Wpf.Mvvm.Controller.Action("Report", "Preview", new { report });
                        CanExport = true;

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Busy);
        }

        private void GetYard()
        {
            // The lookup result comes back only when the lookup view closes, through
            // GetYardResults.
            var sinks = new ViewResultEventSinks
            {
                ViewClosed = (GetYardResults)
            };

            CODE.Framework.Wpf.Mvvm.Controller.Action("Yard", "YardLookupMultiSelect", null, sinks);
        }

        /// <summary>
        /// Replaces the yard filter only when the closed view's model is the multi-select yard
        /// lookup and holds at least one yard. Cancelling or picking nothing keeps the previous
        /// yards and name.
        /// </summary>
        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as Yard.YardLookupMultiSelectViewModel;

            if (viewModel == null) return;

            if (viewModel.SelectedYards.Count <= 0) return;

            // The existing list is cleared and refilled in place, so the SelectedYards setter does
            // not run and raises no change notice for it.
            SelectedYards.Clear();
            foreach (var owner in viewModel.SelectedYards)
            {
                SelectedYards.Add(owner.Id);
            }

            // With two or more yards the caption becomes "Many Yards". With exactly one yard it
            // shows that yard's name.
            YardName = viewModel.SelectedYards.Count > 1 ? "Many Yards" : viewModel.SelectedYards[0].Name;
        }

        private void LogSelected()
        {
            // Opens the remove-transfer-status action with the selected log's Id. This
            // dereferences SelectedGeneralLedgerTransferLog without checking it for null.
            CODE.Framework.Wpf.Mvvm.Controller.Action("GeneralLedgerController", "GeneralLedgerRemoveTransferStatus", new { id = SelectedGeneralLedgerTransferLog.Id });
        }

        /// <summary>
        /// Sends the current StartDate (midnight), EndDate (last tick of its day) and SelectedYards
        /// list. Success replaces GeneralLedgerTransferLogs. Failure shows the service's message
        /// and leaves the list unchanged.
        /// </summary>
        private void SeachLogs()
        {
            AsyncWorker.Execute(
                () => GetGeneralLedgerLogs(new GetGeneralLedgerLogsRequest
                {
                    StartDate = StartDate,
                    EndDate = EndDate,
                    YardIds = SelectedYards
                }),
                delegate (GetGeneralLedgerLogsResponse response)
                {
                    if (response.Success)
                    {
                        GeneralLedgerTransferLogs = response.GeneralLedgerTransferLogs;
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Busy);
        }
    }

    /// <summary>
    /// Each property looks its text up through Helper.GetTextOptionsText on every read rather than
    /// storing it. PostPurchasesBy and PostPurchasesTo map to the purchase summary binding names
    /// rather than names of their own.
    /// </summary>
    public class GeneralLedgerTransferLabels
    {
        public string ClassCodeLabel => Helper.GetTextOptionsText(TextBindingName.ClassCode);

        public string CurrencyLabel => Helper.GetTextOptionsText(TextBindingName.Currency);

        public string EndDateLabel => Helper.GetTextOptionsText(TextBindingName.EndDate);

        public string LastReferenceNumberLabel => Helper.GetTextOptionsText(TextBindingName.LastReferenceNumber);

        public string LastTransferDateLabel => Helper.GetTextOptionsText(TextBindingName.LastTransferDate);

        public string MatchByInventoryGlIdLabel => Helper.GetTextOptionsText(TextBindingName.MatchByInventoryGlId);

        public string QuickDateLabel => Helper.GetTextOptionsText(TextBindingName.QuickDate);

        public string ReferenceNumberLabel => Helper.GetTextOptionsText(TextBindingName.ReferenceNumber);

        public string StartDateLabel => Helper.GetTextOptionsText(TextBindingName.StartDate);

        public string SummarizeAndTransferByItemLabel => Helper.GetTextOptionsText(TextBindingName.SummarizeAndTransferByItem);

        public string Title => Helper.GetTextOptionsText(TextBindingName.Transfers);

        public string TransferOptionsLabel => Helper.GetTextOptionsText(TextBindingName.TransferOptions);

        public string YardLabel => Helper.GetTextOptionsText(TextBindingName.Yard);
        
        public string VendorLabel => Helper.GetTextOptionsText(TextBindingName.Vendor);
        
        public string PostPurchasesBy => Helper.GetTextOptionsText(TextBindingName.PurchaseSummaryMappingByItem);

        public string PostPurchasesTo => Helper.GetTextOptionsText(TextBindingName.MappingToWhichGeneralLedgerAccounts);
    }
}
