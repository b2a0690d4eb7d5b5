/*
 * Drives a batch check run for accounts payable: the user filters open payable line items by
 * account type, date, yard and currency, the results are grouped into one check per payee, and the
 * user chooses which payees to pay. Construction creates the collections and commands, then loads
 * the yard filter and the account types asynchronously. Running first previews an approval report
 * of the selected tickets. Its create-checks action then loads the cash drawer, asks for a
 * checking account, validates the check-number range and pays each selected payee in turn through
 * a TicketsByCustomerViewModel. The shared CheckingAccount.NextNo advances per check, and the
 * search runs again once every queued payee is paid.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Messaging;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Check;
using FenlaRa.Service.Contracts.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    /// <summary>
    /// Implements IDataErrorInfo so that the paired filter flags and the yard name report
    /// validation messages through the indexer at the end of the class.
    /// </summary>
    public class BatchCheckRunViewModel : CurrencyBaseViewModel, IDataErrorInfo
	{

        #region Fields

        /// <summary>
        /// Payees still to be paid in the current batch. PaySelectedItems replaces it with a
        /// snapshot of the selected rows, and PayNextItem removes one item per completed payment.
        /// </summary>
        private Queue<BatchCheckItem> _itemsToPay;

        private UserDefinedListValueQuickInformation _selectedAccountType;
        private ObservableCollection<UserDefinedListValueQuickInformation> _accountTypes;
        private DateTime _date;
        private bool _isByAllPayments;
        private bool _isByChecksOnly;
        private bool _isByDueDate;
        private bool _isByHoldUntil;
        private ObservableCollection<YardListDataViewModel> _yardList;
        /// <summary>
        /// Backing value that the YardName getter recomputes from _yardList on every read, so a
        /// value stored through the setter lasts only until the next read.
        /// </summary>
        private string _yardName;
        private bool _isSelectAll;
        private ObservableCollection<BatchCheckItem> _batchCheckItems;
        private BatchCheckRunLabels _labels;

        #endregion

        #region Bindings

        /// <summary>
        /// Setting this flag copies it onto every row in BatchCheckItems. Reading it does not
        /// reflect rows that were ticked individually.
        /// </summary>
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                _isSelectAll = value;
                NotifyChanged("IsSelectAll");

                SelectAll();
            }
        }

        public UserDefinedListValueQuickInformation SelectedAccountType
        {
            get { return _selectedAccountType; }
            set
            {
                _selectedAccountType = value;
                NotifyChanged("SelectedAccountType");
            }
        }

        public override void HandleCurrencyChange(CurrencyModel currency)
        {
            
        }
        public ObservableCollection<UserDefinedListValueQuickInformation> AccountTypes
        {
            get { return _accountTypes; }
            set
            {
                _accountTypes = value;
                NotifyChanged("AccountTypes");
            }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set
            {
                _yardList = value;
                NotifyChanged("YardList");
                // YardName is derived from this list, so replacing the list also raises a change
                // for the name.
                NotifyChanged("YardName");
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set
            {
                _date = value;
                NotifyChanged("Date");
            }
        }

        /// <summary>
        /// IsByAllPayments and IsByChecksOnly form a pair, and the validation indexer reports an
        /// error on both while neither is set. Of the pair, only IsByChecksOnly is sent with the
        /// search request.
        /// </summary>
        public bool IsByAllPayments
        {
            get { return _isByAllPayments; }
            set
            {
                _isByAllPayments = value;
                NotifyChanged("IsByAllPayments");
            }
        }

        public bool IsByChecksOnly
        {
            get { return _isByChecksOnly; }
            set
            {
                _isByChecksOnly = value;
                NotifyChanged("IsByChecksOnly");
            }
        }

        /// <summary>
        /// IsByDueDate and IsByHoldUntil form a second validated pair. Of these, only IsByDueDate
        /// is sent with the search request.
        /// </summary>
        public bool IsByDueDate
        {
            get { return _isByDueDate; }
            set
            {
                _isByDueDate = value;
                NotifyChanged("IsByDueDate");
            }
        }

        public bool IsByHoldUntil
        {
            get { return _isByHoldUntil; }
            set
            {
                _isByHoldUntil = value;
                NotifyChanged("IsByHoldUntil");
            }
        }

        public string YardName
        {
            get
            {
                _yardName = string.Empty;

                // For example, an empty list gives an empty string, which fails validation. One
                // yard gives its Name, and two or more yards give "Many Yards".
                if (_yardList != null && _yardList.Any())
                    _yardName = _yardList.Count > 1 ? "Many Yards" : _yardList.First().Name;

                return _yardName;
            }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

        public ObservableCollection<BatchCheckItem> BatchCheckItems
        {
            get { return _batchCheckItems; }
            set
            {
                _batchCheckItems = value;
                NotifyChanged("BatchCheckItems");
            }
        }

        /// <summary>
        /// Set from the checking-account lookup after the cash drawer loads. Its NextNo is the
        /// number the next check is written with, and it changes as each payee is paid.
        /// </summary>
        public CheckingAccountListInformation CheckingAccount { get; set; }

        #endregion

        #region Actions

        /// <summary>
        /// SearchCommand and GetYardCommand are exposed for binding only, while RunCommand is also
        /// placed in Actions next to a close action.
        /// </summary>
        public ViewAction SearchCommand { get; set; }
        public ViewAction RunCommand { get; set; }
        public ViewAction GetYardCommand { get; set; }

        public BatchCheckRunLabels Labels
        {
            get { return _labels; }
            set
            {
                _labels = value;
                NotifyChanged("Labels");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here: the collections must exist before the asynchronous yard and
        /// account-type loads add to them in their callbacks, and the commands must be created
        /// before LoadActions adds them to Actions.
        /// </summary>
        public BatchCheckRunViewModel()
        {
            InitializeBatchCheckRun();
            LoadActions();

            LoadYardList();
            LoadData();
        }

        #endregion

        #region Data Retrieval

        private void LoadData()
        {
            // The first delegate fetches the check account types and the second receives its
            // response. Nothing is added on failure, so SelectedAccountType stays unset.
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                    {
                        UserDefined = UserDefinedType.CheckAccountType
                    }),
                response =>
                {
                    if (response.Success)
                    {
                        // An "All" entry with Guid.Empty goes first and is selected by default, so
                        // a search with it sends Guid.Empty as the AccountTypeId.
                        UserDefinedListValueQuickInformation allInformation = new UserDefinedListValueQuickInformation
                            {
                                Id = Guid.Empty,
                                ReportDescription = "All"
                            };
                        AccountTypes.Add(allInformation);
                        response.UserDefinedListValues.ForEach(udlv => AccountTypes.Add(udlv));

                        SelectedAccountType = allInformation;
                    }
                });
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(
            GetUserDefinedListValuesQuickInformationRequest request) {
            // Service wrapper used by the asynchronous loaders. It substitutes the result of
            // ServiceHelper.PopulateNullResponse when the call returns null or a different type,
            // and the other wrappers below follow the same pattern.
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request), false) as
                GetUserDefinedListValuesQuickInformationResponse ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }
        #endregion

        #region Actions

        private void LoadActions()
        {
            // Each command label comes from the text options. Run opens the approval preview
            // rather than paying directly.
            SearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false, (a, o) => Search());
            RunCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Run), false, (a, o) => PreviewApproval(), brushResourceKey: "CODE.Framework-Icon-Go");
            GetYardCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Browse), false, (a, o) => GetYard());

            Actions.Add(RunCommand);
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        /// <summary>
        /// Applies the current IsSelectAll value to every row, and relies on BatchCheckItems being
        /// non-null.
        /// </summary>
        public void SelectAll()
        {
            foreach (BatchCheckItem batchCheckItem in BatchCheckItems)
                batchCheckItem.IsSelected = IsSelectAll;
        }

        /// <summary>
        /// Callback from DrawerHelper.LoadCashDrawer. A loaded drawer continues to the
        /// checking-account choice, and a failure closes this whole view.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            if(success)
            {
                SelectCheckingAccount();
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }
        #endregion

        #region Initialize Models

        private void InitializeBatchCheckRun()
        {
            _itemsToPay = new Queue<BatchCheckItem>();
            Labels = new BatchCheckRunLabels();
            // The date defaults to today with the time stripped, and it feeds both the search and
            // the report's start and end dates.
            Date = DateTime.Now.Date;

            AccountTypes = new ObservableCollection<UserDefinedListValueQuickInformation>();
            BatchCheckItems = new ObservableCollection<BatchCheckItem>();
            YardList = new ObservableCollection<YardListDataViewModel>();
        }

        #endregion 

        #region Retrieve Batch Check Line Items

        private static GetBatchCheckLineItemsResponse GetBatchCheckLineItems(
            GetBatchCheckLineItemsRequest request)
        {
            // Synchronous wrapper for the line-item query, following the same fallback pattern as
            // the other service wrappers.
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetBatchCheckLineItems(request), false) as
                GetBatchCheckLineItemsResponse ?? ServiceHelper.PopulateNullResponse<GetBatchCheckLineItemsResponse>();
        }

        /// <summary>
        /// Loads the payable line items that match the current filters and rebuilds BatchCheckItems
        /// as one row per payee.
        /// </summary>
        public void Search()
        {
            AsyncWorker.Execute(
                () =>
                {
                    // The request is built inside the worker delegate from the current filters.
                    // SelectedAccountType and SelectedCurrency must already be set, and every yard
                    // in YardList is sent.
                    var request = new GetBatchCheckLineItemsRequest
                        {
                            AccountTypeId = SelectedAccountType.Id,
                            Date = Date,
                            IsByChecksOnly = IsByChecksOnly,
                            IsByDueDate = IsByDueDate,
                            YardIds = YardList.Select(y => y.Id).ToList(),
                            CurrencyId = SelectedCurrency.Id,
                            SkipSessionValidation = true
                    };

                    return GetBatchCheckLineItems(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // Clearing keeps the instance already bound to the view. A new collection
                        // is created only when the property is null.
                        if (BatchCheckItems != null)
                            BatchCheckItems.Clear();
                        else
                            BatchCheckItems = new ObservableCollection<BatchCheckItem>();

                        // One BatchCheckItem, and so one check, is built per PayToId. For example,
                        // lines of 40 and 60 due to the same payee give a CheckAmount of 100 and
                        // an ItemCount of 2, and the assigned-currency amounts are summed the same
                        // way.
                        foreach (var customerGroup in response.AccountPayableLineItemInformationList.GroupBy(apli => apli.PayToId))
                        {
                            var batchCheckItem = new BatchCheckItem { AccountPayableLineItemInformationList = new ObservableCollection<AccountPayableLineItemWithCustomerInformation>() };
                            decimal amount = 0;
                            decimal amountInAssignedCurrency = 0;
                            int itemCount = 0;

                            foreach (AccountPayableLineItemWithCustomerInformation apLineItemInformation in customerGroup)
                            {
                                batchCheckItem.AccountPayableLineItemInformationList.Add(apLineItemInformation);
                                amount += apLineItemInformation.AmountDue;
                                amountInAssignedCurrency += apLineItemInformation.AmountDueInAssignedCurrency;
                                itemCount++;
                            }

                            // A GroupBy group always has at least one element, so the payee fields
                            // come from the group's first line.
                            var firstAPLI = customerGroup.FirstOrDefault();

                            if (firstAPLI != null)
                            {
                                batchCheckItem.CustomerNumber = firstAPLI.CustomerNumber;
                                batchCheckItem.CustomerId = firstAPLI.PayToId;
                                // The company falls back to the customer name when the line has no
                                // company.
                                batchCheckItem.Company = string.IsNullOrEmpty(firstAPLI.Company) ? firstAPLI.CustomerName : firstAPLI.Company;
                                batchCheckItem.CheckAmount = amount;
                                batchCheckItem.CheckAmountInAssignedCurrency = amountInAssignedCurrency;
                                batchCheckItem.ItemCount = itemCount;
                                BatchCheckItems.Add(batchCheckItem);
                            }
                        }
                    }
                });
        }
        #endregion

        /// <summary>
        /// Requires at least one selected row, then shows the approval report for the selected
        /// tickets. Checks are created only from that report's extra action.
        /// </summary>
        public void PreviewApproval()
        {
            if (!BatchCheckItems.Any(b => b.IsSelected))
            {
                Messenger.SendMessage("","No items have been selected.");
                return;
            }

            // Distinct ticket head ids across all selected payees feed the report's TicketHead
            // filter, so a ticket with several line items appears once.
            List<ReportParameterOptionViewModel> ticketHeadIds =
                BatchCheckItems.Where(b => b.IsSelected)
                               .SelectMany(b => b.AccountPayableLineItemInformationList)
                               .ToList()
                               .Select(i => i.TicketHeadId)
                               .Distinct()
                               .Select(id => new ReportParameterOptionViewModel { GuidValue = id })
                               .ToList();

            // StartDate and EndDate are both the search Date, and DateFilter is set to AllDates.
            List<ReportParameterViewModel> parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                        {
                            ParameterName = "TicketHead",
                            ParameterType = ReportParameterControlTypes.FilteredIdList,
                            AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>(ticketHeadIds),
                            IsFilter = true
                        },
                    new ReportParameterViewModel {ParameterName = "StartDate", ParameterType = ReportParameterControlTypes.Date, DateValue = Date, IsFilter = true},
                    new ReportParameterViewModel {ParameterName = "EndDate", ParameterType = ReportParameterControlTypes.Date, DateValue = Date, IsFilter = true},
                    new ReportParameterViewModel{ParameterName = "DateFilter", ParameterType = ReportParameterControlTypes.Enum, EnumValue = (int)QuickDateType.AllDates, IsFilter = true}
                };

            // The preview gets an extra CreateChecks action. Clicking it closes the first open
            // view whose model is a PreviewViewModel, then starts payment through PrintComplete.
            Helper.PreviewReportById(Helper.LoadInternalReport("BatchCheckTicketApproval").ReportId,
                                     parameters,
                                     new List<ViewAction>
                                         {
                                             new ViewAction(Helper.GetTextOptionsText(TextBindingName.CreateChecks), false,
                                                            (a, o) =>
                                                                {
                                                                    var viewResult = Shell.Current.NormalViews
                                                                                   .FirstOrDefault(
                                                                                       v =>
                                                                                       v.Model is PreviewViewModel);

                                                                    if(viewResult != null)
                                                                        Controller.CloseViewForModel(viewResult.Model);

                                                                    PrintComplete();
                                                                },
                                                            brushResourceKey: "Icon-Currency")
                                         }
                );
        }

        private void PrintComplete()
        {
            // Payment cannot start until the cash drawer for the selected currency is loaded, and
            // the result goes to HandleLoadCashDrawerResponse.
            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, SelectedCurrency.Id);
        }

        private void SelectCheckingAccount()
        {
            // Opens the checking-account list for this run's yards and currency.
            // GetCheckingAccountResults runs when that list closes.
            ViewResultEventSinks sinks = new ViewResultEventSinks {ViewClosed = GetCheckingAccountResults};
            Controller.Action("Buy", "CheckingAccountList", new
                {
                    YardIds = YardList.Select(y => y.Id).ToList(),
                    CurrencyId = SelectedCurrency.Id
                }, sinks);
        }

        private void GetCheckingAccountResults(object sender, ViewResultEventArgs args)
        {
            try
            {
                // Cleared first so that a cancelled or empty choice leaves no account from an
                // earlier run.
                CheckingAccount = null;
                CheckingAccountListViewModel checkingAccountListViewModel = args.ViewResult.Model as CheckingAccountListViewModel;

                if (checkingAccountListViewModel != null && !checkingAccountListViewModel.IsCancel &&
                    checkingAccountListViewModel.SelectedCheckingAccount != null)
                {
                    var checkingAccount = new CheckingAccountListInformation();
                    // The selection is mapped into a new CheckingAccountListInformation, and this
                    // is the object whose NextNo the payment steps later change.
                    Mapper.Map(checkingAccountListViewModel.SelectedCheckingAccount, checkingAccount);
                    CheckingAccount = checkingAccount;
                    // Payment begins only after the check-number range has been validated.
                    ValidateCheckNumbers(PaySelectedItems);
                }
            }
            catch (Exception ex)
            {
                // Any exception while handling the lookup result is logged and reported to the
                // user instead of propagating.
                LoggingMediator.Log("GetCheckingAccountResults");
                LoggingMediator.Log(ex);

                Messenger.SendMessage("", "An error occured while processing the batch transaction.", MessageBoxButtons.OK, ApplicationStatus.Error);
            }
        }

        /// <summary>
        /// Asks the service to validate a check-number range that starts at NextNo, with Count set
        /// to the number of selected rows. For example, NextNo 1000 with three selected payees
        /// sends 1000 and 3.
        /// </summary>
        private void ValidateCheckNumbers(Action action)
        {
            AsyncWorker.Execute(() => ValidateCheckNumberRange(new ValidateCheckNumberRangeRequest
                {
                    CheckingAccountId = CheckingAccount.Id,
                    CheckNumber = CheckingAccount.NextNo,
                    Count = BatchCheckItems.Count(b => b.IsSelected)
                }), response =>
                    {
                        // A failed call shows its failure information, and nothing is paid.
                        if(!response.Success)
                        {
                            StatusMessageHelper.Show(response.FailureInformation);
                            return;
                        }
                        if (response.IsValid && action != null)
                        {
                            action();
                            return;
                        }

                        // An invalid range shows the number in use and the next free one. Only a
                        // Yes answer runs the action, while No and Cancel leave everything unpaid.
                        // NextNo is not changed here, because PayItem checks each number as it
                        // goes.
                        Messenger.SendMessage("Check number in use.", string.Format("Check number {0} is in use. The next available number is {1}. Would you like to proceed?", response.CheckNumberInUse, response.NextAvailableCheckNumber),
                            MessageBoxButtons.YesNoCancel, ApplicationStatus.Information, m =>
                                {
                                    if (m.ModelMessageBox.Result == MessageBoxResults.Yes && action != null)
                                        action();
                                });
                    });
        }

        private static ValidateCheckNumberRangeResponse ValidateCheckNumberRange(ValidateCheckNumberRangeRequest request)
        {
            // Synchronous wrapper for the range check, following the same fallback pattern as the
            // other service wrappers.
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.ValidateCheckNumberRange(request), false) as
                ValidateCheckNumberRangeResponse ?? ServiceHelper.PopulateNullResponse<ValidateCheckNumberRangeResponse>();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request) 
        {
            return
                new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request), false) as
                GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private void LoadYardList()
        {
            // Loads the yards from the permission service into the initial yard filter. Any
            // failure is shown as an error message.
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), 
                response =>
                    {
                        if (response.Success)
                        {
                            // Duplicate yard rows are collapsed by Id, keeping the first of each,
                            // and the result is sorted by Name.
                            foreach (Service.Contracts.Security.YardListInformation yard in response.Yards.GroupBy(y => y.Id)
                                                                         .Select(y => y.First())
                                                                         .OrderBy(y => y.Name))
                            {
                                var yardListDataViewModel = new YardListDataViewModel();

                                Mapper.Map(yard, yardListDataViewModel);

                                // Only the yard matching YardOptions.YardId is kept. The initial
                                // filter therefore holds at most one yard, or none when the
                                // response does not include it.
                                if (yardListDataViewModel.Id == YardOptions.YardId)
                                     YardList.Add(yardListDataViewModel); 
                            }
                        }
                        else
                        {
                            Messenger.SendMessage("", response.FailureInformation, MessageBoxButtons.OK, ApplicationStatus.Error);
                        }
                    }, this);
        }

        /// <summary>
        /// Takes a snapshot of the selected rows when payment starts, so later selection changes do
        /// not alter the batch.
        /// </summary>
        private void PaySelectedItems()
        {
            _itemsToPay = new Queue<BatchCheckItem>(BatchCheckItems.Where(b => b.IsSelected));
            PayNextItem();
        }

        /// <summary>
        /// Pays one payee per call. The next call comes from the PaymentCompleteHandler attached in
        /// PayItem, so checks are processed one after another, and an empty queue triggers a fresh
        /// search to refresh the list.
        /// </summary>
        private void PayNextItem()
        {
            if (!_itemsToPay.Any())
            {
                Search();
                return;
            }

            var itemToPay = _itemsToPay.Dequeue();

            // The completion delegate ignores PayItem's result. When PayItem returns false, no
            // completion handler was attached, so the remaining queue is not paid and no refresh
            // search follows.
            AsyncWorker.Execute(() => PayItem(itemToPay), success => { }, this);
        }

        /// <summary>
        /// Runs inside the worker and calls the services synchronously. It returns true once the
        /// payment batch for this payee has been handed to a TicketsByCustomerViewModel.
        /// </summary>
        private bool PayItem(BatchCheckItem batchCheckItem)
        {
            // Confirms NextNo with the server first, moving it past a number that is already in
            // use.
            if (!GetCheckNumber())
            {
                Messenger.SendMessage("Error", "Failed to get the next available check number.", MessageBoxButtons.OK, ApplicationStatus.Error);
                return false;
            }

            CustomerListInformation custInfo = GetCustomerInfo(batchCheckItem.CustomerId);

            if (custInfo == null)
            {
                Messenger.SendMessage("Error", "Error gathering customer information.", MessageBoxButtons.OK, ApplicationStatus.Error);
                return false;
            }

            // The check carries the amount in the assigned currency, the payee's check address
            // fields and the current NextNo.
            PayByCheckModel checkData = new PayByCheckModel
                {
                    Amount = batchCheckItem.CheckAmountInAssignedCurrency,
                    Address1 = custInfo.CheckAddress1,
                    Address2 = custInfo.CheckAddress2,
                    CheckAccountId = CheckingAccount.Id,
                    CheckNumber = CheckingAccount.NextNo,
                    CheckStatus = (int)CheckStatus.Open,
                    City = custInfo.CheckCity,
                    Company = custInfo.CheckName,
                    CurrencyConversionFactor = CheckingAccount.CurrencyConversionFactor,
                    Memo = "",
                    PayToTheOrderOf = custInfo.CheckPayTo,
                    State = custInfo.CheckState,
                    Zip = custInfo.CheckZip,
                    CurrencyId = SelectedCurrency.Id
                };

            var customer = new CustomerListDataViewModel();

            if (Mapper.Map(custInfo, customer))
            {
                // A TicketsByCustomerViewModel is created directly here and used to save the
                // payment batch for this payee's line items.
                TicketsByCustomerViewModel ticketsByCustomer = new TicketsByCustomerViewModel();
                ticketsByCustomer.IsLoadSkippedAfterPayment = true;
                ticketsByCustomer.PaymentBatch = new PaymentBatchModel
                    {
                        ApLineItemsToPay = batchCheckItem.AccountPayableLineItemInformationList.Select(apli => apli.Id).ToList(),
                        TotalAmount = checkData.Amount
                    };
                ticketsByCustomer.SelectedPaymentMethod = new PaymentMethodModel { PaymentMethod = PaymentMethod.Check };
                ticketsByCustomer.SelectedCustomer = customer;
                ticketsByCustomer.CheckData = checkData;
                ticketsByCustomer.ReceiptNumber = GetReceiptNumber();
                ticketsByCustomer.SelectedCurrency = SelectedCurrency;
                ticketsByCustomer.ApLineItemCollection = new ObservableCollection<ApLineItemPayModel>();

                foreach (AccountPayableLineItemWithCustomerInformation ap in batchCheckItem.AccountPayableLineItemInformationList)
                {
                    ticketsByCustomer.ApLineItemCollection.Add(new ApLineItemPayModel
                        {
                            TicketHeadId = ap.TicketHeadId,
                            TicketNumber = ap.TicketNumber
                        });

                    ticketsByCustomer.SelectedApLineItems = ticketsByCustomer.ApLineItemCollection;
                }

                // Attached before saving, so that completion of this payment moves on to the next
                // payee.
                ticketsByCustomer.PaymentCompleteHandler += (s, a) => PayNextItem();
                ticketsByCustomer.SavePaymentBatch(0, "", "");
                ticketsByCustomer.HandleSavePaymentBatchResponseAction += response => ticketsByCustomer.JpeggerMap();

                // NextNo advances after each check so the next payee tries the following number.
                // For example, after check 1000 the next payee tries 1001, and if 1001 is in use
                // GetCheckNumber replaces it with the server's next free number.
                CheckingAccount.NextNo++;
                
                return true;
            }

            Messenger.SendMessage("Error", "Error gathering customer information.", MessageBoxButtons.OK, ApplicationStatus.Error);
            return false;
        }

        /// <summary>
        /// Returns the call's success. When the current NextNo is in use, it is replaced with
        /// NextAvailableNumber, while a failed call leaves NextNo unchanged and stops this payee.
        /// </summary>
        private bool GetCheckNumber()
        {
            GetCheckNumberResponse checkNumberResponse = GetCheckNumber(new GetCheckNumberRequest
                {
                    CheckingAccountId = CheckingAccount.Id,
                    CheckNumber = CheckingAccount.NextNo
                });

            if (checkNumberResponse.Success && checkNumberResponse.InUse)
            {
                CheckingAccount.NextNo = checkNumberResponse.NextAvailableNumber;
            }

            return checkNumberResponse.Success;
        }

        private static GetCheckNumberResponse GetCheckNumber(GetCheckNumberRequest request)
        {
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetCheckNumber(request), false) as
                GetCheckNumberResponse ?? ServiceHelper.PopulateNullResponse<GetCheckNumberResponse>();
        }

        /// <summary>
        /// Returns null when the lookup fails, which PayItem reports as an error.
        /// </summary>
        private CustomerListInformation GetCustomerInfo(Guid customerId)
        {
            GetCustomerListInformationResponse customerResponse = GetCustomerListInformation(new GetCustomerListInformationRequest { Id = customerId });

            if (customerResponse.Success)
            {
                return customerResponse.Customer;
            }

            return null;
        }

        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request), false) as
                GetCustomerListInformationResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
        }

        /// <summary>
        /// Requests the next Ticket number for the yard in YardOptions. A missing or failed
        /// response yields 0.
        /// </summary>
        private long GetReceiptNumber()
        {
            GetReceiptNumberResponse response = GetReceiptNumber(new GetReceiptNumberRequest
            {
                NextNumberRequest = new GetNextNumberRequest
                {
                    YardId = YardOptions.YardId,
                    NumberType = NextNumberType.Ticket
                }
            });

            if (response != null && response.Success)
            {
                return response.NextNumberResponse.NextNumber;
            }

            return 0;
        }

        private static GetReceiptNumberResponse GetReceiptNumber(GetReceiptNumberRequest request)
        {
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetReceiptNumber(request), false) as
                GetReceiptNumberResponse ?? ServiceHelper.PopulateNullResponse<GetReceiptNumberResponse>();
        }

        /// <summary>
        /// Opens the multi-select yard lookup seeded with the current list, and the results arrive
        /// in GetYardResults.
        /// </summary>
        private void GetYard()
        {
            var sinks = new ViewResultEventSinks { ViewClosed = GetYardResults };
            Controller.Action("Yard", "YardLookupMultiSelect", new {SelectedYards = YardList }, sinks);
        }

        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            // The list is cleared before the result is inspected, so a null model or an empty
            // selection leaves no yards. YardName then reads as empty, which the validation
            // indexer flags.
            YardList.Clear();
            YardLookupMultiSelectViewModel yardLookupViewModel = args.ViewResult.Model as YardLookupMultiSelectViewModel;

            if (yardLookupViewModel == null)
                return;

            if (!yardLookupViewModel.SelectedYards.Any())
                return;

            foreach (YardListDataViewModel yard in yardLookupViewModel.SelectedYards)
            {
                YardList.Add(yard);
            }

            NotifyChanged("YardName");
        }

        #region IDataErrorInfoRegion

        public string Error
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Each flag pair reports the same message on both members, so either bound control shows
        /// the error while neither flag is set. Other columns return an empty string, which means
        /// valid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                switch (columnName)
                {
                    case "YardName" :
                        if (string.IsNullOrEmpty(YardName))
                            result = "Please select a yard.";
                        break;
                    case "IsByAllPayments":
                        if (!IsByAllPayments && !IsByChecksOnly)
                            result = "Please select a payment type.";
                        break;
                    case "IsByChecksOnly":
                        if (!IsByAllPayments && !IsByChecksOnly)
                            result = "Please select a payment type.";
                        break;
                    case "IsByDueDate":
                        if (!IsByDueDate && !IsByHoldUntil)
                            result = "Please select a date type.";
                        break;
                    case "IsByHoldUntil":
                        if (!IsByDueDate && !IsByHoldUntil)
                            result = "Please select a date type.";
                        break;
                }

                return result;
            }
        }

        #endregion
    }
}
