/*
 * Backs a WPF screen for marking checks as cleared or uncleared: the user picks a yard, one of
 * that yard's checking accounts and a date range, searches for checks, selects some, and sends a
 * clearance update to the back-office service. The constructor builds the collections and their
 * default collection views, starts async loads of yards and checking accounts, sets up quick dates
 * and creates the command objects. Each service call runs through a Task.Run wrapper around
 * ServiceHelper, and the awaiting async void handlers then update Checks, the running
 * SelectedChecksTotalAmount and the Actions list. Two view predicates do the filtering: accounts
 * are shown for the selected yard only, and cleared checks are hidden unless IncludeClearedChecks
 * is set. Most changes to the visible checks or their selection end with RefreshActions, which
 * rebuilds the command list to match. A check register, a preview of the selected checks and a
 * receipt reprint are opened as reports with lists of report parameters.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Check;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// NotifyChanged and the Actions collection are not declared here and come from the ViewModel
    /// base; RefreshActions rebuilds Actions from scratch on each call.
    /// </summary>
    public class ClearChecksViewModel : ViewModel
    {
        private ObservableCollection<CheckingAccountsListDataViewModel> _checkingAccounts;

        private ObservableCollection<CheckListDataViewModel> _checks;

        private DateTime _endDate;

        private bool _includeClearedChecks;

        private CheckingAccountsListDataViewModel _selectedCheckingAccount;

        private QuickDate _selectedQuickDate;

        private YardListDataViewModel _selectedYard;

        private DateTime _startDate;

        private ObservableCollection<YardListDataViewModel> _yards;

        /// <summary>
        /// Running sum of the amounts of the selected checks. It is kept by adding or subtracting
        /// one check's Amount at a time as selection changes, not recomputed from the list, and
        /// SearchForChecks resets it to zero.
        /// </summary>
        private decimal _selectedChecksTotalAmount;

        /// <summary>
        /// The call order matters: collections and views first, then data loads, then commands,
        /// because later steps read what earlier ones create.
        /// </summary>
        public ClearChecksViewModel()
        {
            // Must come first, since the load methods fill Yards and CheckingAccounts and
            // RefreshActions reads ChecksView.
            InitializeData();
            // LoadYards and LoadCheckingAccounts are async void, so each returns at its first
            // await and the constructor goes on before either list has data.
            LoadYards();
            LoadCheckingAccounts();
            LoadQuickDates();
            // Creates the commands and ends with RefreshActions, which needs ChecksView to exist
            // already.
            LoadActions();
        }

        #region Fields

        public ObservableCollection<CheckingAccountsListDataViewModel> CheckingAccounts
        {
            get { return _checkingAccounts; }
            set
            {
                _checkingAccounts = value;
                NotifyChanged("CheckingAccounts");
            }
        }

        public ICollectionView CheckingAccountsView { get; set; }

        /// <summary>
        /// ChecksView was built on the instance created in InitializeData, so the code empties and
        /// refills this collection instead of assigning a new one; a new instance would not be
        /// tracked by ChecksView and its filter and sort.
        /// </summary>
        public ObservableCollection<CheckListDataViewModel> Checks
        {
            get { return _checks; }
            set
            {
                _checks = value;
                NotifyChanged("Checks");
            }
        }

        public ICollectionView ChecksView { get; set; }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        /// <summary>
        /// Toggling re-filters only the checks already loaded and sends no new query, so cleared
        /// checks can appear only if the last search asked for them. RefreshActions follows because
        /// the Unclear command is offered only while this flag is set.
        /// </summary>
        public bool IncludeClearedChecks
        {
            get { return _includeClearedChecks; }
            set
            {
                _includeClearedChecks = value;
                NotifyChanged("IncludeClearedChecks");
                if (ChecksView != null)
                {
                    ChecksView.Refresh();
                }
                RefreshActions();
            }
        }

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        public CheckingAccountsListDataViewModel SelectedCheckingAccount
        {
            get { return _selectedCheckingAccount; }
            set
            {
                _selectedCheckingAccount = value;
                NotifyChanged("SelectedCheckingAccount");
            }
        }

        public ViewActionLite SelectedCheckListDataViewModelChangedCommand { get; set; }

        /// <summary>
        /// The setter sets IsSelected on the incoming value, so it needs a non-null QuickDate.
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                NotifyChanged("SelectedQuickDate");
            }
        }

        /// <summary>
        /// Refreshing CheckingAccountsView re-runs CheckingAccountsFilter, so the account list
        /// switches to the accounts of the new yard; SelectedCheckingAccount is left unchanged
        /// here.
        /// </summary>
        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set
            {
                _selectedYard = value;
                NotifyChanged("SelectedYard");

                if (CheckingAccountsView != null)
                {
                    CheckingAccountsView.Refresh();
                }
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        public ObservableCollection<YardListDataViewModel> Yards
        {
            get { return _yards; }
            set
            {
                _yards = value;
                NotifyChanged("Yards");
            }
        }

        public decimal SelectedChecksTotalAmount
        {
            get { return _selectedChecksTotalAmount; }
            set
            {
                _selectedChecksTotalAmount = value;
                NotifyChanged("SelectedChecksTotalAmount");
                // SelectedChecksTotalAmountDisplay has no setter and is derived from this value,
                // so its change is raised here too.
                NotifyChanged("SelectedChecksTotalAmountDisplay");
            }
        }

        public string SelectedChecksTotalAmountDisplay
        {
            // The prefix is concatenated into the format string, so StandardCurrencyFormat must
            // hold a {0} placeholder; with "{0:N2}" under an en-US culture, 1234.5 gives "Selected
            // Checks Total: 1,234.50".
            get { return string.Format("Selected Checks Total: " + SystemSettings.StandardCurrencyFormat, SelectedChecksTotalAmount); }
        }

        #endregion //Fields

        #region ViewActions

        public ViewAction CheckRegisterCommand { get; set; }

        public ViewAction ClearChecksCommand { get; set; }

        public ViewAction DeselectAllCommand { get; set; }

        public ViewAction ReprintReceiptCommand { get; set; }

        public ViewAction PrintSelectedCommand { get; set; }

        public ViewAction SaveCommand { get; set; }

        public ViewAction SearchChecksCommand { get; set; }

        public ViewAction SelectAllCommand { get; set; }

        public ViewAction SortAmountCommand { get; set; }

        public ViewAction SortCheckDateCommand { get; set; }

        public ViewAction SortCheckNumberCommand { get; set; }

        public ViewAction SortClearedCommand { get; set; }

        public ViewAction SortPayeeCommand { get; set; }

        public ViewAction SortReceiptNumberCommand { get; set; }

        public ViewAction UnclearChecksCommand { get; set; }

        #endregion ViewActions

        #region Methods

        /// <summary>
        /// Filter for CheckingAccountsView: an account is shown only when its YardId equals the
        /// selected yard's Id, and with no yard selected every account is hidden.
        /// </summary>
        private bool CheckingAccountsFilter(object obj)
        {
            var item = obj as CheckingAccountsListDataViewModel;
            if (item == null)
            {
                return false;
            }

            if (SelectedYard == null)
            {
                return false;
            }

            return item.YardId == SelectedYard.Id;
        }

        /// <summary>
        /// This opens the check register report for the selected account and the current date
        /// range. With no account selected, a status message is shown and nothing opens.
        /// </summary>
        private void CheckRegister()
        {
            if (SelectedCheckingAccount == null)
            {
                StatusMessageHelper.Show("No Checking Account selected.", ApplicationStatus.Failed);
                return;
            }
            // The report counts as available only when the lookup returns an object with a
            // non-empty ReportId.
            var reportResponse = Helper.LoadInternalReport("CheckRegister");
            if (reportResponse != null && reportResponse.ReportId != Guid.Empty)
            {
                var reportId = reportResponse.ReportId;

                // The account parameter offers one fixed option, the selected account, so the
                // report is restricted to that account.
                var option = new ReportParameterOptionViewModel { GuidValue = SelectedCheckingAccount.Id, TextValue = SelectedCheckingAccount.Name };
                var options = new ObservableCollection<ReportParameterOptionViewModel>();
                options.Add(option);

                // Dates are passed as they stand, with time of day, as start and end filters;
                // "YesNo Paid" is always set to true.
                var reportParameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                    {
                        ParameterName = "StartDate",
                        DateValue = StartDate,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.Date
                    },
                    
                    new ReportParameterViewModel
                    {
                        ParameterName = "EndDate",
                        DateValue = EndDate,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.DateEnd
                    },
                    
                    new ReportParameterViewModel
                    {
                        ParameterName = "CheckAccountType",
                        AvailableOptions = options,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.FixedValueSelected
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "YesNo Paid",
                        BoolValue = true,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.YesNo
                    }
                };

                Helper.PreviewReportById(reportId, reportParameters);
            }
            else
            {
                // Shown when the CheckRegister report cannot be loaded; the text comes from
                // TextOptions under Message908.
                Controller.Message(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Message908).Text);
            }
        }

        /// <summary>
        /// Filter for ChecksView: with IncludeClearedChecks off, a check whose Cleared is true is
        /// hidden, and anything else stays visible.
        /// </summary>
        private bool ChecksViewFilter(object obj)
        {
            var item = obj as CheckListDataViewModel;
            if (item == null)
            {
                return false;
            }

            if (IncludeClearedChecks == false)
            {
                if (item.Cleared == true)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Marks the selected visible checks as cleared on the service, then brings the local list
        /// in line with the result.
        /// </summary>
        private async void ClearChecks()
        {
            if (ChecksView != null)
            {
                if (ChecksView.Cast<CheckListDataViewModel>().Any())
                {
                    // Only checks that pass the filter are considered, so selected checks hidden
                    // by the filter are not sent. The command is offered only while some check is
                    // selected, as RefreshActions decides.
                    var checkIds = ChecksView.Cast<CheckListDataViewModel>().Where(x => x.IsSelected).Select(y => y.Id).ToList();

                    // The await resumes on the calling synchronization context, so when started
                    // from the UI the changes to Checks below happen on the UI thread.
                    var response = await UpdateCheckClearance(new UpdateCheckClearanceRequest { CheckIds = checkIds, Cleared = true });
                    if (response.Success)
                    {
                        foreach (var item in checkIds)
                        {
                            var checkToClear = Checks.FirstOrDefault(x => x.Id == item);
                            if (checkToClear != null)
                            {
                                // With cleared checks hidden, the cleared items are taken out of
                                // Checks; otherwise they stay and only their Cleared flag changes.
                                if (_includeClearedChecks == false)
                                {
                                    Checks.Remove(checkToClear);
                                }
                                else
                                {
                                    checkToClear.Cleared = true;
                                }
                            }
                        }

                        if (ChecksView != null)
                        {
                            // Re-applies filter and sort after the Cleared changes, and
                            // RefreshActions then updates which commands apply.
                            ChecksView.Refresh();
                        }
                        RefreshActions();
                        StatusMessageHelper.Show("Checks marked as cleared.");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Deselects every selected visible check and takes its amount off the running total.
        /// </summary>
        private void DeselectAll()
        {
            if (ChecksView != null)
            {
                if (ChecksView.Cast<CheckListDataViewModel>().Any(x => x.IsSelected))
                {
                    var selectedChecks = ChecksView.Cast<CheckListDataViewModel>().Where(x => x.IsSelected);
                    foreach (CheckListDataViewModel selectedCheck in selectedChecks)
                    {
                        // Worked example: total 300 with visible selected checks of 100 and 50
                        // gives 150; selected checks hidden by the filter keep their share of the
                        // total.
                        SelectedChecksTotalAmount = SelectedChecksTotalAmount - selectedCheck.Amount;
                        selectedCheck.IsSelected = false;
                    }
                }
            }

            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
            RefreshActions();
        }

        /// <summary>
        /// Runs the blocking ServiceHelper call on a thread-pool thread so the UI thread stays
        /// free. A null result, or one of another type, is replaced by the object
        /// PopulateNullResponse builds, and callers read Success and FailureInformation from
        /// whichever they get.
        /// </summary>
        private Task<GetCheckingAccountsResponse> GetCheckingAccounts(GetCheckingAccountsRequest request)
        {
            return Task.Run(() =>
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.GetCheckingAccounts(request)) as GetCheckingAccountsResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetCheckingAccountsResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Same wrapper pattern for the check search.
        /// </summary>
        private Task<GetChecksByClearanceResponse> GetChecksByClearance(GetChecksByClearanceRequest request)
        {
            return Task.Run(() =>
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.GetChecksByClearance(request)) as GetChecksByClearanceResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetChecksByClearanceResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Same wrapper pattern for the yard list.
        /// </summary>
        private Task<GetYardListResponse> GetYardList(GetYardListRequest request)
        {
            return Task.Run(() => 
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.GetYardList(request)) as GetYardListResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetYardListResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Creates the three collections and attaches filtering and sorting to the default views of
        /// the two lists the screen filters.
        /// </summary>
        private void InitializeData()
        {
            Yards = new ObservableCollection<YardListDataViewModel>();
            CheckingAccounts = new ObservableCollection<CheckingAccountsListDataViewModel>();
            Checks = new ObservableCollection<CheckListDataViewModel>();

            // GetDefaultView returns the view WPF shares for this collection instance, so controls
            // bound to CheckingAccounts see this filter.
            CheckingAccountsView = CollectionViewSource.GetDefaultView(CheckingAccounts);
            CheckingAccountsView.Filter += CheckingAccountsFilter;

            ChecksView = CollectionViewSource.GetDefaultView(Checks);
            ChecksView.Filter += ChecksViewFilter;
            // Initial sort is CheckNumber ascending, so the first SortCheckNumber call turns it
            // descending.
            ChecksView.SortDescriptions.Add(new SortDescription("CheckNumber", ListSortDirection.Ascending));
        }

        /// <summary>
        /// Captions of the sort commands are only labels; each lambda decides which property it
        /// sorts by.
        /// </summary>
        private void LoadActions()
        {
            // Per-row command bound to a check; it toggles that check's selection, see
            // SelectedCheckListDataViewModelChanged.
            SelectedCheckListDataViewModelChangedCommand = new ViewActionLite(SelectedCheckListDataViewModelChanged);
            SelectAllCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll), true, (action, obj) => SelectAll()) { Icon = "CODE.Framework-Icon-SelectAll" };
            DeselectAllCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DeselectAll), false, (action, obj) => DeselectAll()) { Icon = "CODE.Framework-Icon-Undo" };
            ClearChecksCommand = new ViewAction("Clear Selected", false, (action, obj) => ClearChecks()) { Icon = "CODE.Framework-Icon-Switch" };
            UnclearChecksCommand = new ViewAction("Unclear Selected", true, (action, obj) => UnclearChecks()) { Icon = "CODE.Framework-Icon-Switch" };
            SearchChecksCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false, (action, obj) => SearchForChecks()) { Icon = "CODE.Framework-Icon-Search" };
            ReprintReceiptCommand = new ViewAction("Reprint Receipt", true, (action, obj) => ReprintReceipt()) { Icon = "CODE.Framework-Icon-Print" };
            PrintSelectedCommand = new ViewAction("Print Selected", false, (action, obj) => PrintSelected()) { Icon = "CODE.Framework-Icon-Print" };
            CheckRegisterCommand = new ViewAction("Check Register", false, (action, obj) => CheckRegister()) { Icon = "CODE.Framework-Icon-OpenFile" };
            SortCheckNumberCommand = new ViewAction("Sort Check Number", false, (action, obj) => SortCheckNumber()) { Icon = "CODE.Framework-Icon-Sort" };
            SortReceiptNumberCommand = new ViewAction("Sort Check Number", false, (action, obj) => SortReceiptNumber()) { Icon = "CODE.Framework-Icon-Sort" };
            SortCheckDateCommand = new ViewAction("Sort Check Number", false, (action, obj) => SortCheckDate()) { Icon = "CODE.Framework-Icon-Sort" };
            SortPayeeCommand = new ViewAction("Sort Check Number", false, (action, obj) => SortPayee()) { Icon = "CODE.Framework-Icon-Sort" };
            SortAmountCommand = new ViewAction("Sort Amount", false, (action, obj) => SortAmount()) { Icon = "CODE.Framework-Icon-Sort" };
            SortClearedCommand = new ViewAction("Sort Check Number", false, (action, obj) => SortCleared()) { Icon = "CODE.Framework-Icon-Sort" };
            // Fills Actions for the starting state: no checks yet, so only the check register and
            // close actions are offered.
            RefreshActions();
        }

        /// <summary>
        /// Public so the account list can be reloaded; every call first empties the list, which
        /// stays empty while the request runs and after a failed one.
        /// </summary>
        public async void LoadCheckingAccounts()
        {
            CheckingAccounts.Clear();

            var response = await GetCheckingAccounts(new GetCheckingAccountsRequest 
            { 
                LoadAll = true
            });
            if (response.Success)
            {
                // Disabled accounts are dropped and the rest are ordered by Name before being
                // mapped into list view models.
                var sortedAccounts = response.CheckingAccounts.Where(x => !x.IsDisabled).OrderBy(y => y.Name);
                foreach (var item in sortedAccounts)
                {
                    var checkAccount = new CheckingAccountsListDataViewModel();
                    Mapper.Map(item, checkAccount);
                    CheckingAccounts.Add(checkAccount);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Runs only once: when QuickDates already exists the method returns and the current
        /// selection is kept.
        /// </summary>
        public void LoadQuickDates()
        {
            if (QuickDates != null) return;
            QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
            // Selects the ThisMonth entry; the SelectedQuickDate setter needs that entry to exist
            // in the default list.
            SelectedQuickDate = QuickDates.FirstOrDefault(x => x.QdType == QuickDateType.ThisMonth); //aka (Quick Date) Current Month
        }

        /// <summary>
        /// Loads active yards and selects the configured default yard.
        /// </summary>
        public async void LoadYards()
        {
            Yards.Clear();

            var response = await GetYardList(new GetYardListRequest { ActiveOnly = true });
            if (response.Success)
            {
                foreach (YardListInformation item in response.Yards)
                {
                    var yard = new YardListDataViewModel();
                    Mapper.Map(item, yard);
                    Yards.Add(yard);
                }
                // When no loaded yard matches YardOptions.YardId, SelectedYard is null and
                // CheckingAccountsFilter hides every account.
                SelectedYard = Yards.FirstOrDefault(x => x.Id == YardOptions.YardId);
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Rebuilds the command list from the visible checks and their selection.
        /// </summary>
        private void RefreshActions()
        {
            Actions.Clear();

            if (ChecksView != null)
            {
                // One snapshot of the filtered view is taken, so all the tests below see the same
                // set of checks.
                var checks = ChecksView.Cast<CheckListDataViewModel>().ToList();
                if (checks.Any())
                {
                    Actions.Add(SelectAllCommand);
                    Actions.Add(DeselectAllCommand);
                }

                // Unclear is offered only while cleared checks are visible, since otherwise none
                // of the selected checks can be cleared.
                if (checks.Any(x => x.IsSelected))
                {
                    if (IncludeClearedChecks)
                    {
                        Actions.Add(UnclearChecksCommand);
                    }
                    Actions.Add(ClearChecksCommand);
                    Actions.Add(PrintSelectedCommand);
                }
                // Reprint needs exactly one selected check; example: with three visible checks,
                // one selected and cleared checks shown, the list is SelectAll, DeselectAll,
                // Unclear, Clear, Print Selected, Reprint, Check Register, close.
                if (checks.Count(x => x.IsSelected) == 1)
                {
                    Actions.Add(ReprintReceiptCommand);
                }
            }

            // These two are always present, last in the list.
            Actions.Add(CheckRegisterCommand);
            Actions.Add(new CloseCurrentViewAction(this));
        }

        /// <summary>
        /// Reprints the cashier receipt for the single selected visible check, returning early at
        /// the first failed step.
        /// </summary>
        private async void ReprintReceipt()
        {
            if (ChecksView == null)
            {
                return;
            }

            var selectedCheck = ChecksView.Cast<CheckListDataViewModel>().Where(x => x.IsSelected).ToList();

            // Matches the RefreshActions rule that offers Reprint only for exactly one selected
            // check.
            if (selectedCheck.Count != 1)
            {
                return;
            }

            // The yard is loaded for its Memo, which goes into the YardMemo parameter; this call
            // comes before the printer and template checks below.
            var yardRequest = new GetYardRequest
            {
                Id = SelectedYard.Id
            };
            yardRequest.SkipSessionValidation = true;
            var yardResponse = await GetYard(yardRequest);
            if (!yardResponse.Success)
            {
                MessageBoxHelper.ShowError(yardResponse.FailureInformation);
                return;
            }

            const string barcode = "0";
          
            // The receipt template and printer come from this computer's settings; either one
            // missing stops the reprint with a status message.
            var reportId = ComputerSettings.CashierReceiptReportId;
            if (!reportId.HasValue)
            {
                StatusMessageHelper.Show("No receipt form template selected to print", ApplicationStatus.Failed);
                return;
            }

            var printer = ComputerSettings.CashierReceiptPrinter;
            if (string.IsNullOrEmpty(printer))
            {
                StatusMessageHelper.Show("Printer configuration for Receipt is invalid", ApplicationStatus.Failed);
                return;
            }

            // The selected check's Id is sent as CheckAccountId to find the ticket the receipt
            // belongs to.
            var ticketResponse = await GetTicketByCheck(new GetTicketByCheckRequest { CheckAccountId = selectedCheck[0].Id });
            if (!ticketResponse.Success)
            {
                MessageBoxHelper.ShowError(ticketResponse.FailureInformation);
                return;
            }
            // A rule result at Error level ends the reprint here without any message from this
            // method.
            var evaluateRules = RulesHelper.EvaluateRules(RuleEventType.ReceiptTicket, ticketResponse.Ticket);
            if (evaluateRules.StatusLevel == RuleEvaluationStatus.Error)
            {
                return;
            }
            // Joins the messages of print rules shown on reports, each followed by CRLF; rules "A"
            // and "B" give "A\r\nB\r\n", and no matching rule gives an empty disclaimer.
            var disclaimer = evaluateRules.PrintDocumentRules.Where(item => item.PrintOn.Contains(RuleDisplayOn.Report)).Aggregate("", (current, item) => current + (item.RuleMessage + "\r\n"));

            // Receipt number, printer, reprint flag, ticket number, signature setting, disclaimer,
            // yard, yard memo and a fixed barcode value go to the receipt template.
            var reportParameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                    {
                        ParameterName = "ReceiptNumber",
                        TextValue = selectedCheck[0].ReceiptNumber,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.Cashier
                    },
                    new ReportParameterViewModel
                    {
                        
                        ParameterName = "Printer",
                        TextValue = printer,
                        Text1 = "receipt",
                        ParameterType = ReportParameterControlTypes.Cashier
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "IsReprint",
                        BoolValue = true,
                        ParameterType = ReportParameterControlTypes.YesNo
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "TicketNumbers",
                        TextValue = ticketResponse.Ticket.TicketNumber.ToString(),
                        ParameterType = ReportParameterControlTypes.TicketNumberList
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "MobileSignature",
                        BoolValue = ComputerSettings.MobileSignatureEnabled,
                        ParameterType = ReportParameterControlTypes.YesNo
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Disclaimer",
                        TextValue = disclaimer,
                        ParameterType = ReportParameterControlTypes.MultiLineText
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Yard",
                        GuidValue = SelectedYard.Id,
                        ParameterType = ReportParameterControlTypes.Cashier,
                        IsFilter = true
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "YardMemo",
                        TextValue = yardResponse.Yard.Memo, 
                        ParameterType = ReportParameterControlTypes.Cashier
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Barcode",
                        TextValue = barcode,
                        ParameterType = ReportParameterControlTypes.Cashier
                    }
                };

            // Opens the receipt template in a pop-up preview with these parameters.
            Helper.PreviewReportByIdPopUp(reportId.Value, reportParameters);
        }

        /// <summary>
        /// Sends the selected visible checks to the ClearChecksPreview report.
        /// </summary>
        private void PrintSelected()
        {
            if (ChecksView == null)
            {
                return;
            }

            // Lazy query; it is run by ToList in the call to PreviewReport.
            var selectedChecks = ChecksView?.Cast<CheckListDataViewModel>().Where(item => item.IsSelected);
            var clearChecksPreviewReport = Helper.LoadInternalReport("ClearChecksPreview");
            // A null report makes the first test true (null differs from Guid.Empty) but the
            // second false, so both a missing report and an empty ReportId fall through to the
            // message.
            if (clearChecksPreviewReport?.ReportId != Guid.Empty && clearChecksPreviewReport != null)
            {
                PreviewReport(selectedChecks.ToList(), clearChecksPreviewReport);
                return;
            }
            Controller.Message(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Message908).Text);
        }

        /// <summary>
        /// Opens the report preview through the controller, passing the checks as criteria together
        /// with the report's definition, type name and name.
        /// </summary>
        private void PreviewReport(List<CheckListDataViewModel> checkReportModel, ReportQuickInformation response)
        {
            Controller.Action("Report", "Preview", new { criteria = checkReportModel, definition = response.Definition, typeName = response.TypeName, name = response.Name });
        }

        /// <summary>
        /// Same wrapper pattern for the ticket lookup used by the reprint.
        /// </summary>
        private Task<GetTicketByCheckResponse> GetTicketByCheck(GetTicketByCheckRequest request)
        {
            return Task.Run(() =>
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.GetTicketByCheck(request)) as GetTicketByCheckResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetTicketByCheckResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Same wrapper pattern for the single-yard lookup used by the reprint.
        /// </summary>
        private Task<GetYardResponse> GetYard(GetYardRequest request)
        {
            return Task.Run(() =>
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.GetYard(request)) as GetYardResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<GetYardResponse>();
                }
                return response;
            });
        }

        /// <summary>
        /// Reloads Checks for the selected account and date range.
        /// </summary>
        private async void SearchForChecks()
        {
            // The total is zeroed before validation, so it is reset even when the search is
            // rejected.
            SelectedChecksTotalAmount = 0.00M;

            if (SelectedCheckingAccount == null)
            {
                StatusMessageHelper.Show("No Checking Account selected.", ApplicationStatus.Failed);
                return;
            }
            // Only calendar dates are compared; a start of 14:00 and an end of 09:00 on the same
            // day pass.
            if (StartDate.Date > EndDate.Date)
            {
                StatusMessageHelper.Show("Start Date cannot be after End Date.", ApplicationStatus.Failed);
                return;
            }
            // Subtracting TimeOfDay sends each date at midnight; IncludeClearedChecks is passed so
            // the service can return cleared checks too.
            var response = await GetChecksByClearance(new GetChecksByClearanceRequest
            {
                CheckAccountId = SelectedCheckingAccount.Id,
                CheckingAccountName = SelectedCheckingAccount.Name,
                StartDate = StartDate.Subtract(StartDate.TimeOfDay),
                EndDate = EndDate.Subtract(EndDate.TimeOfDay),
                IncludeClearedChecks = IncludeClearedChecks
            });
            if (response.Success)
            {
                // On success the old list is emptied even when nothing was found, so an empty
                // result clears the screen and shows an alert.
                Checks.Clear();
                if (response.Checks.Any() == false)
                {
                    StatusMessageHelper.Show("No Checks were found", ApplicationStatus.Alert);
                }
                foreach (GetChecksByClearanceInformation item in response.Checks)
                {
                    var check = new CheckListDataViewModel();
                    Mapper.Map(item, check);
                    Checks.Add(check);
                }
                if (ChecksView != null)
                {
                    ChecksView.Refresh();
                }
                RefreshActions();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }


        /// <summary>
        /// Only visible checks are selected. The running total gains each newly selected amount.
        /// </summary>
        private void SelectAll()
        {
            if (ChecksView != null)
            {
                if (ChecksView.Cast<CheckListDataViewModel>().Any())
                {
                    // Only checks that pass the filter are enumerated, so hidden checks keep their
                    // selection state.
                    var checksView = ChecksView.Cast<CheckListDataViewModel>();

                    foreach (CheckListDataViewModel t in checksView)
                    {
                        // Adding only the amounts of checks not yet selected avoids counting one
                        // twice; with 100 already selected and 40 and 60 not, the total rises by
                        // 100.
                        if (!t.IsSelected)
                        {
                            SelectedChecksTotalAmount = SelectedChecksTotalAmount + t.Amount;
                        }
                        t.IsSelected = true;
                    }

                    ChecksView.Refresh();
                    RefreshActions();
                }
            }
        }
        
        /// <summary>
        /// Handler for the per-row command; the argument is the check whose row was acted on, and
        /// any other object is ignored.
        /// </summary>
        private void SelectedCheckListDataViewModelChanged(object obj)
        {
            var checkObject = obj as CheckListDataViewModel;
            if (checkObject == null)
            {
                return;
            }
            // The handler flips IsSelected itself instead of reading a new state from its
            // argument.
            checkObject.IsSelected = !checkObject.IsSelected;

            // Worked example: a total of 250 becomes 325 when a 75 check is selected and returns
            // to 250 when it is deselected.
            if (checkObject.IsSelected)
            {
                SelectedChecksTotalAmount = SelectedChecksTotalAmount + checkObject.Amount;
            }
            else
            {
                SelectedChecksTotalAmount = SelectedChecksTotalAmount - checkObject.Amount;
            }
            RefreshActions();
        }

        /// <summary>
        /// Sort toggles between ascending and descending on one property; clearing SortDescriptions
        /// first means only one sort key is active at a time.
        /// </summary>
        private void SortAmount()
        {
            // SortDescription is a struct, so when Amount is not the current sort FirstOrDefault
            // gives a default value with a null PropertyName, the test below fails and the sort
            // becomes ascending.
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "Amount");
            ChecksView.SortDescriptions.Clear();
            // Example: Amount ascending becomes descending; Amount descending, or any other
            // current sort such as the initial CheckNumber, becomes Amount ascending.
            if (sortDescriptionType.PropertyName == "Amount" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("Amount", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("Amount", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Same toggle as SortAmount, keyed on CheckDate; the property name strings must match
        /// CheckListDataViewModel's properties, or the sort has no effect.
        /// </summary>
        private void SortCheckDate()
        {
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "CheckDate");
            ChecksView.SortDescriptions.Clear();
            if (sortDescriptionType.PropertyName == "CheckDate" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("CheckDate", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("CheckDate", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Same toggle keyed on CheckNumber; the initial sort from InitializeData is already
        /// ascending, so the first call turns it descending.
        /// </summary>
        private void SortCheckNumber()
        {
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "CheckNumber");
            ChecksView.SortDescriptions.Clear();
            if (sortDescriptionType.PropertyName == "CheckNumber" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("CheckNumber", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("CheckNumber", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Same toggle keyed on Cleared, which orders uncleared and cleared checks apart when both
        /// are shown.
        /// </summary>
        private void SortCleared()
        {
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "Cleared");
            ChecksView.SortDescriptions.Clear();
            if (sortDescriptionType.PropertyName == "Cleared" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("Cleared", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("Cleared", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Same toggle keyed on PayToTheOrderOf, the payee shown in the list.
        /// </summary>
        private void SortPayee()
        {
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "PayToTheOrderOf");
            ChecksView.SortDescriptions.Clear();
            if (sortDescriptionType.PropertyName == "PayToTheOrderOf" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("PayToTheOrderOf", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("PayToTheOrderOf", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Same toggle keyed on ReceiptNumber.
        /// </summary>
        private void SortReceiptNumber()
        {
            var sortDescriptionType = ChecksView.SortDescriptions.FirstOrDefault(x => x.PropertyName == "ReceiptNumber");
            ChecksView.SortDescriptions.Clear();
            if (sortDescriptionType.PropertyName == "ReceiptNumber" && sortDescriptionType.Direction == ListSortDirection.Ascending)
            {
                ChecksView.SortDescriptions.Add(new SortDescription("ReceiptNumber", ListSortDirection.Descending));
            }
            else
            {
                ChecksView.SortDescriptions.Add(new SortDescription("ReceiptNumber", ListSortDirection.Ascending));
            }
            if (ChecksView != null)
            {
                ChecksView.Refresh();
            }
        }

        /// <summary>
        /// Marks the selected visible checks as uncleared on the service and resets their local
        /// Cleared flag on success.
        /// </summary>
        private async void UnclearChecks()
        {
            if (ChecksView != null)
            {
                // The command is offered only while cleared checks are shown, so these checks stay
                // visible after the change.
                if (ChecksView.Cast<CheckListDataViewModel>().Any(x => x.IsSelected))
                {
                    var checkIds = ChecksView.Cast<CheckListDataViewModel>().Where(x => x.IsSelected).Select(x => x.Id).ToList();

                    var response = await UpdateCheckClearance(new UpdateCheckClearanceRequest { CheckIds = checkIds, Cleared = false });
                    if (response.Success)
                    {
                        foreach (var item in checkIds)
                        {
                            var check = Checks.FirstOrDefault(x => x.Id == item);
                            if (check != null)
                            {
                                // Items stay in Checks, since the filter never hides uncleared
                                // checks.
                                check.Cleared = false;
                            }
                        }

                        if (ChecksView != null)
                        {
                            ChecksView.Refresh();
                        }
                        StatusMessageHelper.Show("Checks marked as uncleared.");
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }
            }
        }

        /// <summary>
        /// Same wrapper pattern; ClearChecks and UnclearChecks share it and differ only in the
        /// Cleared value of the request.
        /// </summary>
        private Task<UpdateCheckClearanceResponse> UpdateCheckClearance(UpdateCheckClearanceRequest request)
        {
            return Task.Run(() =>
            {
                var helper = new ServiceHelper();
                var response = helper.Call(service => service.UpdateCheckClearance(request)) as UpdateCheckClearanceResponse;
                if (response == null)
                {
                    response = ServiceHelper.PopulateNullResponse<UpdateCheckClearanceResponse>();
                }
                return response;
            });
        }
        #endregion methods
    }
}
