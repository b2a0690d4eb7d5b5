/*
 * Backs a receipt reprint screen. It loads the yards the user may see and searches paid receipts
 * by text, start date and chosen yards. For the selected receipt it builds report parameters for
 * the receipt, invoice, remittance advice, transaction form and ticket-image previews and the
 * receipt print, or it passes the receipt's payable lines to a void view. Ticket-based reports
 * first run LoadTicketInfo or LoadTransactionInfo, which fetch the check number and the ticket and
 * rebuild the rule disclaimer; only then are parameters read from TicketInfo, Receipt and
 * _formDisclaimer. Most service calls run through AsyncWorker, and each goes through a wrapper
 * that replaces a null or wrongly typed result with a placeholder response.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Printing;
using System.Text;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using GetCustomerReceiptRequest = FenlaRa.Service.Contracts.BackOffice.GetCustomerReceiptRequest;
using PaymentMethod = FenlaRa.Service.Contracts.BackOffice.PaymentMethod;
using ReportParameterControlTypes = FenlaRa.Service.Contracts.BackOffice.ReportParameterControlTypes;
using RuleDisplayOn = FenlaRa.Service.Contracts.BackOffice.RuleDisplayOn;
using RuleEventType = FenlaRa.Service.Contracts.BackOffice.RuleEventType;
using RuleEvaluationStatus = FenlaRa.Service.Contracts.BackOffice.RuleEvaluationStatus;
using RulePrintDocumentInformation = FenlaRa.Service.Contracts.BackOffice.RulePrintDocumentInformation;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// View model for the reprint screen. It searches paid receipts by text, start date and
    /// selected yards, then previews or prints the related reports and starts the void-payment
    /// flow. Several flows share TicketInfo, Receipt and _formDisclaimer, so the order of
    /// loading and reporting affects what ends up on each report.
    /// </summary>
    public class ReprintCashierReceiptViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// The ticket-loading flows overwrite this through Mapper.Map. Until the first load it is
        /// the instance created here, and the receipt, print and transaction reports still read its
        /// YardId.
        /// </summary>
        private TicketInformation _ticketInfo = new TicketInformation();
        /// <summary>
        /// Holds the rule messages, each followed by CRLF, and is rebuilt on every ticket load. It
        /// is null until the first load, so a report built before any load sends a null Disclaimer.
        /// </summary>
        private string _formDisclaimer;
        private string _searchText;
        private ObservableCollection<string> _printerList;
        private ObservableCollection<ReprintTicketListDataViewModel> _receiptsList = new ObservableCollection<ReprintTicketListDataViewModel>();
        private bool _searchButtonIsEnabled;
        private ReprintTicketListDataViewModel _selectedReceipt;
        /// <summary>
        /// The ticket-loading flows write only CheckNumber into it, while OpenReceipt maps a whole
        /// receipt and its line items into it.
        /// </summary>
        private QuickReceiptReprintDataViewModel _receipt = new QuickReceiptReprintDataViewModel();
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// LoadYardList starts it with the user's current yard, and its contents become the
        /// YardList of each search request.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _selectedyardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// The constructor sets it to ten days before now, and searches send only its date part.
        /// </summary>
        private DateTime _startDate;

        public LockScreenHelper LockScreenHelper { get; private set; }
        
        /// <summary>
        /// The yard load starts as an async call, so both yard collections fill in later, when its
        /// callback runs. LockScreenHelper must exist before LoadActions because the void action's
        /// lambda reads it.
        /// </summary>
        public ReprintCashierReceiptViewModel()
        {
            LockScreenHelper = new LockScreenHelper();
            LoadYardList();
            PrintCopies = 1;
            LoadActions();
            StartDate = DateTime.Now.AddDays(-10);
        }

        private void LoadActions()
        {
            // This command has no can-execute delegate. The enabled state of the search box is
            // exposed separately through SearchButtonIsEnabled.
            SearchCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search),
                false, (a, o) => SearchForTickets(), null);

            // This and the receipt actions below are gated on SelectedReceipt, and its setter
            // calls InvalidateAllActions so they re-evaluate on every selection change. Preview
            // loads the ticket and then previews, while Print loads it and then prints directly.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Preview),
                       false, (action, o) => LoadTicketInfo(false), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-PreviewLink"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintReceipt),
                       false, (action, o) => LoadTicketInfo(true), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-Print"));

            // Both settings are read once, here, so the invoice preview action exists only if both
            // were set when this view model was built.
            if (ComputerSettings.InvoiceIsPrint)
                if (ComputerSettings.InvoiceReportId != null)
                    Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PreviewInvoice),
                                         false, (action, o) => LoadTicketInfo(false, true), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-PreviewLink"));


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PreviewAdvice),
                                      false, (action, o) => PreviewRemitanceAdvice(), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-PreviewLink"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.VoidReceipt),
                        false, (action, o) =>
                        {
                            // When the lock screen reports it cannot execute, a status message is
                            // shown and no void starts. The lock is released by SearchForTickets,
                            // which RefreshPage calls after the void view closes, or by a
                            // cancelled drawer selection.
                            if (!LockScreenHelper.CanExecute())
                            {
                                StatusMessageHelper.Show(
                                    Helper.GetTextOptionsText(TextBindingName.LockScreenAlreadyOpen));
                                return;
                            }
                            ValidatePaymentMetohd();
                        }, (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-Dislike"));


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PreviewReceipt),
                        false, (action, o) => LoadTransactionInfo(), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-PreviewLink"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PoliceReport),
                        false, (action, o) => LoadImageInfo(), (a, o) => (SelectedReceipt != null), brushResourceKey: "CODE.Framework-Icon-PreviewLink"));

            Actions.Add(new CloseCurrentViewAction(this));
         

            // Prints from the current state without reloading the ticket. TicketInfo, the
            // disclaimer and Receipt.CheckNumber are whatever the last ticket load left.
            PrintReceiptCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Print),
                       false, (a, o) => PrintReceipt(), null);

            SelectAllYardsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll),
                       false, (a, o) => SelectAllYards(), null);

            ClearAllYardsCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClearAll),
                       false, (a, o) => ClearAllYards(), null);
        }

        public ViewAction PrintReceiptCommand { get; set; }
        public TicketInformation TicketInfo
        {
            get { return _ticketInfo; }
            set { _ticketInfo = value; }
        }
        public string SearchText
        {
            get { return _searchText; }
            // Any non-empty text, even whitespace, enables the search button, and null or ""
            // disables it. SearchText itself raises no change notification.
            set
            {
                _searchText = value;
                if (!string.IsNullOrEmpty(_searchText))
                    SearchButtonIsEnabled = true;
                else
                    SearchButtonIsEnabled = false;
            }
        }
        public ObservableCollection<string> PrinterList
        {
            get
            {
                // The list is built on first read: each installed printer name is added, then
                // SelectedPrinter is set to the default queue's full name. Later reads return the
                // cached list. If nothing ever reads it, SelectedPrinter stays null.
                if (_printerList == null)
                {
                    _printerList = new ObservableCollection<string>();
                    foreach (var printer in PrinterSettings.InstalledPrinters)
                    {
                        _printerList.Add(printer.ToString());
                    }
                    var defaultPrint = LocalPrintServer.GetDefaultPrintQueue();
                    SelectedPrinter = defaultPrint.FullName;
                }
                return _printerList;
            }
        }
        public ReprintTicketListDataViewModel SelectedReceipt
        {
            get
            {
                return _selectedReceipt;
            }
            set
            {
                // InvalidateAllActions makes every action's can-execute check run again, so the
                // receipt actions enable or disable together.
                _selectedReceipt = value;
                NotifyChanged("SelectedReceipt");
                InvalidateAllActions();
            }
        }
        /// <summary>
        /// A plain auto-property with no change notification. PrintReceipt sends it as the Printer
        /// parameter.
        /// </summary>
        public string SelectedPrinter { get; set; }
        /// <summary>
        /// The constructor sets it to 1. The remittance advice and print paths send it as text in
        /// NumberPrintCopies.
        /// </summary>
        public int PrintCopies { get; set; }
        public ViewAction SearchCmd { get; set; }
        public ObservableCollection<ReprintTicketListDataViewModel> ReceiptsList
        {
            get { return _receiptsList; }
            set { _receiptsList = value; }
        }
        public QuickReceiptReprintDataViewModel Receipt
        {
            get { return _receipt; }
            set { _receipt = value; }
        }

        public ViewAction SelectAllYardsCommand { get; set; }
        public ViewAction ClearAllYardsCommand { get; set; }

        /// <summary>
        /// A date picked in the view keeps its time here, and SearchForTickets strips the time when
        /// it sends the value.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        private void SelectAllYards()
        {
            // Clearing first and then copying YardCollection makes the selection match it exactly,
            // with no duplicates left from earlier picks. The extra notification covers bindings
            // to the property itself.
            SelectedYardCollection.Clear();
            foreach (var yard in YardCollection)
            {
                SelectedYardCollection.Add(yard);
            }
            NotifyChanged("SelectedYardCollection");
        }

        private void ClearAllYards()
        {
            SelectedYardCollection.Clear();
            NotifyChanged("SelectedYardCollection");
        }

        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }
        public ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return _selectedyardCollection; }
            set
            {
                _selectedyardCollection = value;
                NotifyChanged("SelectedYardCollection");
            }
        }
        
        public string SearchButtonToolTip { get { return "Please enter a value in the SearchBox \n to activate button"; } }
        public bool SearchButtonIsEnabled
        {
            get { return _searchButtonIsEnabled; }
            set
            {
                _searchButtonIsEnabled = value;
                NotifyChanged("SearchButtonIsEnabled");
            }
        }
        #region Yard List 
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // When the call yields null or another type, the as-cast gives null and the
            // placeholder from PopulateNullResponse is returned instead. Every service wrapper in
            // this class uses the same pattern.
            var response = new ServiceHelper().Call<ISecurityService>(
               service => service.GetYardsPermission(request)) as GetYardsPermissionResponse
               ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();

            return response;
        }
        /// <summary>
        /// Loads the yards the user has access to.
        /// </summary>
        public void LoadYardList()
        {
            var defaultModel = this;
            AsyncWorker.Execute(
                    () => GetYardsPermission(new GetYardsPermissionRequest()), response =>
                             {
                                 // Yards are appended to both collections, and neither collection
                                 // is cleared here.
                                 if (response.Success)
                                 {
                                     // Grouping by Id and keeping the first entry of each group
                                     // means two entries with the same Id produce one yard.
                                     foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                                     {
                                         var yardListDataViewModel = new YardListDataViewModel();
                                         Mapper.Map(yard, yardListDataViewModel);
                                         YardCollection.Add(yardListDataViewModel);
                                         // Only the yard matching YardOptions.YardId is
                                         // preselected, and the rest stay available to
                                         // SelectAllYards.
                                         if (yardListDataViewModel.Id == YardOptions.YardId)
                                             SelectedYardCollection.Add(yardListDataViewModel);
                                     }
                                     NotifyChanged("YardCollection");
                                 }
                                 else
                                 {
                                     MessageBoxHelper.ShowError(response.FailureInformation);
                                 }
                             }, defaultModel);

        }
        #endregion

        #region Search For Receipts
        private static GetCustomersReceiptsResponse GetCustomersReceipts(GetCustomersReceiptsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.GetCustomersReceipts(request)) as GetCustomersReceiptsResponse
               ?? ServiceHelper.PopulateNullResponse<GetCustomersReceiptsResponse>();

            return response;
        }

        private void SearchForTickets()
        {
            // The selection is copied into contract objects before the async call, so the request
            // carries the yards chosen when the search started.
            var yardList = new List<YardListInformation>();
            foreach (var yard in SelectedYardCollection)
            {
                var yardInfo = new YardListInformation();
                Mapper.Map(yard, yardInfo);
                yardList.Add(yardInfo);
            }
            var defaultModel = this;
            // The request sends StartDate.Date, which drops the time: 14:30 on the 20th becomes
            // midnight on the 20th.
            AsyncWorker.Execute(
                    () => GetCustomersReceipts(new GetCustomersReceiptsRequest
                    {
                        SearchText = SearchText,
                        YardList = yardList,
                        StartDate = StartDate.Date,

                    }), response =>
                    {
                        if (response.Success)
                        {
                            // Results are replaced only on success. After a failure the previous
                            // list stays and the error is shown.
                            ReceiptsList.Clear();
                            foreach (var receiptsInformation in response.Receipts)
                            {
                                ReceiptsList.Add(new ReprintTicketListDataViewModel
                                {
                                    Id = receiptsInformation.Id,
                                    CustomerId = receiptsInformation.CustomerId,
                                    Company = receiptsInformation.Company,
                                    ReceiptNumber = receiptsInformation.ReceiptNumber,
                                    PaidDate = receiptsInformation.PaidDate,
                                    TicketNumbers = receiptsInformation.TicketNumbers,
                                    TicketHeadId = receiptsInformation.TicketHeadId,
                                    YardId = receiptsInformation.YardId,
                                    FirstName = receiptsInformation.FirstName,
                                    MiddleName = receiptsInformation.MiddleName,
                                    LastName = receiptsInformation.LastName,
                                    YardName = receiptsInformation.YardName,
                                    AmountPaid = receiptsInformation.AmountPaid,
                                    AccountPayableLineItems = receiptsInformation.AccountPayableLineItems,
                                    PaymentMethod = (PaymentMethod)receiptsInformation.PaymentMethod,
                                    CashRemainderPaid = receiptsInformation.CashRemainderPaid,
                                });
                            }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                        // The unlock runs on both outcomes, so the void flow that ends in
                        // RefreshPage releases the lock screen here.
                        LockScreenHelper.UnlockScreen();
                    }, defaultModel);

        }
        #endregion

        #region Open & Print Receipt
        private static GetCustomerReceiptResponse GetCustomerReceipt(GetCustomerReceiptRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.GetCustomerReceipt(request)) as GetCustomerReceiptResponse
               ?? ServiceHelper.PopulateNullResponse<GetCustomerReceiptResponse>();

            return response;
        }

        /// <summary>
        /// Runs synchronously. It clears the search results first, then maps the fetched receipt
        /// into Receipt and adds each mapped line item to Receipt.LineItems. On failure the list is
        /// still cleared and Receipt is left unchanged.
        /// </summary>
        private void OpenReceipt()
        {
            ReceiptsList.Clear();
            var response = GetCustomerReceipt(new GetCustomerReceiptRequest
            {
                Id = SelectedReceipt.Id,
            });

            if (response.Success)
            {
                Mapper.Map(response.Receipt, Receipt);
                foreach (var receiptLineItem in response.Receipt.LineItems)
                {
                    var item = new QuickReceiptLineItemDataViewModel();
                    Mapper.Map(receiptLineItem, item);
                    Receipt.LineItems.Add(item);
                }
            }
        }
        
        private static GetTicketResponse GetTicket(GetTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.GetTicket(request)) as GetTicketResponse
               ?? ServiceHelper.PopulateNullResponse<GetTicketResponse>();

            return response;
        }

        /// <summary>
        /// Shared by Preview, Print and the invoice preview. directPrint chooses PrintReceipt;
        /// otherwise PreviewReceipt runs, with isInvoice choosing the template.
        /// </summary>
        private void LoadTicketInfo(bool directPrint, bool isInvoice = false)
        {
            if (SelectedReceipt == null) return;
            var defaultModel = this;
            AsyncWorker.Execute(
                () =>
                {
                    var request = new GetTicketRequest
                    {
                        Id = SelectedReceipt.TicketHeadId,
                        LockTicket = false
                    };
                    // The ticket is read with LockTicket false and with session validation
                    // skipped.
                    request.SkipSessionValidation = true;
                    // The check number on the receipt is read from the receipt itself.
                    Receipt.CheckNumber = GetCustomerReceipt(new GetCustomerReceiptRequest { Id = SelectedReceipt.Id }).Receipt.CheckNumber;
                    // The check number is written into Receipt before the ticket request, so it
                    // changes even when the ticket call then fails.
                    return GetTicket(request);
                }, response =>
                {
                    if (response.Success)
                    {
                        // Sets TicketInfo. The receipt and transaction reports read TicketInfo.YardId, so the Yard
                        // parameter follows the ticket last loaded by this method or by
                        // LoadTicketInfo.
                        Mapper.Map(response.Ticket, TicketInfo);

                        // The disclaimer is reset before rules are evaluated, so messages from the
                        // previous ticket never carry over.
                        _formDisclaimer = string.Empty;
                        var evaluatedRules = RulesHelper.EvaluateRules(RuleEventType.TransactionReceipt, TicketInfo);
                        // A StopTransaction result returns with no report and no message. By then
                        // TicketInfo is already updated and the disclaimer is empty.
                        if (evaluatedRules.StatusLevel == RuleEvaluationStatus.StopTransaction) return;
                        foreach (var printInfo in evaluatedRules.PrintDocumentRules)
                        {
                            if (printInfo.PrintOn.Contains(RuleDisplayOn.TransactionReceipt))
                            {
                                // Each matching rule appends its message and CRLF: rules "A" and
                                // "B" give "A\r\nB\r\n".
                                _formDisclaimer += printInfo.RuleMessage + "\r\n";
                            }
                        }

                        if (directPrint)
                        {
                            PrintReceipt();
                        }
                        else
                        {
                            PreviewReceipt(isInvoice);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, defaultModel);
        }

        

        private void PreviewRemitanceAdvice()
        {
            if (SelectedReceipt == null) return;
            // Both checks use the remittance settings. If either is missing, a message is shown
            // and no parameters are built.
            if (ComputerSettings.RemittanceAdviceReportId == null)
            {
                MessageBoxHelper.Show("No receipt form template selected to print");
                return;
            }
            if (string.IsNullOrEmpty(ComputerSettings.RemittanceAdvicePrinter))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid");
                return;
            }

            var tickets = new StringBuilder();
            // Ticket numbers are joined only when there are two or more: [101, 102] becomes "101
            // 102 ", trimmed to "101 102". A single [101] leaves the builder empty, so
            // TicketNumbers[0] supplies "101", which means at least one ticket number must be
            // present.
            if (SelectedReceipt.TicketNumbers.Count > 1)
            {
                foreach (var t in SelectedReceipt.TicketNumbers)
                {
                    tickets.Append(t + " ");
                }
            }
            var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel {ParameterName = "ReceiptNumber", ParameterType = ReportParameterControlTypes.TextBox, TextValue = SelectedReceipt.ReceiptNumber, IsFilter = true},
                                     new ReportParameterViewModel {ParameterName = "IsReprint", BoolValue = true,  ParameterType = ReportParameterControlTypes.Hidden},
                                     new ReportParameterViewModel {ParameterName = "TicketNumbers", TextValue = string.IsNullOrEmpty(tickets.ToString()) ? SelectedReceipt.TicketNumbers[0].ToString() : tickets.ToString().Trim(), ParameterType = ReportParameterControlTypes.MultipleLineTextBox},
                                     new ReportParameterViewModel {ParameterName = "NumberPrintCopies", TextValue = PrintCopies.ToString(), ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "Yard", GuidValue = SelectedReceipt.YardId == Guid.Empty ? YardOptions.YardId : SelectedReceipt.YardId, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "Barcode", TextValue = GetReprintBarcode(), ParameterType = ReportParameterControlTypes.TextBox},
                                 };
            var reportId = ComputerSettings.RemittanceAdviceReportId;
            // The nullable id was already checked above, and the cast unwraps it.
            if (reportId != null) Helper.PreviewReportById((Guid)reportId, parameters);
        }

        /// <summary>
        /// Follows the same loading steps as LoadTicketInfo but ends in the transaction form
        /// instead of the receipt.
        /// </summary>
        private void LoadTransactionInfo()
        {
            if (SelectedReceipt == null) return;
            var defaultModel = this;
            AsyncWorker.Execute(
                () =>
                {
                    var request = new GetTicketRequest
                    {
                        Id = SelectedReceipt.TicketHeadId,
                        LockTicket = false
                    };
                    request.SkipSessionValidation = true;
                    // The check number on the receipt is read from the receipt itself.
                    Receipt.CheckNumber = GetCustomerReceipt(new GetCustomerReceiptRequest { Id = SelectedReceipt.Id }).Receipt.CheckNumber;
                    return GetTicket(request);
                }, response =>
                {
                    if (response.Success)
                    {
                        Mapper.Map(response.Ticket, TicketInfo);

                        _formDisclaimer = string.Empty;
                        // Rules are evaluated for the TransactionReceipt event here too, so the
                        // transaction form gets the same disclaimer as the receipt.
                        var evaluatedRules = RulesHelper.EvaluateRules(RuleEventType.TransactionReceipt, TicketInfo);
                        if (evaluatedRules.StatusLevel == RuleEvaluationStatus.StopTransaction) return;
                        foreach (var printInfo in evaluatedRules.PrintDocumentRules)
                        {
                            if (printInfo.PrintOn.Contains(RuleDisplayOn.TransactionReceipt))
                            {
                                _formDisclaimer += printInfo.RuleMessage + "\r\n";
                            }
                        }


                        PreviewTransactionForm();
                        
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, defaultModel);
        }
        private static UnlockTicketResponse UnlockTicket(UnlockTicketRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.UnlockTicket(request)) as UnlockTicketResponse
               ?? ServiceHelper.PopulateNullResponse<UnlockTicketResponse>();

            return response;
        }
        /// <summary>
        /// Only a failure is reported; a successful unlock shows nothing.
        /// </summary>
        private void UnlockTicket(Guid ticketId)
        {
            AsyncWorker.Execute(
                    () => UnlockTicket(new UnlockTicketRequest
                    {
                        TicketId = ticketId
                    }), response =>
                    {
                        if (!response.Success)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    });
        }

        /// <summary>
        /// The selected receipt's EzCash reprint barcode, or "0" when there is none. The lookup
        /// runs only for EzCash payments when direct EzCash is off, and only when the receipt
        /// number parses as an int.
        /// </summary>
        private string GetReprintBarcode()
        {
            int recieptNumber;
            if (SelectedReceipt.PaymentMethod != PaymentMethod.EZCash || ComputerSettings.EzCashDirectEnabled ||
                !int.TryParse(SelectedReceipt.ReceiptNumber, out recieptNumber))
                return "0";
            // A missing PaidDate is replaced by the current time.
            var request = Jpegger.EzCash(recieptNumber, SelectedReceipt.AmountPaid, SelectedReceipt.PaidDate ?? DateTime.Now);
            // The barcode is used only when the lookup succeeded and flags a reprint. Any other
            // outcome yields "0".
            return request.Success && request.Reprint ? request.Barcode : "0";
        }

        private void PreviewReceipt(bool isInvoice = false)
        {
            if (SelectedReceipt == null) return;
            // isInvoice changes only the template. The printer check below still uses the cashier
            // receipt printer.
            var reportId = isInvoice ? ComputerSettings.InvoiceReportId : ComputerSettings.CashierReceiptReportId;
            if (reportId == null)
            {
                MessageBoxHelper.Show("No receipt form template selected to preview");
                return;
            }
            if (string.IsNullOrEmpty(ComputerSettings.CashierReceiptPrinter))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid");
                return;
            }
            var tickets = new StringBuilder();
            // Ticket numbers follow the same joining rule as the remittance advice.
            if (SelectedReceipt.TicketNumbers.Count > 1)
            {
                foreach (var t in SelectedReceipt.TicketNumbers)
                {
                    tickets.Append(t + " ");
                }
            }
            // CheckNumber comes from Receipt, which the ticket-loading flows fill.
            var checkNumber = Receipt.CheckNumber;
            var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel {ParameterName = "ReceiptNumber", ParameterType = ReportParameterControlTypes.TextBox, TextValue = SelectedReceipt.ReceiptNumber, IsFilter = true},
                                     new ReportParameterViewModel {ParameterName = "Disclaimer", ParameterType = ReportParameterControlTypes.TextBox, TextValue = _formDisclaimer},
                                     new ReportParameterViewModel {ParameterName = "YardMemo", ParameterType = ReportParameterControlTypes.TextBox, TextValue = YardOptions.YardMemo},
                                     new ReportParameterViewModel {ParameterName = "Yard", GuidValue = TicketInfo.YardId == Guid.Empty ? YardOptions.YardId : TicketInfo.YardId, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "IsReprint", BoolValue = true,  ParameterType = ReportParameterControlTypes.Hidden},
                                     new ReportParameterViewModel {ParameterName = "CheckNumber", TextValue = checkNumber.ToString(), ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "TicketNumbers", TextValue = string.IsNullOrEmpty(tickets.ToString()) ? SelectedReceipt.TicketNumbers[0].ToString() : tickets.ToString().Trim(), ParameterType = ReportParameterControlTypes.MultipleLineTextBox},
                                     new ReportParameterViewModel {ParameterName = "Barcode", TextValue = GetReprintBarcode(), ParameterType = ReportParameterControlTypes.TextBox},
                                 };
            if (reportId != null) Helper.PreviewReportById((Guid)reportId, parameters);
        }

        private void PrintReceipt()
        {
            if (SelectedReceipt == null) return;
            // Unlike the previews, this method checks no printer setting. Output goes to
            // SelectedPrinter, which stays null unless PrinterList was read.
            var reportId = ComputerSettings.CashierReceiptReportId;
            if (reportId == null)
            {
                MessageBoxHelper.Show("No receipt form template selected to print");
                return;
            }
            var tickets = new StringBuilder();
            if (SelectedReceipt.TicketNumbers.Count > 1)
            {
                foreach (var t in SelectedReceipt.TicketNumbers)
                {
                    tickets.Append(t + " ");
                }
            }
            // Taken from Receipt as last filled. A print started from PrintReceiptCommand does not
            // refresh it.
            var checkNumber = Receipt.CheckNumber;
            var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel {ParameterName = "ReceiptNumber", TextValue = SelectedReceipt.ReceiptNumber, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "Printer", TextValue = SelectedPrinter, Text1 = "receipt",  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "IsReprint", BoolValue = true,  ParameterType = ReportParameterControlTypes.Hidden},
                                     new ReportParameterViewModel {ParameterName = "TicketNumbers", TextValue = string.IsNullOrEmpty(tickets.ToString()) ? SelectedReceipt.TicketNumbers[0].ToString() : tickets.ToString().Trim(), ParameterType = ReportParameterControlTypes.MultipleLineTextBox},
                                     new ReportParameterViewModel {ParameterName = "NumberPrintCopies", TextValue = PrintCopies.ToString(), ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "Disclaimer", TextValue = _formDisclaimer, ParameterType = ReportParameterControlTypes.TextBlock},
                                     new ReportParameterViewModel {ParameterName = "Yard", GuidValue = TicketInfo.YardId == Guid.Empty ? YardOptions.YardId : TicketInfo.YardId, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "YardMemo", TextValue = YardOptions.YardMemo, ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "CheckNumber", TextValue = checkNumber.ToString(), ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "Barcode", TextValue = GetReprintBarcode(), ParameterType = ReportParameterControlTypes.TextBox},
                                 };

            if (reportId != null) Helper.PrintReportById((Guid) reportId, parameters, true);
        }

        /// <summary>
        /// Builds the transaction form from the police ticket template. It is called after
        /// LoadTransactionInfo, so the disclaimer and yard come from the ticket loaded there.
        /// </summary>
        private void PreviewTransactionForm()
        {
            if (SelectedReceipt == null) return;
            var reportId = ComputerSettings.PoliceTicketReportId;
            if (reportId == null)
            {
                MessageBoxHelper.Show("No receipt form template selected to preview");
                return;
            }
            if (string.IsNullOrEmpty(ComputerSettings.CashierReceiptPrinter))
            {
                MessageBoxHelper.Show("Printer configuration for Receipt is invalid");
                return;
            }
            var tickets = new StringBuilder();
            if (SelectedReceipt.TicketNumbers.Count > 1)
            {
                foreach (var t in SelectedReceipt.TicketNumbers)
                {
                    tickets.Append(t + " ");
                }
            }
            var checkNumber = Receipt.CheckNumber;
            // Unlike the receipt, this form gets no IsReprint or Barcode parameter.
            var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel {ParameterName = "ReceiptNumber", ParameterType = ReportParameterControlTypes.TextBox, TextValue = SelectedReceipt.ReceiptNumber, IsFilter = true},
                                     new ReportParameterViewModel {ParameterName = "Disclaimer", ParameterType = ReportParameterControlTypes.TextBox, TextValue = _formDisclaimer},
                                     new ReportParameterViewModel {ParameterName = "YardMemo", ParameterType = ReportParameterControlTypes.TextBox, TextValue = YardOptions.YardMemo},
                                     new ReportParameterViewModel {ParameterName = "Yard", GuidValue = TicketInfo.YardId == Guid.Empty ? YardOptions.YardId : TicketInfo.YardId, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "CheckNumber", TextValue = checkNumber.ToString(), ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "TicketNumbers", TextValue = string.IsNullOrEmpty(tickets.ToString()) ? SelectedReceipt.TicketNumbers[0].ToString() : tickets.ToString().Trim(), ParameterType = ReportParameterControlTypes.MultipleLineTextBox},
                                 };
            if (reportId != null) Helper.PreviewReportById((Guid)reportId, parameters);
        }


        private static GetReportByTypeNameResponse GetReportByTypeName(GetReportByTypeNameRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.GetReportByTypeName(request)) as GetReportByTypeNameResponse
               ?? ServiceHelper.PopulateNullResponse<GetReportByTypeNameResponse>();

            return response;
        }

        /// <summary>
        /// Looks up the report registered under the type name "TicketImages" and runs
        /// synchronously. It has no SelectedReceipt null check of its own; the action's can-execute
        /// guard provides it.
        /// </summary>
        private void LoadImageInfo()
        {
            var request = new GetReportByTypeNameRequest()
            {
                TypeName = "TicketImages"
            };
            var response = GetReportByTypeName(request);

            if (response.Success)
            {
                // A failed lookup or a missing report ends silently, with no message.
                if (response.Report == null)
                    return;
                var reportId = response.Report.ReportId;

                var tickets = new StringBuilder();
                if (SelectedReceipt.TicketNumbers.Count > 1)
                {
                    foreach (var t in SelectedReceipt.TicketNumbers)
                    {
                        tickets.Append(t + " ");
                    }
                }

                var parameters = new List<ReportParameterViewModel>
                                 {
                                     new ReportParameterViewModel {ParameterName = "ReceiptNumber", ParameterType = ReportParameterControlTypes.TextBox, TextValue = SelectedReceipt.ReceiptNumber, IsFilter = true},
                                     new ReportParameterViewModel {ParameterName = "YardMemo", ParameterType = ReportParameterControlTypes.TextBox, TextValue = YardOptions.YardMemo},
                                     new ReportParameterViewModel {ParameterName = "Yard", GuidValue = SelectedReceipt.YardId == Guid.Empty ? YardOptions.YardId : SelectedReceipt.YardId, IsFilter = true,  ParameterType = ReportParameterControlTypes.TextBox},
                                     new ReportParameterViewModel {ParameterName = "TicketNumbers", TextValue = string.IsNullOrEmpty(tickets.ToString()) ? SelectedReceipt.TicketNumbers[0].ToString() : tickets.ToString().Trim(), ParameterType = ReportParameterControlTypes.MultipleLineTextBox},
                                                                  
                                 };
                Helper.PreviewReportById(reportId, parameters);
            }
        }
        #endregion

        /// <summary>
        /// A synchronous status query that LoadCashDrawer uses to check the user's drawer.
        /// </summary>
        private static CheckCashDrawerStatusResponse CheckCashDrawerStatus(CheckCashDrawerStatusRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(
               service => service.CheckCashDrawerStatus(request)) as CheckCashDrawerStatusResponse
               ?? ServiceHelper.PopulateNullResponse<CheckCashDrawerStatusResponse>();

            return response;
        }

        private void ValidatePaymentMetohd()
        {
            // EPayables payments are refused with a status message, and every other payment method
            // moves on to the cash drawer check.
            if (SelectedReceipt.PaymentMethod == PaymentMethod.EPayables)
            {
                StatusMessageHelper.Show("Can't void payments that are tranferred to accounting");
                return;
            }
            LoadCashDrawer();
        }
        
        private void LoadCashDrawer()
        {
            // Finds the current user's entry in the lock-screen user list, or null when there is
            // none.
            var drawerInfo = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
            if (drawerInfo != null)
            {
                var request = CheckCashDrawerStatus(new CheckCashDrawerStatusRequest
                {
                    CashDrawerId = drawerInfo.CashDrawerId
                });
                // A failed status call or a closed drawer counts as having no drawer, and the
                // entry is removed from the list.
                if (!request.Success || !request.IsOpen)
                {
                    LockScreenDetails.LockedScreenUserList.Remove(drawerInfo);
                    drawerInfo = null;
                }
            }
            // With cash drawers enabled and no open drawer, the drawer picker opens and this
            // method stops. SelectCashDrawerClosed continues the void when the picker closes.
            if (YardOptions.EnableCashDrawer && drawerInfo == null)
            {
                var backupEventSinks = new ViewResultEventSinks();
                backupEventSinks.ViewClosed += SelectCashDrawerClosed;
                Controller.Action("Drawer", "SelectCashierDrawer", null, backupEventSinks);
                return;
            }
           
            // The entry is looked up again because it may have just been removed. Without cash
            // drawers, a placeholder with empty drawer ids is registered so the user has an entry.
            if (LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId) == null)
            {
                LockScreenDetails.AddUserDetails(new UserStateDataViewModel
                {
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    DrawerId = Guid.Empty,
                    CashDrawerId = Guid.Empty,
                    DrawerName = string.Empty
                });
            }

            var ticket = new VoidAccountsPayableLineInformation
                             {
                                 ApLineItems = SelectedReceipt.AccountPayableLineItems,
                                 PaymentMethod = SelectedReceipt.PaymentMethod,
                                 
                             };
            // CashierId comes from the first payable line only, and it stays unset when there are
            // no lines.
            var apline = SelectedReceipt.AccountPayableLineItems.FirstOrDefault();
            if (apline != null)
            {
                ticket.CashierId = apline.CashierId;
            }
            var backupViewBackupEventSinks = new ViewResultEventSinks();
            
            backupViewBackupEventSinks.ViewClosed += RefreshPage;
            // When the void view closes, RefreshPage re-runs the search so the list is reloaded.
            Controller.Action("TicketPay", "VoidTicket", new ViewModelContext<VoidAccountsPayableLineInformation>(ticket), backupViewBackupEventSinks);
        }

        private void SelectCashDrawerClosed(object sender, ViewResultEventArgs args)
        {
            // A result that is not a SelectCashierDrawerViewModel, or a cancelled picker, unlocks
            // the screen and stops.
            var isComplete = args.ViewResult.Model as SelectCashierDrawerViewModel;
            if (isComplete != null)
            {
                if (isComplete.IsCancel)
                {
                    LockScreenHelper.UnlockScreen();
                    return;
                }
                // Hands off to the void view the same way as LoadCashDrawer, without checking the
                // drawer status again.
                var ticket = new VoidAccountsPayableLineInformation
                {
                    ApLineItems = SelectedReceipt.AccountPayableLineItems,
                    PaymentMethod = SelectedReceipt.PaymentMethod,

                };
                var apline = SelectedReceipt.AccountPayableLineItems.FirstOrDefault();
                if (apline != null)
                {
                    ticket.CashierId = apline.CashierId;
                }
                var backupViewBackupEventSinks = new ViewResultEventSinks();

                backupViewBackupEventSinks.ViewClosed += RefreshPage;
                Controller.Action("TicketPay", "VoidTicket", new ViewModelContext<VoidAccountsPayableLineInformation>(ticket), backupViewBackupEventSinks);
            }
            else 
            {
                LockScreenHelper.UnlockScreen();   
            }

        }

        private void RefreshPage(object sender, ViewResultEventArgs args)
        {
            // Searches with the current search text, yards and start date, which may differ from
            // those of the earlier search.
            SearchForTickets();
        }

    }
}
