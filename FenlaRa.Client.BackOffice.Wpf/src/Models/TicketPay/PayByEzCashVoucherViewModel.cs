/*
 * Lets the user search accounts-payable line items for EZCash voucher payment, group them by
 * pay-to customer, and print postcards for the selected ones. The constructor seeds state: the
 * current yard as the only selected yard, an "All" group, the AllDates quick date, the EZCash
 * payment method and a fresh session. The search command clears results and then queries either by
 * date range or by ticket range, passing the selected yards, group and currency. Both query paths
 * merge accepted and not-accepted items into one CustomerTicketsDataViewModel per PayToId. Print
 * gathers ticket head ids from the selected customer entries, asks how the barcode should be
 * rendered, and previews the "CustomerPostcard" report.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayByEzCashVoucherViewModel : CurrencyBaseViewModel
    {
        #region Private Fields

        /// <summary>
        /// Search results, one entry per pay-to customer. Search callbacks append to it and
        /// ClearAllImplementation empties it.
        /// </summary>
        private ObservableCollection<CustomerTicketsDataViewModel> _customerTicketsCollection;
        private DateTime _endDate;
        private string _endTicketNumber;
        private ObservableCollection<UserDefinedComboListViewModel> _groupList;
        private bool _isByTicket;
        private bool _isMultiYard;
        /// <summary>
        /// Customer entries picked in the view. Print reads ticket head ids only from this
        /// collection, not from the full results.
        /// </summary>
        private ObservableCollection<CustomerTicketsDataViewModel> _selectedCustomerTicketsCollection;
        /// <summary>
        /// Guid.Empty is the default and matches the "All" entry that SetAccountTypeCollection puts
        /// first in GroupList.
        /// </summary>
        private Guid _selectedGroupId;
        private QuickDate _selectedQuickDate;
        /// <summary>
        /// Starts with the current yard. Requests fall back to that yard only when the collection
        /// is empty.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _selectedYardCollection;
        private DateTime _startDate;
        private string _startTicketNumber;
        private string _totalVouchers;
        private ObservableCollection<YardListDataViewModel> _yardCollection;

        #endregion Private Fields

        #region Constructors

        public PayByEzCashVoucherViewModel()
        {
            // InitializeData runs first so the collections and session exist before LoadActions
            // builds commands that use them.
            InitializeData();
            LoadActions();
        }

        #endregion

        #region Public Properties

        public ViewAction ClearCommand { get; set; }
        public ViewAction CustomerLookupCommand { get; set; }

        public ObservableCollection<CustomerTicketsDataViewModel> CustomerTicketsCollection
        {
            get { return _customerTicketsCollection; }
            set
            {
                _customerTicketsCollection = value;
                NotifyChanged("CustomerTicketsCollection");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        public string EndTicketNumber
        {
            get { return _endTicketNumber; }
            set
            {
                _endTicketNumber = value;
                NotifyChanged("EndTicketNumber");
            }
        }

        public ViewAction GetYardCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> GroupList
        {
            get { return _groupList; }
            set
            {
                _groupList = value;
                NotifyChanged("GroupList");
            }
        }

        public bool IsByTicket
        {
            get { return _isByTicket; }
            set
            {
                _isByTicket = value;
                NotifyChanged("IsByTicket");
            }
        }

        public bool IsMultiYard
        {
            get { return _isMultiYard; }
            set
            {
                _isMultiYard = value;
                NotifyChanged("IsMultiYard");
            }
        }

        public PayByEzCashVoucherViewModelLabels Labels { get; set; }
        public ObservableCollection<QuickDate> QuickDates { get; set; }
        public ViewAction SearchCommand { get; set; }

        public ObservableCollection<CustomerTicketsDataViewModel> SelectedCustomerTicketsCollection
        {
            get { return _selectedCustomerTicketsCollection; }
            set
            {
                _selectedCustomerTicketsCollection = value;
                NotifyChanged("SelectedCustomerTicketsCollection");
            }
        }

        public Guid SelectedGroupId
        {
            get { return _selectedGroupId; }
            set
            {
                _selectedGroupId = value;
                NotifyChanged("SelectedGroupId");
            }
        }

        public PaymentMethodModel SelectedPaymentMethod { get; set; }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                // The value must not be null, because the setter marks it as selected on the
                // object itself.
                _selectedQuickDate.IsSelected = true;
                NotifyChanged("SelectedQuickDate");
            }
        }

        public ObservableCollection<YardListDataViewModel> SelectedYardCollection
        {
            get { return _selectedYardCollection; }
            set
            {
                _selectedYardCollection = value;
                NotifyChanged("SelectedYardCollection");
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

        public string StartTicketNumber
        {
            get { return _startTicketNumber; }
            set
            {
                _startTicketNumber = value;
                NotifyChanged("StartTicketNumber");
            }
        }

        public string TotalVouchers
        {
            get { return _totalVouchers; }
            set
            {
                _totalVouchers = value;
                NotifyChanged("TotalVouchers");
            }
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

        /// <summary>
        /// Computed from SelectedYardCollection with no backing field, so whatever replaces the
        /// selection must raise its change notification by hand, as GetYardResults does.
        /// </summary>
        public string YardListDisplay
        {
            get
            {
                var result = "";

                // One yard shows its name, several show the localized multiple-yards text, and an
                // empty selection shows an empty string.
                if (SelectedYardCollection.Count == 1) result = SelectedYardCollection[0].Name;
                else if (SelectedYardCollection.Count > 1) result = Helper.GetTextOptionsText(TextBindingName.MultipleYardsDisplayName);

                return result;
            }
        }

        #endregion Public Properties

        #region Private/Protected Methods

        /// <summary>
        /// Only the search results are cleared. Filters, yard selection and
        /// SelectedCustomerTicketsCollection keep their values.
        /// </summary>
        private void ClearAllImplementation()
        {
            CustomerTicketsCollection.Clear();
        }

        private void Close()
        {
            // The session's ItemIds are posted to the service for clearing before the view closes,
            // so that server-side session state for this model is released first.
            var request = new SaveTicketRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);

            Controller.CloseViewForModel(this);
        }

        private static GetApLineItemsByDateRangeResponse GetApLineItemsByDateRange(GetApLineItemsByDateRangeRequest request)
        {
            // A missing or mistyped reply is replaced with PopulateNullResponse, so callers can
            // test Success without checking for null.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetApLineItemsByDateRange(request)) as GetApLineItemsByDateRangeResponse ?? ServiceHelper.PopulateNullResponse<GetApLineItemsByDateRangeResponse>();
            return result;
        }

        private static GetApLineItemsByTicketRangeResponse GetApLineItemsByTicketRange(GetApLineItemsByTicketRangeRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetApLineItemsByTicketRange(request)) as GetApLineItemsByTicketRangeResponse ?? ServiceHelper.PopulateNullResponse<GetApLineItemsByTicketRangeResponse>();
            return result;
        }

        private void GetPayablesByDateRange()
        {
            // The first delegate builds and sends the request and the second consumes the
            // response. The results are appended rather than replaced, so they rely on
            // LoadPayablesByFilter having cleared the collection first.
            AsyncWorker.Execute(() =>
            {
                var apPayRequest = new GetApLineItemsByDateRangeRequest
                {
                    StartDate = StartDate,
                    EndDate = EndDate,
                    YardList = SelectedYardCollection.Any() ? SelectedYardCollection.ConvertListType<YardListDataViewModel, YardListInformation>() : new List<YardListInformation>() { new YardListInformation { Id = YardOptions.YardId } },
                    GroupId = SelectedGroupId,
                    CurrencyId = SelectedCurrency.Id,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this)
                };
                return GetApLineItemsByDateRange(apPayRequest);
            }, response =>
            {
                if (response.Success)
                {
                    SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                    // Accepted and not-accepted items are merged into one list. Approval is then
                    // recovered per item by checking NotAcceptedList membership.
                    var apLineItems = response.ApPayList.Concat(response.NotAcceptedList).ToList();

                    // Distinct keeps first-seen order. For example, items A(PayTo 1), B(PayTo 2),
                    // C(PayTo 1) produce two customer entries: customer 1 with A and C, then
                    // customer 2 with B.
                    foreach (var distinctCustomer in apLineItems.Select(x => x.PayToId).Distinct())
                    {
                        var apPayList = apLineItems.Where(x => x.PayToId == distinctCustomer).Select(apLineItem => new ApLineItemPayModel
                        {
                            Id = apLineItem.Id,
                            PayToId = apLineItem.PayToId,
                            TicketNumber = apLineItem.TicketNumber,
                            PaymentMethod = apLineItem.PaymentMethod,
                            PayAfterDate = apLineItem.PayAfterDate,
                            AmountDue = apLineItem.AmountDue,
                            AmountDueInAssignedCurrency = apLineItem.AmountDueInAssignedCurrency,
                            PayToCustomer = !string.IsNullOrEmpty(apLineItem.PayToCompany) ? apLineItem.PayToCompany : apLineItem.PayToName,
                            TicketHeadId = apLineItem.TicketHeadId,
                            YardName = apLineItem.YardName,
                            IsPayByCustomer = true,
                            DueDate = apLineItem.DueDate,
                            Parent = this,
                            Approved = !response.NotAcceptedList.Contains(apLineItem),
                            MailRequired = apLineItem.MailRequired
                        }).ToList();

                        CustomerTicketsCollection.Add(new CustomerTicketsDataViewModel
                        {
                            CustomerName = apPayList.FirstOrDefault().PayToCustomer,
                            ApLineItems = new ObservableCollection<ApLineItemPayModel>(apPayList)
                        });
                    }
                }
                else
                {
                    // On failure the results are cleared again and the error dialog is queued at
                    // ApplicationIdle priority.
                    ClearAllImplementation();
                    MessageBoxHelper.ShowError(response.FailureInformation, "GetApLineItemByDateRange Error", priority: DispatcherPriority.ApplicationIdle);
                }
            });
        }

        /// <summary>
        /// Mirrors GetPayablesByDateRange, but sends the ticket bounds that LoadPayablesByFilter
        /// parsed. Either bound may be -1 when that side was left blank.
        /// </summary>
        private void GetPayablesByTicketRange(long startTicketNumber, long endTicketNumber)
        {
            AsyncWorker.Execute(() =>
            {
                var apPayRequest = new GetApLineItemsByTicketRangeRequest
                {
                    StartTicketNumber = startTicketNumber,
                    EndTicketNumber = endTicketNumber,
                    YardList = SelectedYardCollection.Any() ? SelectedYardCollection.ConvertListType<YardListDataViewModel, YardListInformation>() : new List<YardListInformation>() { new YardListInformation { Id = YardOptions.YardId } },
                    GroupId = SelectedGroupId,
                    CurrencyId = SelectedCurrency.Id,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, null, this)
                };
                return GetApLineItemsByTicketRange(apPayRequest);
            }, response =>
            {
                if (response.Success)
                {
                    SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                    // The merging, grouping and Approved flag follow the same rules as the
                    // date-range search.
                    var apLineItems = response.ApPayList.Concat(response.NotAcceptedList).ToList();

                    foreach (var distinctCustomer in apLineItems.Select(x => x.PayToId).Distinct())
                    {
                        var apPayList = apLineItems.Where(x => x.PayToId == distinctCustomer).Select(apLineItem => new ApLineItemPayModel
                        {
                            Id = apLineItem.Id,
                            PayToId = apLineItem.PayToId,
                            TicketNumber = apLineItem.TicketNumber,
                            PaymentMethod = apLineItem.PaymentMethod,
                            PayAfterDate = apLineItem.PayAfterDate,
                            AmountDue = apLineItem.AmountDue,
                            AmountDueInAssignedCurrency = apLineItem.AmountDueInAssignedCurrency,
                            PayToCustomer = !string.IsNullOrEmpty(apLineItem.PayToCompany) ? apLineItem.PayToCompany : apLineItem.PayToName,
                            TicketHeadId = apLineItem.TicketHeadId,
                            YardName = apLineItem.YardName,
                            IsPayByCustomer = true,
                            DueDate = apLineItem.DueDate,
                            Parent = this,
                            Approved = !response.NotAcceptedList.Contains(apLineItem),
                            MailRequired = apLineItem.MailRequired
                        }).ToList();

                        CustomerTicketsCollection.Add(new CustomerTicketsDataViewModel
                        {
                            CustomerName = apPayList.FirstOrDefault().PayToCustomer,
                            ApLineItems = new ObservableCollection<ApLineItemPayModel>(apPayList)
                        });
                    }
                }
                else
                {
                    ClearAllImplementation();
                    MessageBoxHelper.ShowError(response.FailureInformation, "GetApLineItemByTicketRange Error", priority: DispatcherPriority.ApplicationIdle);
                }
            });
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // Like the other service wrappers, a null or mistyped reply becomes a populated
            // failure response.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private void GetYard()
        {
            // The sink's ViewClosed handler receives the lookup result after the multi-select yard
            // view closes.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetYardResults;

            // The current selection is passed as preselected only when it has yards. Otherwise the
            // lookup opens with no arguments.
            if (SelectedYardCollection.Any()) Controller.Action("Yard", "YardLookupMultiSelect", new { preselected = SelectedYardCollection }, sinks);
            else Controller.Action("Yard", "YardLookupMultiSelect", null, sinks);
        }

        private void GetYardResults(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as YardLookupMultiSelectViewModel;
            // A cancelled lookup, or a result whose model is not the multi-select yard model,
            // leaves the current selection unchanged.
            if (model == null || model.IsCancel) return;

            // The lookup's collection replaces the selection outright, followed by a notification
            // for the computed YardListDisplay.
            SelectedYardCollection = model.SelectedYards;
            NotifyChanged("YardListDisplay");
        }

        public override void HandleCurrencyChange(CurrencyModel currency)
        {
        }

        private void InitializeData()
        {
            // The collections are created before LoadCustomerGroups and LoadQuickDates, because
            // the group callback fills GroupList and the quick-date setup assigns
            // SelectedQuickDate.
            Labels = new PayByEzCashVoucherViewModelLabels();
            CustomerTicketsCollection = new ObservableCollection<CustomerTicketsDataViewModel>();
            SelectedCustomerTicketsCollection = new ObservableCollection<CustomerTicketsDataViewModel>();
            YardCollection = new ObservableCollection<YardListDataViewModel>();
            SelectedYardCollection = new ObservableCollection<YardListDataViewModel> { new YardListDataViewModel { Id = YardOptions.YardId, Name = YardOptions.YardDisplayName } };
            GroupList = new ObservableCollection<UserDefinedComboListViewModel>();
            SelectedGroupId = Guid.Empty;

            // A new ModelId identifies this screen's session. Both the search requests and Close
            // pass it through SessionHelper.
            CurrentSession = new CurrentSession { ModelId = Guid.NewGuid() };

            // The payment method is fixed to EZCash and nothing else in the shown code changes it.
            SelectedPaymentMethod = new PaymentMethodModel { PaymentMethod = PaymentMethod.EZCash };

            LoadModuleLicense();
            LoadQuickDates();
            LoadCustomerGroups();
        }

        private void LoadActions()
        {
            // Print and Close go into the view's Actions list. Search, Clear and yard lookup are
            // exposed as separate command properties for the view to bind.
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Print), false, (a, o) => Print(), icon: "CODE.Framework-Icon-Print"));
            Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Close(), icon: "CODE.Framework-Icon-ClosePane"));

            SearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Search), false, (a, o) => LoadPayablesByFilter(), icon: "CODE.Framework-Icon-Search");
            ClearCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Clear), false, (a, o) => ClearAllImplementation(), icon: "CODE.Framework-Icon-Redo");
            GetYardCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardNumber), false, (a, o) => GetYard());
        }

        private void LoadCustomerGroups()
        {
            AsyncWorker.Execute(() =>
            {
                // Requests the user-defined customer report groups. On success they fill GroupList
                // behind an "All" entry, and on failure GroupList stays empty.
                var request = new GetUserDefinedListValuesQuickInformationRequest
                {
                    UserDefined = UserDefinedType.CustomerReportGroups
                };
                return GetUserDefinedListValuesQuickInformation(request);
            }, response =>
            {
                if (response.Success) SetAccountTypeCollection(response.UserDefinedListValues);
            }, this);
        }

        private void LoadModuleLicense()
        {
            // IsMultiYard is true only when a MultiYard license entry exists and its HasLicense is
            // set. A missing entry gives false.
            var yardLocatorLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);
            IsMultiYard = yardLocatorLicense != null && yardLocatorLicense.HasLicense;
        }

        private void LoadPayablesByFilter()
        {
            // Results are cleared before either search path, because both paths append to
            // CustomerTicketsCollection.
            ClearAllImplementation();

            // Date mode ignores the ticket fields and sends StartDate and EndDate as they stand.
            if (!IsByTicket)
            {
                GetPayablesByDateRange();
                return;
            }

            // -1 marks a bound the user left blank and is sent as-is. For example, Start "100"
            // with End empty sends 100 and -1.
            long startTicketNumberLong = -1;
            long endTicketNumberLong = -1;

            // At least one ticket number is required. Each entered value must parse as a long, or
            // a status message is shown and no request is sent.
            if (string.IsNullOrEmpty(StartTicketNumber) && string.IsNullOrEmpty(EndTicketNumber))
            {
                StatusMessageHelper.Show("No start or end ticket number entered.");
                return;
            }

            if (string.IsNullOrEmpty(EndTicketNumber) && !string.IsNullOrEmpty(StartTicketNumber))
            {
                var startTicketNumberParsed = long.TryParse(StartTicketNumber, out startTicketNumberLong);
                if (!startTicketNumberParsed)
                {
                    StatusMessageHelper.Show("Start ticket number entered is not a number.");
                    return;
                }
            }
            else if (string.IsNullOrEmpty(StartTicketNumber) && !string.IsNullOrEmpty(EndTicketNumber))
            {
                var endTicketNumberParsed = long.TryParse(EndTicketNumber, out endTicketNumberLong);
                if (!endTicketNumberParsed)
                {
                    StatusMessageHelper.Show("End ticket number entered is not a number.");
                    return;
                }
            }
            else
            {
                // When both fields are filled, Start is checked first. So "abc" and "xyz" report
                // only the start error.
                var startTicketNumberParsed = long.TryParse(StartTicketNumber, out startTicketNumberLong);
                if (!startTicketNumberParsed)
                {
                    StatusMessageHelper.Show("Start ticket number entered is not a number.");
                    return;
                }

                var endTicketNumberParsed = long.TryParse(EndTicketNumber, out endTicketNumberLong);
                if (!endTicketNumberParsed)
                {
                    StatusMessageHelper.Show("End ticket number entered is not a number.");
                    return;
                }
            }

            GetPayablesByTicketRange(startTicketNumberLong, endTicketNumberLong);
        }

        private void LoadQuickDates()
        {
            // The default list is built with this view model as its context and converted to an
            // observable collection for binding.
            QuickDates = new QuickDate().GetDefaultList(this).ConvertToObservableType<QuickDate, QuickDate>();
            // Defaults to the AllDates entry. The SelectedQuickDate setter also marks that entry as
            // selected.
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.AllDates);
        }

        private void Print()
        {
            var ticketIds = new List<Guid>();
            // Ticket head ids are made distinct within each customer entry and then concatenated.
            // An empty selection yields an empty id list, which is still passed to the report.
            foreach (var apLineItems in SelectedCustomerTicketsCollection.Select(x => x.ApLineItems))
            {
                ticketIds.AddRange(apLineItems.Select(x => x.TicketHeadId).Distinct());
            }

            var actions = new List<IViewAction>
            {
                new MessageBoxViewAction("Ticket Number", isDefault: false, action: (a1, o1) => { if (!(a1 is MessageBoxViewAction)) return;
                    PrintByTicket = true;
                    PrintVouchersImplementation(ticketIds);
                }),
                new MessageBoxViewAction("Customer Number", isDefault: false, action: (a2, o2) => { if (!(a2 is MessageBoxViewAction)) return;
                    PrintByTicket = false;
                    PrintVouchersImplementation(ticketIds);
                }),
                new MessageBoxViewAction("Cancel", isDefault: false, action: (a3, o3) => { })
            };

            MessageBoxHelper.ShowQuestion("Print postcard's barcode as ticket number or customer number?", "Barcode Printing", actions: actions);
        }

        private void PrintVouchersImplementation(IEnumerable<Guid> theadIds)
        {
            // Each ticket head id becomes one option of the report's TicketHeadIds filter.
            var currentSelectedTheadIds = theadIds.Select(id => new ReportParameterOptionViewModel { GuidValue = id }).ToList();
            var customerPostcardReport = Helper.LoadInternalReport("CustomerPostcard");
            // The preview opens only when the internal report is found and has a non-empty
            // ReportId. Otherwise nothing is shown.
            if (customerPostcardReport != null && customerPostcardReport.ReportId != Guid.Empty)
            {
                var reportParameters = new List<ReportParameterViewModel>
                {
                    new ReportParameterViewModel { ParameterName = "TicketHeadIds", AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>(currentSelectedTheadIds), IsFilter = true, ParameterType = ReportParameterControlTypes.AddDelete },
                    new ReportParameterViewModel { ParameterName = "Yard", GuidValue = YardOptions.YardId, IsFilter = true, ParameterType = ReportParameterControlTypes.SingleSelectYard },
                    new ReportParameterViewModel { BoolValue = PrintByTicket, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckBox }
                };

                Helper.PreviewReportById(customerPostcardReport.ReportId, reportParameters);
            }
        }

        /// <summary>
        /// Set by the two barcode options in Print just before printing, and read once when the
        /// report parameters are built.
        /// </summary>
        public bool PrintByTicket { get; set; }

        private void SetAccountTypeCollection(IEnumerable<UserDefinedListValueQuickInformation> types)
        {
            // The list is rebuilt from scratch, with an "All" entry whose Id is Guid.Empty first
            // so that the default SelectedGroupId selects it. The service values follow in the
            // order received.
            GroupList.Clear();
            GroupList.Add(new UserDefinedComboListViewModel { Id = Guid.Empty, CodeValue = "All" });
            foreach (var type in types) GroupList.Add(new UserDefinedComboListViewModel { Id = type.Id, CodeValue = type.CodeValue });
        }

        private static UnlockTicketsResponse UnlockTickets(UnlockTicketsRequest request)
        {
            // A null or mistyped reply becomes a populated failure response, matching the other
            // wrappers.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTickets(request)) as UnlockTicketsResponse;
            return result ?? ServiceHelper.PopulateNullResponse<UnlockTicketsResponse>();
        }

        #endregion Private/Protected Methods
    }
}
