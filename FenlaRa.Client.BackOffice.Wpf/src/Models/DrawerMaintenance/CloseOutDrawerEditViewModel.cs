/*
 * Drives the close-out of one cash drawer. The constructor loads the drawer and its denomination
 * counts from the back-office service. The user then enters counted cash through a money-counter
 * view and processes cashier data, and either a report preview or the final close is sent as a
 * CloseOutDrawer request. Every service call runs through AsyncWorker and handles its response in
 * a callback, so later steps are passed as Action callbacks to LoadDrawerData instead of running
 * in sequence. The fields _isPreview and _previewAction carry state from LoadDrawerData to the
 * SaveAndCloseDrawer response handler, which decides whether the save is a preview, which report
 * opens afterwards and whether the view closes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Report;
    using FenlaRa.Client.BackOffice.Wpf.Models.User;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    ///     View Model for CloseOuts
    /// </summary>
    public class CloseOutDrawerEditViewModel : ViewModel
    {
        private string _drawerName;
        private decimal _endingBalance;
        private decimal _cashOverorShort;
        private decimal _cashRemoved;
        /// <summary>
        /// Gates the Close Drawer action through CanExecute, and is unlocked again after every
        /// failed load, declined confirmation and finished save.
        /// </summary>
        LockScreenHelper _lockScreen = new LockScreenHelper();
        /// <summary>
        /// Sent as IsPreview in the next CloseOutDrawer request. LoadDrawerData and
        /// OpenEnterCashInDrawerClosed set it, and it is reset to false after each save response,
        /// whether it succeeds or fails.
        /// </summary>
        private bool _isPreview;
        /// <summary>
        /// Runs after a successful save instead of closing the view. LoadDrawerData overwrites it
        /// on every call with a non-empty DrawerId, so a plain reload with no action2 clears it.
        /// </summary>
        private Action _previewAction;
        /// <summary>
        /// Placeholder text shown until the CashOverorShort getter replaces it with Balanced, Short
        /// or Over.
        /// </summary>
        string _cashInDrawerTitle = "CashInDrawerTitle";
        /// <summary>
        /// Starts empty and is filled by LoadDenominationCount, then replaced by the list returned
        /// from the money counter.
        /// </summary>
        List<DenominationDataViewModel> _denominationList = new List<DenominationDataViewModel>();
        CashDrawerDataViewModel _drawerTotals = new CashDrawerDataViewModel();


        /// <summary>
        /// Constructs the View Model.
        /// </summary>
        public CloseOutDrawerEditViewModel(Guid id)
        {
            #region Set up the actions availible with this form.
            // The shortcut keys are all a space character.
            Actions.Add(new ViewAction("Enter Cash in Drawer", action: (a, o) => { OpenEnterCashInDrawer(); }, iconCode: "CODE.Framework-Icon-Keyboard", shortcutKey: ' '));
            Actions.Add(new ViewAction("Process Cashier Data", action: (a, o) => { ProcessCashierData(); }, iconCode: "CODE.Framework-Icon-Download", shortcutKey: ' '));
            // Both preview actions reload the drawer with isPreview set, then run the preview
            // save; PreviewDetail or PreviewSummary opens only after that save succeeds. The
            // isAvailableCallback keeps them disabled until cashier data is processed and cash is
            // entered, and InvalidateAllActions makes the framework check it again.
            Actions.Add(new ViewAction("Preview Detail", isDefaultAction: true, action: (a, o) => LoadDrawerData(SaveAndCloseDrawer, isPreview:true, action2:PreviewDetail), isAvailableCallback: (a, o) => DataProcessed && CashEntered, iconCode: "CODE.Framework-Icon-Preview", shortcutKey: ' '));
            Actions.Add(new ViewAction("Preview Summary", action: (a, o) => LoadDrawerData(SaveAndCloseDrawer, isPreview: true, action2: PreviewSummary), isAvailableCallback: (a, o) => DataProcessed && CashEntered, iconCode: "CODE.Framework-Icon-Preview", shortcutKey: ' '));
            // VerifyClose runs only when the lock screen helper allows it; otherwise the click
            // does nothing.
            Actions.Add(new ViewAction("Close Drawer", action: (a, o) => { if (_lockScreen.CanExecute()) VerifyClose(); }, isAvailableCallback: (a, o) => DataProcessed && CashEntered, iconCode: "CODE.Framework-Icon-Save", shortcutKey: ' '));
            Actions.Add(new CloseCurrentViewAction(this, "Cancel", true));
            #endregion

            // DrawerId must be set before the load, because LoadDrawerData does nothing while it
            // is Guid.Empty.
            DrawerId = id;
            // Denominations load only after drawer data arrives, because LoadDenominationCount
            // needs the CashDrawerId taken from that response.
            LoadDrawerData(LoadDenominations);
        }
        #region Properties

        public DateTime LastClosingDate { get; set; }
        /// <summary>
        /// Gets or sets the CurrentUser
        /// </summary>
        public string CurrentUser { get; set; }
        /// <summary>
        /// Gets or sets the DataProcessed
        /// </summary>
        public bool DataProcessed { get; set; }
        /// <summary>
        /// Gets or sets the CashEntered
        /// </summary>
        public bool CashEntered { get; set; }
        /// <summary>
        /// Gets or sets the Drawer Name.
        /// </summary>
        public string DrawerName
        {
            // The getter always adds the fixed title prefix, so reading and writing the property
            // back would repeat the prefix.
            get { return "Close Out Drawer "+ _drawerName; }
            set
            {
                _drawerName = value;
                NotifyChanged(() => _drawerName);
            }
        }
        /// <summary>
        /// Gets or sets the Money in Money Counter.
        /// </summary>
        public decimal MoneyCounterCashinDrawer { get; set; }
        /// <summary>
        /// Gets or sets the Id of the Drawer.
        /// </summary>
        public Guid DrawerId { get; set; }
        /// <summary>
        /// Gets or sets the UserId.
        /// </summary>
        public Guid? UserId { get; set; }
        /// <summary>
        /// Gets or sets the User Name (scanner).
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// Gets or sets the beginning Balance.
        /// </summary>
        public decimal BeginingBalance { get; set; }
        /// <summary>
        /// Gets or sets the ending Balance.
        /// </summary>
        public decimal EndingBalance
        {
            get
            {
                return _endingBalance;
            }
            set
            {
                _endingBalance = value;
                NotifyChanged(() => EndingBalance);
            }
        }
        /// <summary>
        /// Gets or sets the cash drawer id (drawer instance).
        /// </summary>
        public Guid CashDrawerId { get; set; }
        /// <summary>
        /// Gets or sets the Cash Added.
        /// </summary>
        public decimal CashAdded { get; set; }
        /// <summary>
        /// Gets or sets the Cash Removed
        /// </summary>
        public decimal CashRemoved
        {
            get
            {
                return _cashRemoved;
            }
            set
            {
                _cashRemoved = value;
                NotifyChanged(() => CashRemoved);
            }
        }
        /// <summary>
        /// Gets or sets the Cash Payments
        /// </summary>
        public decimal DrawerCashPayments
        {
            get
            {
                // Always mirrors CashPayments; the setter discards assignments so mapping or
                // binding cannot change it.
                return CashPayments;
            }
            set
            {
            }
        }
        /// <summary>
        /// Gets or sets the Cash in drawer (yard).
        /// </summary>
        public decimal CashinDrawer
        {
            get
            {
                // Rounds the counted total to two decimals with the default to-even midpoint rule,
                // so 123.456 gives 123.46 and 0.125 gives 0.12.
                return Math.Round(MoneyCounterCashinDrawer,2);
            }
            set
            {
            }
        }

        public string CashInDrawerTitle
        {
            get
            {
                return _cashInDrawerTitle;
            }

            set
            {
                _cashInDrawerTitle = value;
                NotifyChanged(() => CashInDrawerTitle);
            }
        }

        /// <summary>
        /// Gets or sets the Cash Over or Short, Cash in drawer - ending balance.
        /// </summary>
        public decimal CashOverorShort
        {
            get
            {
                // Recomputed on every read, and the setter discards the value. For example, 98.50
                // counted against an ending balance of 100.00 gives -1.50, and the title becomes
                // Short.
                var diff = CashinDrawer - EndingBalance;
                if (diff == 0)
                {
                    CashInDrawerTitle = "Balanced";
                }
                else if (diff < 0)
                {
                    CashInDrawerTitle = "Short";
                }
                else if (diff > 0)
                {
                    CashInDrawerTitle = "Over";
                }
                return diff;
            }
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the Date Drawer was Opened.
        /// </summary>
        public DateTime DateOpened { get; set; }

        public String MyCurrentDrawer
        {
            get
            {
                // Looks up the current user's lock screen state on every read, and returns an
                // empty string when no state is found.
                UserStateDataViewModel userState = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
                if(userState != null)
                {
                    return userState.DrawerName;
                }
                return String.Empty;
            }
        }
        /// <summary>
        /// Gets or sets the Date Drawer was Closed.
        /// </summary>
        public DateTime? DateClosed { get; set; }
        /// <summary>
        /// Gets or sets the Date Drawer Closed as a string.
        /// </summary>
        public string DateClosedDisplay { get { return LastClosingDate.ToString(System.Globalization.CultureInfo.InvariantCulture); } set { } }
        /// <summary>
        /// Gets or sets the Denominations on hand (yard).
        /// </summary>
        public List<DenominationDataViewModel> DenominationList
        {
            get { return _denominationList; }
            set
            {
                _denominationList = value;
            }
        }
        /// <summary>
        /// Gets or sets the Drawer Status.
        /// </summary>
        public DrawerStatusType DrawerStatus { get; set; }
        public string DrawerStatusDisplay
        {
            get { return DrawerStatus.ToString(); }
        }
        /// <summary>
        /// Gets or sets the Drawer Totals on hand (yard).
        /// </summary>
        public CashDrawerDataViewModel DrawerTotals
        {
            get { return _drawerTotals; }
            set
            {
                _drawerTotals = value;
            }
        }
        /// <summary>
        /// Gets or sets the EzCash Payments.
        /// </summary>
        public decimal EzCashPayments { get; set; }
        /// <summary>
        /// Gets or sets the Invoice Payments.
        /// </summary>
        public decimal InvoicePayments { get; set; }
        /// <summary>
        /// Gets or sets the Credit card Payments.
        /// </summary>
        public decimal CreditCardPayments { get; set; }
        /// <summary>
        /// Gets or sets the Cash Payments.
        /// </summary>
        public decimal CashPayments { get; set; }
        /// <summary>
        /// Gets or sets the check Payments.
        /// </summary>
        public decimal CheckPayments { get; set; }
        /// <summary>
        /// Gets or sets the Write Offs.
        /// </summary>
        public decimal WriteOffs { get; set; }
        /// <summary>
        /// Gets or sets the Payment method deductions.
        /// </summary>
        public decimal PaymentMethodDeductions { get; set; }
        /// <summary>
        /// Gets or sets the Total Ticket Payments.
        /// </summary>
        public decimal TotalTicketPayments { get; set; }

        #endregion

        #region Service Calls

        #region GetCloseOutDrawer

        static GetCloseOutDrawerResponse GetCloseOutDrawer(GetCloseOutDrawerRequest request)
        {
            // The cast with as turns a null result or an unexpected type into null, and
            // PopulateNullResponse then supplies a response object, so callbacks can read Success
            // without checking for null. The other service wrappers use the same pattern.
            return (new ServiceHelper().Call((IBackOfficeService service) => service.GetCloseOutDrawer(request)) as GetCloseOutDrawerResponse) ?? ServiceHelper.PopulateNullResponse<GetCloseOutDrawerResponse>();
        }

        /// <summary>
        /// Reloads the drawer, its cash drawer instance and payment totals onto this view model,
        /// then runs action on success. isPreview and action2 are stored for the SaveAndCloseDrawer
        /// that action usually triggers.
        /// </summary>
        public void LoadDrawerData(Action action = null, bool isPreview = false, Action action2 = null)
        {
            if (DrawerId != Guid.Empty)
            {
                _isPreview = isPreview;
                _previewAction = action2;
                AsyncWorker.Execute(() => GetCloseOutDrawer(new GetCloseOutDrawerRequest
                { Id = DrawerId }),
                    response =>
                    {
                    if (response.Success)
                        {
                            // EndingBalance is left out of the cash drawer mapping so a reload
                            // cannot replace the value ProcessEndingBalance calculates.
                            List<string> excluded = new List<string>() { "EndingBalance" };
                            var options = new MappingOptions()
                            {
                                ExcludedFields = excluded
                            };
                            Mapper.Map(response.Drawer, this);
                            Mapper.Map(response.CashDrawer, this, options);
                            // Set explicitly from the response because SaveAndCloseDrawer and
                            // LoadDenominationCount send this id to the service.
                            CashDrawerId = response.CashDrawer.Id;
                            Mapper.Map(response.CashDrawerPayments, this);
                            // Raises a change notification for all properties, because the mapper
                            // sets properties without raising one for each.
                            NotifyChanged();
                            if (action != null)
                            {
                                action();
                            }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                            _lockScreen.UnlockScreen();
                        }
                    }, this);
            }
        }
        #endregion

        #region EnterCashInDrawer

        public void OpenEnterCashInDrawer()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += OpenEnterCashInDrawerClosed;
            // Passes the current denominations and cash total to the money counter view;
            // OpenEnterCashInDrawerClosed receives the result when that view closes.
            Controller.Action("Drawer", "MoneyCounter", new { DenominationList, CashinDrawer }, eventSinks: events);
        }

        public void OpenEnterCashInDrawerClosed(object sender, ViewResultEventArgs args)
        {
            //Retieve back the ViewModel from the counter
            if (args.ViewResult.Model != null)
            {
                var enterCashDialog = args.ViewResult.Model as MoneyCounterViewModel;
                //Verify it is a ViewModel and is not a result of a cancel
                if (enterCashDialog != null && !enterCashDialog.IsCancel)
                {
                    foreach(DenominationDataViewModel den in enterCashDialog.DenominationList)
                    {
                        // Clears the edit flag on each returned denomination before they become
                        // this view model's list.
                        den.IsEdit = false;
                    }
                    DenominationList = enterCashDialog.DenominationList;
                    MoneyCounterCashinDrawer = enterCashDialog.TotalCount;
                    // Saves the counts as a preview. closeViewModel is false, so the view stays
                    // open, and the success handler runs whatever _previewAction LoadDrawerData
                    // last stored.
                    _isPreview = true;
                    SaveAndCloseDrawer(false);
                    CashEntered = true;
                    InvalidateAllActions();
                    NotifyChanged();
                }
            }
        }
        #endregion

        #region ProcessCashierData
        private void ProcessCashierData()
        {
            // The reload runs in the background, so DataProcessed is set and the actions are
            // re-checked at once, while ProcessEndingBalance runs later in the load callback.
            LoadDrawerData(ProcessEndingBalance);
            DataProcessed = true;
            InvalidateAllActions();
            NotifyChanged(() => CashOverorShort);
        }

        public void ProcessEndingBalance()
        {
            // For example, beginning 100 plus added 50 minus removed 20 minus cash payments 30
            // gives an ending balance of 100.
            EndingBalance = BeginingBalance + CashAdded - CashRemoved - DrawerCashPayments;
            // For example, payments of 10, 20, 30, 40 and 50 less 5 in write-offs and 5 in
            // deductions gives 140.
            TotalTicketPayments = EzCashPayments + InvoicePayments + CreditCardPayments + CashPayments + CheckPayments - WriteOffs - PaymentMethodDeductions;
            // CashOverorShort ignores this assignment, and the notification below makes bound
            // views read the recomputed getter value.
            CashOverorShort = CashinDrawer - EndingBalance;
            NotifyChanged(() => CashinDrawer);
            NotifyChanged(() => TotalTicketPayments);
            NotifyChanged(() => CashinDrawer);
            NotifyChanged(() => CashOverorShort);
        }
        #endregion

        #region Save/Close Drawer

        private void VerifyClose()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append("Are you sure you want to close ");
            // Each read of CashOverorShort recomputes the difference. With -1.50 the prompt reads
            // "Are you sure you want to close -1.50 Short?", and the number is formatted by the
            // current culture.
            if (CashOverorShort > 0)
            {
                sb.Append(CashOverorShort + " Over?");
            }
            else if (CashOverorShort < 0)
            {
                sb.Append(CashOverorShort + " Short?");
            }
            else
            {
                sb.Append("Balanced?");
            }
            //Prompt user to confirm that they want to close the drawer
            MessageBoxHelper.Show(sb.ToString(), buttons: MessageBoxButtons.YesNo, icon: MessageBoxImages.Question, callback: result =>
            {
                if(result.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    // Reloads fresh totals before the final save. Because no isPreview or action2
                    // is passed, the save is final: the drawer is cleared from the lock screen
                    // details and the view closes.
                    LoadDrawerData(SaveAndCloseDrawer);
                }
                else
                {
                    _lockScreen.UnlockScreen();
                }
            });
        }

        void SaveAndCloseDrawer()
        {
            // Wraps the method so it matches the Action parameter of LoadDrawerData, and always
            // asks for the view to close.
            SaveAndCloseDrawer(true);
        }

        #region CloseOutDrawer

        static CloseOutDrawerResponse CloseOutDrawer(CloseOutDrawerRequest request)
        {
            return (new ServiceHelper().Call((IBackOfficeService service) => service.CloseOutDrawer(request)) as CloseOutDrawerResponse) ?? ServiceHelper.PopulateNullResponse<CloseOutDrawerResponse>();
        }

        /// <summary>
        /// Sends the whole view model, mapped onto CashDrawerInformation, together with every
        /// denomination to CloseOutDrawer. The response handler uses _isPreview and _previewAction
        /// to decide what happens after the call.
        /// </summary>
        void SaveAndCloseDrawer(bool closeViewModel)
        {
            AsyncWorker.Execute(() =>
            {
                var denominationInformation = new List<DenominationInformation>();
                var cashdrawerInformation = new CashDrawerInformation();
                Mapper.Map(this, cashdrawerInformation);
                // The view model's Id is the drawer, so the instance id replaces it after mapping.
                cashdrawerInformation.Id = CashDrawerId;
                // Each denomination is mapped into a new DenominationInformation, so the request
                // does not hold the view's objects.
                foreach (DenominationDataViewModel den in DenominationList)
                {
                    var di = new DenominationInformation();
                    Mapper.Map(den, di);
                    denominationInformation.Add(di);
                }
                return CloseOutDrawer(new CloseOutDrawerRequest
                {
                    Denominations = denominationInformation,
                    CashDrawer = cashdrawerInformation,
                    IsPreview = _isPreview
                });
            },
                    response =>
                    {
                        if (response.Success)
                        {
                            _lockScreen.UnlockScreen();
                            // Captured before the reset because the branch below still needs it.
                            var wasPreview = _isPreview;
                            _isPreview = false;
                            if (_previewAction != null)
                            {
                                // After a preview save the stored report action runs, and the view
                                // stays open.
                                _previewAction();
                            }
                            else
                            {
                                // Only a final save with no pending preview action clears the
                                // drawer from the lock screen details.
                                if (!wasPreview)
                                    LockScreenDetails.ClearDrawer(CashDrawerId);
                                if (closeViewModel)
                                    Controller.CloseViewForModel(this);
                            }
                        }
                        else
                        {
                            // Reset on failure too, so the next save is not sent as a preview by
                            // accident.
                            _isPreview = false;
                            MessageBoxHelper.ShowError(response.FailureInformation);
                            _lockScreen.UnlockScreen();
                        }
                    }, this);
        }
        #endregion
        #endregion

        #region Denominations

        #region GetDenominations

        static GetDenominationsResponse GetDenominations(GetDenominationsRequest request)
        {
            return (new ServiceHelper().Call((IBackOfficeService service) => service.GetDenominations(request)) as GetDenominationsResponse) ?? ServiceHelper.PopulateNullResponse<GetDenominationsResponse>();
        }

        public void LoadDenominations()
        {
            // The currency id is read before the background call, and each returned denomination
            // is mapped into a new object before counts are requested for it.
            var currencyId = YardOptions.CurrencyId;
            var denominationList = new List<DenominationInformation>();
            AsyncWorker.Execute(() => GetDenominations(new GetDenominationsRequest { CurrencyId = currencyId }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var di in response.DenominationList)
                        {
                            var den2 = new DenominationInformation();
                            Mapper.Map(di, den2);
                            denominationList.Add(den2);
                        }
                        // Counts are requested only after the denominations load, since the counts
                        // request needs that list.
                        LoadDenominationCount(denominationList);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }
        #endregion

        #region GetDenominationCount

        static GetDenominationCountResponse GetDenominationCount(GetDenominationCountRequest request)
        {
            return (new ServiceHelper().Call((IBackOfficeService service) => service.GetDenominationCount(request)) as GetDenominationCountResponse) ?? ServiceHelper.PopulateNullResponse<GetDenominationCountResponse>();
        }
        /// <summary>
        /// Adds the counted denominations for CashDrawerId to DenominationList without clearing it
        /// first.
        /// </summary>
        public void LoadDenominationCount(List<DenominationInformation> denominationList)
        {
            AsyncWorker.Execute(() => GetDenominationCount(new GetDenominationCountRequest { CashDrawerId = CashDrawerId, DenominationList = denominationList }),
               response =>
               {
                   if (response.Success)
                   {
                       foreach(var dit in response.DenominationList)
                       {
                           var den = new DenominationDataViewModel();
                           Mapper.Map(dit, den);
                           DenominationList.Add(den);
                       }
                       // The list is a plain List, so the general notification is what makes bound
                       // views show the added items.
                       NotifyChanged();
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }
               }, this);
        }
        #endregion

        #endregion

        #endregion

        #region Report Methods

        /// <summary>
        /// Opens the detail report filtered by the cash drawer instance id. The same report id is
        /// given both to the parameter and to the popup call.
        /// </summary>
        private void PreviewDetail()
        {

            var ms = new ReportParameterViewModel()
            {
                ParameterType = ReportParameterControlTypes.GuidEdit,
                ParameterName = "CashDrawerId",
                ReportId = Guid.Parse("82186841-63BB-4E33-BBE5-C7B53AC8568F"),
                GuidValue = CashDrawerId,
                IsFilter = true
            };
            Helper.PreviewReportByIdPopUp(Guid.Parse("82186841-63BB-4E33-BBE5-C7B53AC8568F"), ms);
        }

        /// <summary>
        /// Works like PreviewDetail, with the summary report's id.
        /// </summary>
        private void PreviewSummary()
        {

            var ms = new ReportParameterViewModel()
            {
                ParameterType = ReportParameterControlTypes.GuidEdit,
                ParameterName = "CashDrawerId",
                ReportId = Guid.Parse("29C90061-2643-4B5D-8FF5-D252E4754962"),
                GuidValue = CashDrawerId,
                IsFilter = true
            };
            Helper.PreviewReportByIdPopUp(Guid.Parse("29C90061-2643-4B5D-8FF5-D252E4754962"), ms);
        }

        #endregion
    }
}
