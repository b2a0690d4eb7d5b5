/*
 * Edits the checking accounts of one yard. The constructor creates the collections and loads GL
 * accounts and currencies; once the GL list arrives, it fetches the yard's account list and
 * selects the first entry. Selecting an account fetches its full record and maps it onto this view
 * model's own properties. It then loads the check numbers already used on that account and the
 * priority numbers in use across the yard. Add appends a blank entry and resets the fields to
 * defaults, and Save maps the properties back into a request and reloads the list on success. All
 * service calls run through AsyncWorker, so results land in callbacks in whatever order the calls
 * complete, and the validation commands check NextNo and CheckingAccountPriority against the lists
 * those callbacks filled.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ProgramOptions
{
    /// <summary>
    /// Check Editing ViewModel
    /// </summary>
    public class CheckingAccountEditViewModel : ViewModel
    {
        /// <summary>
        /// Created in Initialize, not at declaration; LoadCheckList clears and refills it, and Add
        /// appends to it.
        /// </summary>
        private ObservableCollection<CheckingAccountsListDataViewModel> _accounts;
        private bool _accountsExist;
        private string _acctNo;
        private bool _allowAchTransfer;
        private int _checkingAccountNumber;
        private int _checkingAccountPriority;
        /// <summary>
        /// Check numbers already used on the loaded account, filled by LoadUsedCheckNumbers and
        /// read by CheckNumberValidate; created at declaration so it exists before any load.
        /// </summary>
        private ObservableCollection<int> _checkingAcctNumberList = new ObservableCollection<int>();
        /// <summary>
        /// Priority numbers in use in the yard, filled by LoadAvailableSequenceNumbers and read by
        /// PriorityValidate; also created at declaration.
        /// </summary>
        private ObservableCollection<int> _checkingAcctPriorityList = new ObservableCollection<int>();
        private bool _checkNoChanges;
        private Guid? _checkReportFormId;
        private int _checkReportListSequence;
        private string _checkReportName;
        private bool _checkReportPrintIsPdf;
        private Guid _companyId;
        private Guid? _currencyId;
        private ObservableCollection<CurrencyInformation> _currencytypelist;
        private string _description;
        private ObservableCollection<UserDefinedComboListViewModel> _glaccountList;
        private Guid? _glAccountUdlvId;
        private bool _isActive;
        private bool _isDisabled;
        private DateTime _lastUpdate;
        private string _name;
        private int _nextNo;
        /// <summary>
        /// NextNo as it stood after the last successful load, or 0 after defaults;
        /// CheckNumberValidate restores NextNo to it when the user's value is rejected.
        /// </summary>
        private int _originalCheckNumber;
        private bool _posiPay;
        private int _reportPrintCopies;
        private string _routeNo;
        private CheckingAccountsListDataViewModel _selectedAccount;
        private Guid _yardId;
        private string _bankName;

        public string BankName
        {
            get { return _bankName; }
            set
            {
                _bankName = value;
                NotifyChanged("BankName");
            }
        }
        /// <summary>
        /// ViewModel Constructor
        /// </summary>
        public CheckingAccountEditViewModel(Guid yardId, string name)
        {
            // Initialize must come first because the LoadComboLists callbacks add into
            // GlAccountList, CurrencyTypeList and, through LoadCheckList, Accounts, which would
            // otherwise be null; YardId is set before LoadComboLists because the chained account
            // list request reads it.
            Initialize();
            YardId = yardId;
            CoName = name;
            Labels = new CheckingAccountEditLabels();
            // Starts the asynchronous load chain; the constructor returns before any data arrives,
            // so the lists start out empty.
            LoadComboLists();
            LoadActions();
        }
        /// <summary>
        /// Gets or sets a list of checking accounts
        /// </summary>
        public ObservableCollection<CheckingAccountsListDataViewModel> Accounts
        {
            get { return _accounts; }
            set
            {
                _accounts = value;
                NotifyChanged("Accounts");
            }
        }

        /// <summary>
        /// Gets or sets the AccountSelectCommand
        /// </summary>
        public ViewAction AccountSelectCommand { get; set; }
        /// <summary>
        /// Gets or sets a acc exist
        /// </summary>
        public bool AccountsExist
        {
            get { return _accountsExist; }
            set
            {
                _accountsExist = value;
                NotifyChanged("AccountsExist");
            }
        }

        /// <summary>
        /// Gets or sets acct No
        /// </summary>
        public string AcctNo
        {
            get { return _acctNo; }
            set
            {
                _acctNo = value;
                NotifyChanged("AcctNo");
            }
        }

        /// <summary>
        /// Gets or sets query for ach transfers
        /// </summary>
        public bool AllowAchTransfer
        {
            get { return _allowAchTransfer; }
            set
            {
                _allowAchTransfer = value;
                NotifyChanged("AllowAchTransfer");
            }
        }

        /// <summary>
        /// Gets or sets the checking account number
        /// </summary>
        public int CheckingAccountNumber
        {
            get { return _checkingAccountNumber; }
            set
            {
                _checkingAccountNumber = value;
                NotifyChanged("CheckingAccountNumber");
            }
        }
        /// <summary>
        /// Gets or sets the list of used check numbers
        /// </summary>
        public ObservableCollection<int> CheckingAccountNumberList
        {
            get { return _checkingAcctNumberList; }
            set
            {
                _checkingAcctNumberList = value;
                NotifyChanged("CheckingAccountNumberList");
            }
        }
        /// <summary>
        /// The priority being edited; PriorityValidate replaces a value already used by another
        /// account with one above the highest used priority.
        /// </summary>
        public int CheckingAccountPriority
        {
            get { return _checkingAccountPriority; }
            set
            {
                _checkingAccountPriority = value;
                NotifyChanged("CheckingAccountPriority");
            }
        }
        /// <summary>
        /// Replacing the whole collection raises a notification, while LoadAvailableSequenceNumbers
        /// refills the existing instance in place.
        /// </summary>
        public ObservableCollection<int> CheckingAccountPriorityList
        {
            get { return _checkingAcctPriorityList; }
            set
            {
                _checkingAcctPriorityList = value;
                NotifyChanged("CheckingAccountPriorityList");
            }
        }
        /// <summary>
        /// Gets or sets if does contain changes
        /// </summary>
        public bool CheckNoChanges
        {
            get { return _checkNoChanges; }
            set
            {
                _checkNoChanges = value;
                NotifyChanged("CheckNoChanges");
            }
        }

        /// <summary>
        /// Gets or sets the CheckNoValidateCommand
        /// </summary>
        public ViewAction CheckNoValidateCommand { get; set; }

        /// <summary>
        /// Id of the report form chosen in the report picker; GetFormClosed sets it together with
        /// CheckReportName, and LoadDefaultsCheck clears it to null.
        /// </summary>
        public Guid? CheckReportFormId
        {
            get { return _checkReportFormId; }
            set
            {
                _checkReportFormId = value;
                NotifyChanged("CheckReportFormId");
            }
        }

        public int CheckReportListSequence
        {
            get { return _checkReportListSequence; }
            set
            {
                _checkReportListSequence = value;
                NotifyChanged("CheckReportListSequence");
            }
        }

        public string CheckReportName
        {
            get { return _checkReportName; }
            set
            {
                _checkReportName = value;
                NotifyChanged("CheckReportName");
            }
        }

        public bool CheckReportPrintIsPdf
        {
            get { return _checkReportPrintIsPdf; }
            set
            {
                _checkReportPrintIsPdf = value;
                NotifyChanged("CheckReportPrintIsPdf");
            }
        }

        /// <summary>
        /// Gets or sets the CheckReportSearchCommand
        /// </summary>
        public ViewAction CheckReportSearchCommand { get; set; }
        /// <summary>
        /// Gets/sets the company id
        /// </summary>
        public Guid CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                NotifyChanged("CompanyId");
            }
        }
        
        /// <summary>
        /// Gets/sets the company name
        /// </summary>
        public string CoName { get; set; }
        /// <summary>
        /// Gets or sets currency id
        /// </summary>
        public Guid? CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }
        /// <summary>
        /// Gets or sets a list of currency information
        /// </summary>
        public ObservableCollection<CurrencyInformation> CurrencyTypeList
        {
            get { return _currencytypelist; }
            set
            {
                _currencytypelist = value;
                NotifyChanged("CurrencyTypeList");
            }
        }
        /// <summary>
        /// the description
        /// </summary>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the EditAccount
        /// </summary>
        public ViewAction EditAccount { get; set; }
        /// <summary>
        /// Gets or sets a GLACCOUNTLIST
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> GlAccountList
        {
            get { return _glaccountList; }
            set
            {
                _glaccountList = value;
                NotifyChanged("GlAccountList");
            }
        }

        public Guid? GlAccountUdlvId
        {
            get { return _glAccountUdlvId; }
            set
            {
                _glAccountUdlvId = value;
                NotifyChanged("GlAccountUdlvId");
            }
        }

        /// <summary>
        /// Guid.Empty marks a record that has not been saved yet: LoadDefaultsCheck sets it, and
        /// LoadUsedCheckNumbers skips its service call for it.
        /// </summary>
        public Guid Id { get; set; }     

        /// <summary>
        /// Gets INACTIVEVISIBLE
        /// </summary>
        public Visibility InactiveVisible
        {
            // Computed from IsActive with no backing field, so it only refreshes because the
            // IsActive setter raises InactiveVisible as well.
            get
            {
                if (!IsActive)
                    return Visibility.Visible;
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Gets or sets if active
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // The two flags guard each other, and the other flag is touched only while it is
                // true, so the mutual calls stop after one round trip. Example: with IsDisabled
                // true, setting IsActive true sets IsDisabled false, whose setter sets IsActive
                // true once more and then stops because IsDisabled is now false. Setting IsActive
                // false while IsDisabled is false leaves IsDisabled false, so both can end up
                // false.
                _isActive = value;
                if (IsDisabled)
                    IsDisabled = !value;

                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }

        /// <summary>
        /// Gets or sets if the account is disabled
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                // Setting IsDisabled true while IsActive is true turns IsActive false; that setter
                // sets IsDisabled to true once more and stops, because IsActive is then false.
                _isDisabled = value;
                if (IsActive)
                    IsActive = !value;

                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// Set only by Save, to true, when the record being saved is new.
        /// </summary>
        public bool IsSave { get; set; }
        /// <summary>
        /// Gets the labels
        /// </summary>
        // ReSharper disable once InconsistentNaming
        public CheckingAccountEditLabels Labels { get; private set; }
        /// <summary>
        /// Determines when the account was last updated
        /// </summary>
        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                _lastUpdate = value;
                NotifyChanged("LastUpdate");
            }
        }

        /// <summary>
        /// Gets or sets the name
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// True after LoadDefaultsCheck, false after a successful LoadCheckData; Save reads it to
        /// decide whether to set IsSave.
        /// </summary>
        public bool Newacct { get; set; }

        /// <summary>
        /// Next check number; CheckNumberValidate checks it against CheckingAccountNumberList and
        /// can put back _originalCheckNumber.
        /// </summary>
        public int NextNo
        {
            get { return _nextNo; }
            set
            {
                _nextNo = value;
                NotifyChanged("NextNo");
            }
        }
        public string PathCaption
        {
            get { return "Click here to select a viewer program"; }
        }

        public bool PosiPay
        {
            get { return _posiPay; }
            set
            {
                _posiPay = value;
                NotifyChanged("PosiPay");
            }
        }
        public ObservableCollection<Number> PrintCopyList
        {
            get
            {
                // Builds a new collection on every read, holding Number items with values 0
                // through 9.
                return new ObservableCollection<Number>
                    {
                        new Number {Value = 0},
                        new Number {Value = 1},
                        new Number {Value = 2},
                        new Number {Value = 3},
                        new Number {Value = 4},
                        new Number {Value = 5},
                        new Number {Value = 6},
                        new Number {Value = 7},
                        new Number {Value = 8},
                        new Number {Value = 9}
                    };
            }
        }
        public ViewAction PriorityValidateCommand { get; set; }
        public string ReportCaption
        {
            get { return "Click here to select a report form"; }
        }
        /// <summary>
        /// Reset to 1 by LoadDefaultsCheck; PrintCopyList offers 0 through 9.
        /// </summary>
        public int ReportPrintCopies
        {
            get { return _reportPrintCopies; }
            set
            {
                _reportPrintCopies = value;
                NotifyChanged("ReportPrintCopies");
            }
        }
        public string RouteNo
        {
            get { return _routeNo; }
            set
            {
                _routeNo = value;
                NotifyChanged("RouteNo");
            }
        }

        public CheckingAccountsListDataViewModel SelectedAccount
        {
            get { return _selectedAccount; }
            set
            {
                // Assigning a non-null account starts an asynchronous LoadCheckData, and the list
                // entry's CurrencyId is applied at once, before that load returns and may map a
                // different value over it. Assigning null changes only the selection and leaves
                // the edited fields as they were.
                _selectedAccount = value;
                if (_selectedAccount != null)
                {
                    LoadCheckData();
                    CurrencyId = _selectedAccount.CurrencyId;
                }
                NotifyChanged("SelectedAccount");
            }
        }
        /// <summary>
        /// Gets or sets the current Yard
        /// </summary>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        /// <summary>
        /// Add new item
        /// </summary>
        private void Add()
        {
            // The new entry is added and selected before defaults are applied; selecting it also
            // starts LoadCheckData for its Id, whose callback either maps the response or resets
            // defaults again, and then reloads the priority list.
            var account = new CheckingAccountsListDataViewModel();

            Accounts.Add(account);
            SelectedAccount = account;
            // Runs after the selection so that its CurrencyId, taken from YardOptions, replaces
            // the one the SelectedAccount setter copied from the blank entry.
            LoadDefaultsCheck();
            // Checks the default priority of 1 against the priority list already loaded for the
            // yard.
            PriorityValidate();
        }

        /// <summary>
        ///Check number in list
        /// </summary>
        private void CheckNumberValidate()
        {
            // With no used numbers, as for a new account, any NextNo is accepted.
            if (!CheckingAccountNumberList.Any())
                return;
            // An exact match with a used number is rejected outright, and NextNo goes back to its
            // loaded value.
            if (CheckingAccountNumberList.Any(n => n == NextNo))
            {
                MessageBoxHelper.Show("Requested Next Check #" + NextNo +
                                      " has been used before.\r\nYou may need to create a new checking account.");
                NextNo = _originalCheckNumber;
                return;
            }
            // Max over the bool results is true when at least one used number is greater than
            // NextNo, since true sorts above false. Example: with used numbers {100, 101}, a
            // NextNo of 50 gives true and asks for confirmation, while 150 gives false and is
            // accepted without a prompt.
            if (CheckingAccountNumberList.Max(n => n > NextNo))
            {
                MessageBoxHelper.Show("This number is lower than the current check number. Are you sure you want to change it?", "Confirm Check Number",
                                      MessageBoxButtons.YesNoCancel, MessageBoxImages.Information,
                                      r =>
                                      {
                                          // Only No reverts the number; Yes and Cancel both keep
                                          // the value the user typed.
                                          if (r.ModelMessageBox.Result == MessageBoxResults.No)
                                              NextNo = _originalCheckNumber;
                                      });
            }
        }
        /// <summary>
        /// Retrieve check info through WCF
        /// </summary>
        private static GetCheckingAccountResponse GetCheckingAccount(GetCheckingAccountRequest request)
        {
            // Every service wrapper here has the same shape: a new ServiceHelper per call, the
            // result cast with as, and PopulateNullResponse used when the cast yields null,
            // whether the call returned null or another type. Callers then branch on Success.
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckingAccount(request)) as GetCheckingAccountResponse ??
                           ServiceHelper.PopulateNullResponse<GetCheckingAccountResponse>();
            return response;
        }
        /// <summary>
        /// get the check list
        /// </summary>
        private static GetCheckingAccountListResponse GetCheckingAccountList(GetCheckingAccountListRequest request)
        {
            var serviceHelper = new ServiceHelper();

            // Used by LoadCheckList, which reads CheckingAccounts, and by
            // LoadAvailableSequenceNumbers, which reads only UsedCheckNumberList from the same
            // response type.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckingAccountList(request)) as GetCheckingAccountListResponse ??
                           ServiceHelper.PopulateNullResponse<GetCheckingAccountListResponse>();
            return response;
        }
        /// <summary>
        /// Gets the check numbers
        /// </summary>
        private static GetCheckNumbersResponse GetCheckNumbers(GetCheckNumbersRequest request)
        {
            var serviceHelper = new ServiceHelper();

            // Takes the checking account Id rather than the yard; LoadUsedCheckNumbers calls it
            // only for a saved account.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCheckNumbers(request)) as GetCheckNumbersResponse ??
                           ServiceHelper.PopulateNullResponse<GetCheckNumbersResponse>();
            return response;
        }
        /// <summary>
        /// Gets a list of currencies
        /// </summary>
        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            // LoadComboLists reads only Id and Description from each returned currency.
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse ??
                           ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }
        private void GetFormClosed(object sender, ViewResultEventArgs args)
        {
            // Closing the picker without a selection, or with a result of another model type,
            // leaves the current report unchanged.
            var viewModel = args.ViewResult.Model as SelectReportViewModel;
            if (viewModel == null)
                return;
            var form = viewModel.SelectedReport;
            if (form == null)
                return;
            // The name is kept for display and the Id for storage; both come from the same
            // selected report.
            CheckReportName = form.Name;
            CheckReportFormId = form.Id;
        }
        private void GetForms(FormType type)
        {
            var resultNotification = new ViewResultEventSinks();
            // The handler is attached before the popup opens so that its close result reaches
            // GetFormClosed.
            resultNotification.ViewClosed += GetFormClosed;
            Controller.Action("Report", "SelectReportSqlPopUp", new cf<FormType>(type), resultNotification);
        }
        private static GetGeneralOptionsComboListsResponse GetGeneralOptionsComboLists(GetGeneralOptionsComboListsRequest request)
        {
            // Its response carries GeneralLedgerAccounts, the only part LoadComboLists reads.
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetGeneralOptionsComboLists(request)) as GetGeneralOptionsComboListsResponse ??
                           ServiceHelper.PopulateNullResponse<GetGeneralOptionsComboListsResponse>();
            return response;
        }
        /// <summary>
        /// Initializes the ViewModel and its internal objects
        /// </summary>
        private void Initialize()
        {
            // Only these three lists are created here; the two integer lists are created at
            // declaration.
            Accounts = new ObservableCollection<CheckingAccountsListDataViewModel>();
            CurrencyTypeList = new ObservableCollection<CurrencyInformation>();
            GlAccountList = new ObservableCollection<UserDefinedComboListViewModel>();
        }

        /// <summary>
        /// Loads all available actions
        /// </summary>
        private void LoadActions()
        {
            // Add and Save appear as view actions with icons, while the four commands below are
            // exposed as properties for the view to bind.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.DirectionsFeeAdd), false, (a, o) => Add()) { IconName = "CODE.Framework-Icon-Add" });
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save()) { IconName = "CODE.Framework-Icon-Save" });
            Actions.Add(new CloseCurrentViewAction(this));
            PriorityValidateCommand = new ViewAction("SequenceValidate", false, (a, o) => PriorityValidate());
            CheckNoValidateCommand = new ViewAction("CheckNumberValidate", false, (a, o) => CheckNumberValidate());
            CheckReportSearchCommand = new ViewAction("Yard Form Lookup", false, (a, o) => GetForms(FormType.Check_Report));
            // AccountSelectCommand reloads the current SelectedAccount; it does not change the
            // selection itself.
            AccountSelectCommand = new ViewAction("Edit Account", false, (a, o) => LoadCheckData());
        }
        private void LoadAvailableSequenceNumbers()
        {
            // Uses the yard's account list call. Each successful response replaces the whole
            // priority list, and a failure leaves the old list in place and shows the error.
            AsyncWorker.Execute(() => GetCheckingAccountList(new GetCheckingAccountListRequest { YardId = YardId }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        CheckingAccountPriorityList.SafeClear();
                                        foreach (var priority in response.UsedCheckNumberList)
                                        {
                                            CheckingAccountPriorityList.Add(priority);
                                        }
                                        NotifyChanged();
                                        return;
                                    }
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this);
        }

        private void LoadCheckData()
        {
            if (SelectedAccount == null)
                return;

            // Runs in the background; the callback below writes straight onto this view model's
            // properties.
            AsyncWorker.Execute(() => GetCheckingAccount(new GetCheckingAccountRequest { YardId = YardId, Id = SelectedAccount.Id }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Mapping onto this view model replaces the edited fields
                                        // with the stored record; the flags are then brought in
                                        // line, with IsActive set from the mapped IsDisabled.
                                        Mapper.Map(response.CheckingAccount, this);
                                        IsActive = !IsDisabled;
                                        CoName = CoName;
                                        // Called after the map because it reads the mapped Id; for
                                        // an empty Id it makes no call.
                                        LoadUsedCheckNumbers();
                                        Newacct = false;
                                        // The freshly mapped NextNo becomes the value
                                        // CheckNumberValidate reverts to.
                                        _originalCheckNumber = NextNo;
                                    }
                                    else
                                    {
                                        // A failed load shows no message here and turns the screen
                                        // into a blank new record.
                                        LoadDefaultsCheck();
                                    }
                                    // Runs on success and failure alike, so PriorityValidate has a
                                    // current list either way.
                                    LoadAvailableSequenceNumbers();
                                }, this);
        }
        private void LoadCheckList()
        {
            // Cleared before the request starts, so the list is empty while the call is in flight,
            // and it stays empty if the call fails.
            Accounts.Clear();
            AsyncWorker.Execute(() => GetCheckingAccountList(new GetCheckingAccountListRequest { YardId = YardId }),
                                response =>
                                {
                                    if (response.Success)
                                    {

                                        // AccountsExist is only ever set to true, here; a yard
                                        // without accounts gets defaults and leaves the flag
                                        // unchanged.
                                        if (response.CheckingAccounts.Any())
                                        {
                                            AccountsExist = true;
                                            foreach (var account in response.CheckingAccounts)
                                            {
                                                // Only summary fields are copied into each entry,
                                                // with the yard id going into the entry's CompanyId;
                                                // full details come from LoadCheckData once an entry
                                                // is selected.
                                                Accounts.Add(new CheckingAccountsListDataViewModel()
                                                {
                                                    Id = account.Id,
                                                    Name = account.Name,
                                                    Description = account.Description,
                                                    CompanyId = account.YardId,
                                                    PriorityNumber = account.PriorityNumber,
                                                    CurrencyId = account.CurrencyId,
                                                    CurrencyDescription = account.CurrencyDescription,
                                                    CurrencyConversionFactor = account.CurrencyConversionFactor
                                                });
                                            }
                                            // Selecting the first entry starts LoadCheckData, so
                                            // after every save the selection moves to the first
                                            // account in the list rather than the one just saved.
                                            SelectedAccount = Accounts.FirstOrDefault();
                                        }
                                        else
                                        {
                                            LoadDefaultsCheck();
                                        }
                                        NotifyChanged();
                                        return;
                                    }
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                });
        }

        private void LoadComboLists()
        {
            // The two requests run independently. Only the GL account request chains into
            // LoadCheckList, so the account list loads after GlAccountList is filled, and not at
            // all if that request fails.
            AsyncWorker.Execute(() => GetGeneralOptionsComboLists(new GetGeneralOptionsComboListsRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var ctype in response.GeneralLedgerAccounts)
                                        {
                                            GlAccountList.Add(new UserDefinedComboListViewModel { Id = ctype.Id, CodeValue = ctype.CodeValue });
                                        }
                                        LoadCheckList();
                                        return;
                                    }
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this);

            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest()),
                                response =>
                                {
                                    // A failed currency request is ignored without a message,
                                    // leaving CurrencyTypeList empty.
                                    if (!response.Success) return;
                                    foreach (var ctype in response.CurrencyList)
                                    {
                                        CurrencyTypeList.Add(new CurrencyInformation { Id = ctype.Id, Description = ctype.Description });
                                    }
                                });
        }
        /// <summary>
        /// Resets every edited field to a new-record state without touching Accounts or
        /// SelectedAccount; Add, a failed LoadCheckData and a yard with no accounts all use it.
        /// </summary>
        public void LoadDefaultsCheck()
        {

            Id = Guid.Empty;
            // Reassigning YardId keeps its value and raises its change notification.
            YardId = YardId;

            Name = string.Empty;
            Description = string.Empty;
            NextNo = 0;
            _originalCheckNumber = 0;
            // Emptying the used-number list also makes CheckNumberValidate accept any NextNo.
            CheckingAccountNumberList.SafeClear();
            CheckNoChanges = true;
            GlAccountUdlvId = null;
            RouteNo = string.Empty;
            AcctNo = string.Empty;
            CurrencyId = null;
            PosiPay = false;
            AllowAchTransfer = false;
            LastUpdate = DateTime.Now;
            CoName = CoName;
            // IsDisabled is not reset here, so the active flag follows the disabled flag left by
            // the previous record.
            IsActive = !IsDisabled;
            // Priority starts at 1; callers that need a free priority run PriorityValidate
            // afterwards, as Add does.
            CheckingAccountPriority=1;
            CheckReportFormId = null;
            ReportPrintCopies =1;
            CheckReportListSequence =1;
            CheckReportPrintIsPdf = false;
            Newacct = true;
            // Overrides the null assigned above with the yard's default currency.
            CurrencyId= YardOptions.CurrencyId;
            NotifyChanged();
        }
        /// <summary>
        /// An unsaved account with an empty Id has no check history; LoadDefaultsCheck has
        /// already emptied its list.
        /// </summary>
        private void LoadUsedCheckNumbers()
        {
            if (Id == Guid.Empty)
                return;
            AsyncWorker.Execute(() => GetCheckNumbers(new GetCheckNumbersRequest { CheckingAccountId = Id }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Clearing inside the callback rather than before the call
                                        // keeps the previous numbers if the request fails.
                                        CheckingAccountNumberList.SafeClear();
                                        foreach (var number in response.CheckNumberList)
                                        {
                                            CheckingAccountNumberList.Add(number);
                                        }
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                }, this);
        }

        private void PriorityValidate()
        {
          // FirstOrDefault returns 0 when no other account uses the requested priority, and a
          // requested priority of 0 also passes. The selected account's own stored priority is
          // excluded, so re-entering it is accepted. Example: with used {1, 2, 3}, the selected
          // account stored at 1 and 2 requested, there is a match and the priority becomes 3 + 1 =
          // 4.
          if (CheckingAccountPriorityList.FirstOrDefault(n => n == CheckingAccountPriority && SelectedAccount.PriorityNumber != n)
                == 0)
              return;
            // The replacement is one above the highest priority in use, not the lowest gap.
            int temp =CheckingAccountPriorityList.Max();
            CheckingAccountPriority = temp + 1;
            Controller.Notification("Requested Account Priority\r\nis in use\r\ndefaulted to next available");
        }
        public void Save()
        {
            // Newacct is recorded before the asynchronous save starts.
            if (Newacct)
                IsSave = true;

            // The request is built inside the worker from this view model's properties, and a
            // successful save reloads the whole list.
            AsyncWorker.Execute(() =>
            {
                var request = new SaveCheckingAccountRequest();
                Mapper.Map(this, request.CheckingAccount);
                return SaveCheckingAccount(request);
            },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Reloading replaces Accounts and reselects the first
                                        // entry, which in turn reloads its details.
                                        LoadCheckList();
                                        return;
                                    }
                                    MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this, ModelStatus.Unknown);
        }

        /// <summary>
        /// Saves a check
        /// </summary>
        private static SaveCheckingAccountResponse SaveCheckingAccount(SaveCheckingAccountRequest request)
        {
            // Same shape as the other service wrappers: a null or wrongly typed result is replaced
            // by PopulateNullResponse's response.
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveCheckingAccount(request)) as SaveCheckingAccountResponse ??
                           ServiceHelper.PopulateNullResponse<SaveCheckingAccountResponse>();
            return response;
        }
    }
}
