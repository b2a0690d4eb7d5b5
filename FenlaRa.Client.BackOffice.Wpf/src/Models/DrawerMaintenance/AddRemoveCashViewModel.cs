/*
 * Backs a screen for moving cash into, out of, or between yard cash drawers, and for editing or
 * deleting past moves. The constructor starts an async drawer load, reads the reason list
 * synchronously, installs the Add/Edit/Close actions and then starts an async history load. Each
 * save builds TransferList with up to two entries that share one transaction id: a "from" entry
 * with IsAdded false and a "to" entry with IsAdded true. Save sends that list to the back-office
 * service, then prints, reloads the history and resets the form. Edit mode swaps the actions for
 * Save/Cancel/Delete and fills the form from the stored transaction.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Report;
    using FenlaRa.Client.BackOffice.Wpf.Models.User;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Add Remove cash screen view model
    /// </summary>
    public class AddRemoveCashViewModel : ViewModel
    {
        #region Private Property Variables

        /// <summary>
        /// Amount field
        /// </summary>
        private decimal _amount;

        /// <summary>
        /// _payee field
        /// </summary>
        private string _payee;

        /// <summary>
        /// _reasonList field
        /// </summary>
        private ObservableCollection<UserDefinedComboListViewModel> _reasonList;

        /// <summary>
        /// _addRemoveReasonUdlvId field
        /// </summary>
        private Guid? _addRemoveReasonUdlvId;

        /// <summary>
        /// _fromCashDrawer field
        /// </summary>
        private DrawerListDataViewModel _fromCashDrawer;

        /// <summary>
        /// _toCashDrawer field
        /// </summary>
        private DrawerListDataViewModel _toCashDrawer;

        /// <summary>
        /// _isAddRemoveListBoxActive field
        /// </summary>
        private bool _isAddRemoveListBoxActive = true;

        /// <summary>
        /// _transferList field
        /// </summary>
        private List<AddRemoveCashInformation> _transferList = new List<AddRemoveCashInformation>();

        /// <summary>
        /// _drawers field
        /// </summary>
        private ObservableCollection<DrawerListDataViewModel> _drawers = new ObservableCollection<DrawerListDataViewModel>();

        /// <summary>
        /// _addRemoveCashList field
        /// </summary>
        private ObservableCollection<AddRemoveCashDataViewModel> _addRemoveCashList = new ObservableCollection<AddRemoveCashDataViewModel>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AddRemoveCashViewModel"/> class.
        /// </summary>
        public AddRemoveCashViewModel()
        {
            // Order matters. LoadDefaultButtons calls ResetView, which nulls both drawer
            // selections. The drawer callback from LoadDrawers then sets them to the placeholder
            // drawer if it runs after that reset.
            LoadDrawers();
            LoadComobBoxes();
            LoadDefaultButtons();
            LoadItems();
        }

        #endregion

        #region Public Property Variables

        /// <summary>
        /// Gets or sets Amount
        /// </summary>
        public decimal Amount
        {
            // Negative input is clamped after notification. For example, setting -5 stores 0, so
            // every saved entry carries a non-negative amount.
            get { return _amount; }
            set
            {
                _amount = value;
                NotifyChanged("Amount");
                if (_amount < 0)
                {
                    _amount = 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets FromCashDrawerIdForEdit
        /// </summary>
        public Guid FromCashDrawerIdForEdit { get; set; }

        /// <summary>
        /// Gets or sets ToCashDrawerIdForEdit
        /// </summary>
        public Guid ToCashDrawerIdForEdit { get; set; }

        /// <summary>
        /// Gets or sets TransactionId
        /// </summary>
        public Guid TransactionId { get; set; }

        /// <summary>
        /// Gets or sets IsAddRemoveListBoxActive
        /// </summary>
        public bool IsAddRemoveListBoxActive
        {
            get { return _isAddRemoveListBoxActive; }
            set
            {
                _isAddRemoveListBoxActive = value;
                NotifyChanged("IsAddRemoveListBoxActive");
            }
        }

        /// <summary>
        /// Gets or sets Payee
        /// </summary>
        public string Payee
        {
            get
            {
                return _payee;
            }

            set
            {
                _payee = value;
                NotifyChanged("Payee");
            }
        }

        /// <summary>
        /// Gets or sets FromCashDrwCmd
        /// </summary>
        public ViewAction FromCashDrwCmd { get; set; }

        /// <summary>
        /// Gets or sets ToCashDrwCmd
        /// </summary>
        public ViewAction ToCashDrwCmd { get; set; }

        /// <summary>
        /// Gets or sets TransferList
        /// </summary>
        public List<AddRemoveCashInformation> TransferList
        {
            // Rebuilt by each of AddNewCashItem, UpdateEditDrawer and Delete just before Save, and
            // cleared again in Save's callback, so it only holds the entries of the request in
            // flight.
            get { return _transferList; }
            set { _transferList = value; }
        }

        /// <summary>
        /// Gets or sets reasonList
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> ReasonList
        {
            get
            {
                return _reasonList;
            }

            set
            {
                _reasonList = value;
            }
        }

        /// <summary>
        /// Gets or sets FromCashDrawer
        /// </summary>
        public DrawerListDataViewModel FromCashDrawer
        {
            get { return _fromCashDrawer; }
            set
            {
                _fromCashDrawer = value;
                NotifyChanged("FromCashDrawer");
            }
        }

        /// <summary>
        /// Gets or sets ToCashDrawer
        /// </summary>
        public DrawerListDataViewModel ToCashDrawer
        {
            get { return _toCashDrawer; }
            set
            {
                _toCashDrawer = value;
                NotifyChanged("ToCashDrawer");
            }
        }

        /// <summary>
        /// Gets or sets selectedReason
        /// </summary>
        public Guid? AddRemoveReasonUdlvId
        {
            get
            {
                return _addRemoveReasonUdlvId;
            }

            set
            {
                _addRemoveReasonUdlvId = value;
                // The change is announced under the property's own name.
                NotifyChanged("AddRemoveReasonUdlvId");
            }
        }

        /// <summary>
        /// Gets or sets Drawers
        /// </summary>
        public ObservableCollection<DrawerListDataViewModel> Drawers
        {
            get { return _drawers; }
            set { _drawers = value; }
        }

        /// <summary>
        /// Gets or sets SelectedDrawer
        /// </summary>
        public DrawerListDataViewModel SelectedDrawer { get; set; }

        #endregion

        #region Loaders

        /// <summary>
        /// Method Called to GetDrawerList from Data Base
        /// </summary>
        /// <param name="request">request representation</param>
        /// <returns>Response</returns>
        private static GetDrawerListResponse GetDrawerList(GetDrawerListRequest request)
        {
            // A null result from the service call is replaced by a populated failure response, so
            // callers can test Success without a null check; the other Get/Save wrappers below use
            // the same pattern.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawerList(request)) as GetDrawerListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetDrawerListResponse>();
            }

            return response;
        }

        /// <summary>
        /// Method to Load drawers
        /// </summary>
        private void LoadDrawers()
        {
            // The request asks for the drawers of the current yard only, passed as a one-item yard
            // list.
            List<YardListInformation> yardList = new List<YardListInformation>();
            yardList.Add(new YardListInformation { Id = YardOptions.YardId });
            AsyncWorker.Execute(() => GetDrawerList(new GetDrawerListRequest { YardList = yardList }), (GetDrawerListResponse response) =>
            {
                if (response.Success)
                {
                    // Inserts a placeholder with empty ids ahead of the real drawers.
                    // AddNewCashItem skips any side whose drawer Id is Guid.Empty, so choosing it
                    // on one side records a plain add or a plain remove instead of a transfer.
                    Drawers.Add(new DrawerListDataViewModel { Id = Guid.Empty, CashDrawerId = Guid.Empty });
                    // Real drawers follow the placeholder, sorted by name.
                    foreach (var drawerList in response.DrawerList.OrderBy(o => o.DrawerName))
                    {
                        Drawers.Add(new DrawerListDataViewModel
                        {
                            Id = drawerList.Id,
                            CashDrawerId = drawerList.CashDrawerId,
                            CurrentUserId = drawerList.CurrentUserId,
                            DrawerName = drawerList.DrawerName,
                            DrawerDescription = drawerList.DrawerDescription,
                            DrawerType = drawerList.DrawerType,
                            Logable = drawerList.Logable,
                            CurrentDrawerStatus = drawerList.CurrentDrawerStatus,
                            CurrentUser = drawerList.CurrentUser,
                            BeginingBalance = drawerList.BeginingBalance,
                            YardName = drawerList.YardName
                        });
                    }

                    // Both sides start on the first item, which is the placeholder, so a new entry
                    // begins with no drawer chosen.
                    this.ToCashDrawer = this.Drawers.FirstOrDefault();
                    this.FromCashDrawer = this.Drawers.FirstOrDefault();
                }
                else
                {
                    // On failure Drawers stays empty and the selections are left as ResetView set
                    // them.
                    MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                }
            }, this);
        }

        /// <summary>
        /// Gets or sets AddRemoveCashList
        /// </summary>
        public ObservableCollection<AddRemoveCashDataViewModel> AddRemoveCashList
        {
            get { return _addRemoveCashList; }
            set { _addRemoveCashList = value; }
        }

        /// <summary>
        /// Gets or sets SelectedAddRemoveCash
        /// </summary>
        public AddRemoveCashDataViewModel SelectedAddRemoveCash { get; set; }

        /// <summary>
        /// Method to get AddRemoveCash from data base
        /// </summary>
        /// <param name="request">request representation</param>
        /// <returns>Response</returns>
        private static GetAddRemoveCashListResponse GetAddRemoveCashList(GetAddRemoveCashListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAddRemoveCashList(request)) as GetAddRemoveCashListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetAddRemoveCashListResponse>();
            }

            return response;
        }

        /// <summary>
        /// Method Called for GetUserDefinedListValuesQuickInformation
        /// </summary>
        /// <param name="request">request representation</param>
        /// <returns>Response</returns>
        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
            }

            return response;
        }

        /// <summary>
        /// Method Called to Load combo boxes
        /// </summary>
        private void LoadComobBoxes()
        {
            // Unlike the other loads, this service call runs synchronously inside the constructor.
            // A failed response leaves ReasonList empty and shows no message.
            ReasonList = new ObservableCollection<UserDefinedComboListViewModel>();
            var reasonListResponse = GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest { UserDefined = UserDefinedType.AddRemoveCash });
            if (reasonListResponse.Success)
            {
                // Reasons are listed in CodeValue order, each mapped into a combo item.
                foreach (var userDefinedListValueQuickInformation in reasonListResponse.UserDefinedListValues.OrderBy(x => x.CodeValue))
                {
                    var comboItem = new UserDefinedComboListViewModel();
                    Mapper.Map(userDefinedListValueQuickInformation, comboItem);
                    ReasonList.Add(comboItem);
                }
            }
        }

        /// <summary>
        /// Method Called to Load Items
        /// </summary>
        private void LoadItems()
        {
            // The history is fetched for the current yard only. It replaces AddRemoveCashList only
            // when the response succeeds.
            AsyncWorker.Execute(() => GetAddRemoveCashList(new GetAddRemoveCashListRequest { YardId = YardOptions.YardId }), (GetAddRemoveCashListResponse response) =>
            {
                if (response.Success)
                {
                    AddRemoveCashList.Clear();
                    // Sorted by Date descending, so the newest entries come first.
                    foreach (var cashList in response.AddRemoveCashList.OrderByDescending(o => o.Date))
                    {
                        var addRemoveCashDataViewModel = new AddRemoveCashDataViewModel();
                        Mapper.Map(cashList, addRemoveCashDataViewModel);
                        AddRemoveCashList.Add(addRemoveCashDataViewModel);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                }
            }, this);
        }
        #endregion

        #region Open Panels

        /// <summary>
        /// Method Called to open DrawerList Panel
        /// </summary>
        private void OpenToDrawerList()
        {
            // Opens the drawer list modal and takes the chosen drawer for the receiving side when
            // the modal closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += OpenToDrawerListClosed;
            Controller.Action("Drawer", "DrawerListModal", null, sinks);
        }

        /// <summary>
        /// Method Called when DrawerList is closed
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event Argument</param>
        private void OpenToDrawerListClosed(object sender, ViewResultEventArgs e)
        {
            // If the closed view's model is not a DrawerListPanelViewModel, the current selection
            // is kept.
            var drawerListPanelModel = e.ViewResult.Model as DrawerListPanelViewModel;
            if (drawerListPanelModel != null)
            {
                // A null SelectedDrawer clears the receiving side.
                ToCashDrawer = drawerListPanelModel.SelectedDrawer;
            }
        }

        /// <summary>
        /// Methdo to open from DrawerListPanel
        /// </summary>
        private void OpenFromDrawerList()
        {
            // Same modal as OpenToDrawerList, but the result goes to the paying-out side.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += OpenFromDrawerListClosed;
            Controller.Action("Drawer", "DrawerListModal", null, sinks);
        }

        /// <summary>
        /// Method Called when Drawer panel is closed
        /// </summary>
        /// <param name="sender">sender object of sinks</param>
        /// <param name="e">Event Arguments</param>
        private void OpenFromDrawerListClosed(object sender, ViewResultEventArgs e)
        {
            var drawerListPanelModel = e.ViewResult.Model as DrawerListPanelViewModel;
            if (drawerListPanelModel != null)
            {
                // A null SelectedDrawer clears the paying-out side.
                FromCashDrawer = drawerListPanelModel.SelectedDrawer;
            }
        }
        #endregion

        #region Save Edit Data to Db

        /// <summary>
        /// Method Called to Add new Add remove cash item
        /// </summary>
        private void AddNewCashItem()
        {
            // Entries from an earlier attempt are dropped before the new ones are built.
            this.TransferList.Clear();
            // One transaction id links the two halves of a transfer, and it is also the key
            // PrintAddRemoveReport passes to the report.
            var transactionId = Guid.NewGuid();
            // The paying-out half is skipped when no drawer or the placeholder is chosen. Example:
            // From = placeholder, To = drawer A, Amount 50 yields a single entry adding 50 to A.
            if (this.FromCashDrawer != null && this.FromCashDrawer.Id != Guid.Empty)
            {
                var addRemoveCashInformationFrom = new AddRemoveCashInformation
                {
                    Id = Guid.NewGuid(),
                    DrawerId = this.FromCashDrawer.Id,
                    CashDrawerId = this.FromCashDrawer.CashDrawerId,
                    Amount = this.Amount,
                    IsAdded = false,
                    Payee = this.Payee,
                    AddRemoveReasonUdlvId = this.AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = transactionId,
                    UserId = FenlaRaPrincipal.CurrentUserId
                };
                this.TransferList.Add(addRemoveCashInformationFrom);
            }

            // The receiving half also gets a fresh entry id and the same amount, with IsAdded
            // true. Drawers A and B with 50 produce two entries of 50 that share one transaction
            // id.
            if (ToCashDrawer != null && this.ToCashDrawer.Id != Guid.Empty)
            {
                var addRemoveCashInformationTo = new AddRemoveCashInformation
                {
                    Id = Guid.NewGuid(),
                    DrawerId = this.ToCashDrawer.Id,
                    CashDrawerId = this.ToCashDrawer.CashDrawerId,
                    Amount = this.Amount,
                    IsAdded = true,
                    Payee = this.Payee,
                    AddRemoveReasonUdlvId = this.AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = transactionId,
                    UserId = FenlaRaPrincipal.CurrentUserId
                };
                this.TransferList.Add(addRemoveCashInformationTo);
            }

            // If both sides were skipped, TransferList is empty and Save returns without calling
            // the service.
            this.Save();
        }

        /// <summary>
        /// Method to save/update drawers in data base
        /// </summary>
        private void UpdateEditDrawer()
        {
            // Unlike AddNewCashItem, the entry ids come from the ForEdit properties and the
            // transaction id from TransactionId, both filled by EditDrawer. The existing records
            // are addressed this way, not new ones.
            this.TransferList.Clear();

            // Only a null check is made here, so a drawer chosen on each side yields two entries,
            // and the placeholder is not filtered out.
            if (this.FromCashDrawer != null)
            {
                var addRemoveCashInformationFrom = new AddRemoveCashInformation
                {
                    Id = this.FromCashDrawerIdForEdit,
                    CashDrawerId = this.FromCashDrawer.CashDrawerId,
                    Amount = this.Amount,
                    IsAdded = false,
                    Payee = this.Payee,
                    AddRemoveReasonUdlvId = this.AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = this.TransactionId,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    ReceiptNumber = this.FromCashDrawer.ReceiptNumber
                };
                this.TransferList.Add(addRemoveCashInformationFrom);
            }

            if (this.ToCashDrawer != null)
            {
                var addRemoveCashInformationTo = new AddRemoveCashInformation
                {
                    Id = this.ToCashDrawerIdForEdit,
                    CashDrawerId = this.ToCashDrawer.CashDrawerId,
                    Amount = this.Amount,
                    IsAdded = true,
                    Payee = this.Payee,
                    AddRemoveReasonUdlvId = this.AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = this.TransactionId,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    ReceiptNumber = this.ToCashDrawer.ReceiptNumber
                };
                this.TransferList.Add(addRemoveCashInformationTo);
            }

            this.Save();
        }

        /// <summary>
        /// Method called to delete from DB
        /// </summary>
        private void Delete()
        {
            // The list is cleared before the selection check, so an early return also leaves
            // TransferList empty.
            this.TransferList.Clear();
            var transactionId = Guid.NewGuid();

            // Without a selected history entry there is nothing to delete.
            if (SelectedAddRemoveCash == null)
            {
                return;
            }

            // This entry carries IsAdded true for the paying-out side and the next one IsAdded
            // false for the receiving side, the reverse of AddNewCashItem. CashDrawerId comes from
            // the ForEdit id set by EditDrawer.
            if (this.FromCashDrawer != null)
            {
                var addRemoveCashInformationFrom = new AddRemoveCashInformation
                {
                    Id = Guid.NewGuid(),
                    DrawerId = this.FromCashDrawer.Id,
                    CashDrawerId = this.FromCashDrawerIdForEdit,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    CurrentUser = FenlaRaPrincipal.CurrentUserName,
                    Amount = Amount,
                    IsAdded = true,
                    Payee = Payee,
                    AddRemoveReasonUdlvId = AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = transactionId
                };
                this.TransferList.Add(addRemoveCashInformationFrom);
            }

            if (this.ToCashDrawer != null)
            {
                var addRemoveCashInformationTo = new AddRemoveCashInformation
                {
                    Id = Guid.NewGuid(),
                    DrawerId = this.ToCashDrawer.Id,
                    CashDrawerId = this.ToCashDrawerIdForEdit,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    CurrentUser = FenlaRaPrincipal.CurrentUserName,
                    Amount = Amount,
                    IsAdded = false,
                    Payee = Payee,
                    AddRemoveReasonUdlvId = AddRemoveReasonUdlvId,
                    Date = DateTime.Now,
                    TransactionId = transactionId,
                };
                this.TransferList.Add(addRemoveCashInformationTo);
            }

            // Save(true) replaces the first entry's id with the selected history entry's id and
            // sends the list with IsDelete set.
            this.Save(true);
        }

        /// <summary>
        /// Method to save AddRemoveCash
        /// </summary>
        /// <param name="request">request representation</param>
        /// <returns>Response</returns>
        private static SaveAddRemoveCashResponse SaveAddRemoveCash(SaveAddRemoveCashRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveAddRemoveCash(request)) as SaveAddRemoveCashResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveAddRemoveCashResponse>();
            }

            return response;
        }

        /// <summary>
        /// Method to save drawers in data base
        /// </summary>
        private void Save(bool isDelete = false)
        {
            // The first entry supplies the transaction id for printing; an empty list means there
            // is nothing to send.
            var listItem = this.TransferList.FirstOrDefault();
            if (listItem == null)
            {
                return;
            }

            // Captured before the async call because the callback clears TransferList.
            var transactionId = listItem.TransactionId;

            if (isDelete)
            {
                // For a delete, the first entry is re-pointed at the selected history record's id.
                listItem.Id = this.SelectedAddRemoveCash.Id;
            }

            // The request is given the TransferList instance itself, so the list must not be
            // changed until the callback runs, which is where it is cleared.
            AsyncWorker.Execute(() => SaveAddRemoveCash(new SaveAddRemoveCashRequest { AddRemoveCash = this.TransferList, IsDelete = isDelete }), (SaveAddRemoveCashResponse response) =>
            {
                // Printing is attempted whether or not the save succeeded.
                this.PrintAddRemoveReport(transactionId);
                // The history is emptied on both outcomes; only the success branch refills it
                // through LoadItems.
                this.AddRemoveCashList.Clear();
                if (response.Success)
                {
                    // On success the form is reset, the history reloaded and the default Add/Edit
                    // actions restored, which also ends edit mode.
                    this.ResetView();
                    this.TransferList.Clear();
                    this.LoadItems();
                    this.LoadDefaultButtons();
                }
                else
                {
                    // On failure the screen keeps its current actions, so an edit in progress
                    // stays in edit mode.
                    this.TransferList.Clear();
                    MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                }
            }, this);
        }

        /// <summary>
        /// Method Called to Print AddRemove Report
        /// </summary>
        /// <param name="transactionId">transactionId object</param>
        private void PrintAddRemoveReport(Guid transactionId)
        {
            // Runs only when printing is switched on and a report id is configured; otherwise it
            // does nothing.
            if (ComputerSettings.AddRemoveIsPrint && ComputerSettings.AddRemoveCashReportId.HasValue)
            {
                var reportId = ComputerSettings.AddRemoveCashReportId.Value;
                var printer = ComputerSettings.AddRemovePrinter;

                // A missing printer name shows a message and skips the print.
                if (printer == null || string.IsNullOrEmpty(printer))
                {
                    MessageBoxHelper.Show("Printer configuration for ticket is invalid");
                    return;
                }

                var parameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel
                    {
                        // The report is filtered by the transaction id, so a transfer prints both
                        // of its entries on one report. The copy count is formatted with the
                        // invariant culture.
                        ParameterName = "AddRemoveCashId",
                        GuidValue = transactionId,
                        IsFilter = true,
                        ParameterType = ReportParameterControlTypes.Guid
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "Printer",
                        TextValue = printer,
                        Text1 = "scaleticket",
                        ParameterType = ReportParameterControlTypes.ReportData
                    },
                    new ReportParameterViewModel
                    {
                        ParameterName = "NumberPrintCopies",
                        TextValue = ComputerSettings.AddRemovePrintCopies.ToString(CultureInfo.InvariantCulture),
                        ParameterType = ReportParameterControlTypes.ReportData
                    }
                };

                // The assembled parameters, printer and copy count are passed with the configured
                // report id.
                Helper.PrintReportById(reportId, parameters, true);
            }
        }
        #endregion

        #region Setup Edit Screen Method

        /// <summary>
        /// Method to get add remove cash transaction
        /// </summary>
        /// <param name="request">request representation</param>
        /// <returns>Response</returns>
        private static GetAddRemoveCashTransactionResponse GetAddRemoveCashTransaction(GetAddRemoveCashTransactionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetAddRemoveCashTransaction(request)) as GetAddRemoveCashTransactionResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetAddRemoveCashTransactionResponse>();
            }

            return response;
        }

        /// <summary>
        /// Method to edit a drawer
        /// </summary>
        private void EditDrawer()
        {
            // Does nothing without a selected history entry.
            if (this.SelectedAddRemoveCash != null)
            {
                // The actions switch to edit mode at once, before the transaction has loaded.
                this.LoadEditButtons();
                // Loads every entry that shares the selected entry's transaction id, which is both
                // halves of a transfer.
                AsyncWorker.Execute(() => GetAddRemoveCashTransaction(new GetAddRemoveCashTransactionRequest { TrancasctionId = SelectedAddRemoveCash.TransactionId }), (GetAddRemoveCashTransactionResponse response) =>
                {
                    if (response.Success)
                    {
                        foreach (var cashList in response.AddRemoveCash)
                        {
                            var drawerListDataViewModel = new DrawerListDataViewModel();

                            // Only the selected entry is mapped onto this view model. This is how
                            // values such as Amount, Payee, the reason and TransactionId reach the
                            // form for UpdateEditDrawer.
                            if (cashList.Id == SelectedAddRemoveCash.Id)
                            {
                                Mapper.Map(cashList, this);
                            }

                            // An entry with IsAdded set fills the receiving side. Its Id, which is
                            // the entry id, is kept in ToCashDrawerIdForEdit so UpdateEditDrawer
                            // can address the same record.
                            if (cashList.IsAdded)
                            {
                                Mapper.Map(cashList, drawerListDataViewModel);
                                ToCashDrawer = drawerListDataViewModel;
                                ToCashDrawer.CashDrawerId = cashList.CashDrawerId;
                                this.ToCashDrawerIdForEdit = drawerListDataViewModel.Id;
                            }

                            // An entry without IsAdded fills the paying-out side in the same way.
                            // A single-sided move therefore leaves the other side as it was.
                            if (!cashList.IsAdded)
                            {
                                Mapper.Map(cashList, drawerListDataViewModel);
                                FromCashDrawer = drawerListDataViewModel;
                                FromCashDrawer.CashDrawerId = cashList.CashDrawerId;
                                this.FromCashDrawerIdForEdit = drawerListDataViewModel.Id;
                            }
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, string.Empty);
                    }
                }, this);
            }
        }

        /// <summary>
        /// Method Called to set edit buttons
        /// </summary>
        private void LoadEditButtons()
        {
            // The flag is cleared while editing and set back by LoadDefaultButtons.
            this.IsAddRemoveListBoxActive = false;
            this.Actions.Clear();

            // In edit mode, Save goes to UpdateEditDrawer instead of AddNewCashItem.
            this.Actions.Add(new ViewAction("Save", false, (a, o) => this.UpdateEditDrawer(), brushResourceKey: "CODE.Framework-Icon-Save"));
            this.Actions.Add(new ViewAction("Cancel", false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-Undo"));
            this.Actions.Add(new ViewAction("Delete", false, (a, o) => this.Delete(), brushResourceKey: "CODE.Framework-Icon-No"));
            this.Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        #endregion

        #region Cancel Method
        /// <summary>
        /// Method Called to Cancel from AddRemove
        /// </summary>
        public void Cancel()
        {
            // Asks for confirmation; the Yes and No captions come from the text list, and First
            // throws if either entry is missing.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yes).Text, TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.No).Text, MessageBoxButtons.YesNoCancel, CODE.Framework.Wpf.Mvvm.MessageBoxImages.Question, x =>
            {
                // Only Yes leaves edit mode; any other answer keeps the form as it is.
                if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    this.CancelImplementation();
                }
            });
        }

        /// <summary>
        /// Method called to implement cancel behind the scene
        /// </summary>
        private void CancelImplementation()
        {
            this.ResetView();
            this.LoadDefaultButtons();
        }

        /// <summary>
        /// Method called to load default ones
        /// </summary>
        private void LoadDefaultButtons()
        {
            // Restores normal mode: the flag is set, the actions are rebuilt as Add/Edit/Close,
            // and the form is cleared.
            this.IsAddRemoveListBoxActive = true;
            this.Actions.Clear();

            this.Actions.Add(new ViewAction("Add", false, (a, o) => this.AddNewCashItem(), brushResourceKey: "CODE.Framework-Icon-Add"));
            this.Actions.Add(new ViewAction("Edit", false, (a, o) => this.EditDrawer(), brushResourceKey: "CODE.Framework-Icon-Edit"));
            this.Actions.Add(new CloseCurrentViewAction(this, "Close"));

            this.ResetView();
        }
        #endregion
        /// <summary>
        /// Method called to reset the view
        /// </summary>
        public void ResetView()
        {
            // Clears the form. Both drawer selections become null rather than the placeholder, so
            // a save made straight after a reset has no drawer on either side.
            this.Amount = 0;
            this.Payee = string.Empty;
            this.ToCashDrawer = null;
            this.FromCashDrawer = null;
            this.SelectedAddRemoveCash = null;
            // Each reset assigns a new Id.
            this.Id = Guid.NewGuid();
        }
    }
}
