/*
 * Drives a back-office screen that first finds a customer through a paged search and then
 * overrides that customer's reward points. While CustomerSearchVisibility is true the view is in
 * search mode; choosing a customer through CustomerSelectionChanged switches to edit mode, where
 * Back and Apply become available. Searches run on AsyncWorker, either as a text search
 * (TriggerSearch) or as an unfiltered listing (ShowAll), and _page and _isShowAll let NextPage
 * continue whichever query ran last. Apply first asks for confirmation, then sends an
 * OverrideRewardsRequest and writes the returned balance onto the customer that was selected.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using System;
using System.Windows;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    public class RewardsPointsEditViewModel : SearchViewModel
    {
        #region Declarations

        /// <summary>
        /// Page size sent as Take with every search request, paired with _page as the page number.
        /// </summary>
        private const short TAKE = 25;

        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions;

        private ObservableCollection<CustomerListDataViewModel> _customers;

        private DateTime _dateFrom;

        /// <summary>
        /// When true, disabled customers are dropped from each returned page on the client side,
        /// after the service has already applied Take, so a page can hold fewer than TAKE rows.
        /// </summary>
        private bool _isActiveOnly;

        /// <summary>
        /// Records whether the last reset query was ShowAll (true) or a text search (false), so
        /// NextPage fetches the next page of the same query.
        /// </summary>
        private bool _isShowAll;

        /// <summary>
        /// Page number for the next request: reset to 1 when a new query starts and increased by
        /// SetCustomers after each non-empty batch.
        /// </summary>
        private short _page;

        private CustomerListDataViewModel _selectedCustomer;

        private SearchCustomerDataModel _selectedSearchCustomer;

        private bool _showProgress;

        private decimal _startingAwardBalance;

        /// <summary>
        /// Mode flag: true shows the customer search, false shows the override editor for
        /// SelectedCustomer; Back and Apply are enabled only when it is false.
        /// </summary>
        private bool _customerSearchVisibility;

        #endregion

        #region Constructor/Destructor

        public RewardsPointsEditViewModel()
            : base(AutoCompleteType.Customer, false)
        {
            InitializeData();
            LoadActions();
        }        

        #endregion

        #region Public Properties

        public bool CustomerSearchVisibility
        {
            get
            {
                return _customerSearchVisibility;
            }
            set
            {
                _customerSearchVisibility = value;
                NotifyChanged("CustomerSearchVisibility");
            }
        }

        public ViewAction ApplyOverrideCommand { get; set; }

        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get
            {
                return _autoCompleteSuggestions;
            }
            set
            {
                _autoCompleteSuggestions = value;
                NotifyChanged("AutoCompleteSuggestions");
            }
        }

        public ObservableCollection<CustomerListDataViewModel> Customers
        {
            get { return _customers; }
            set
            {
                _customers = value;
                NotifyChanged("Customers");
            }
        }

        public DateTime DateFrom
        {
            get { return _dateFrom; }
            set
            {
                _dateFrom = value;
                NotifyChanged("DateFrom");
            }
        }

        /// <summary>
        /// Set while a search request is in flight and cleared in its callback on success or
        /// failure; it blocks ShowAll and next-page requests but not a new text search.
        /// </summary>
        public bool IsLoading { get; set; }

        public ViewActionLite NextPageCommand { get; set; }

        /// <summary>
        /// Derived from ShowProgress and has no setter, so ShowProgress raises this property's
        /// change notification as well.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get
            {
                return ShowProgress ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public CustomerListDataViewModel SelectedCustomer
        {
            get { return _selectedCustomer; }
            set
            {
                _selectedCustomer = value;
                NotifyChanged("SelectedCustomer");
            }
        }

        /// <summary>
        /// Picking an autocomplete entry appends its SuggestedPart to the typed text and starts a
        /// fresh search from page 1; setting null only stores the value and searches nothing.
        /// </summary>
        public SearchCustomerDataModel SelectedSearchCustomer
        {
            get
            {
                return _selectedSearchCustomer;
            }
            set
            {
                _selectedSearchCustomer = value;

                if (_selectedSearchCustomer == null)
                {
                    return;
                }

                if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString = SearchString + value.SuggestedPart;
                    // An empty property name tells WPF bindings that every property may have
                    // changed, so all bound values are read again.
                    NotifyChanged("");
                }

                TriggerSearch();
            }
        }

        public bool ShowProgress
        {
            get
            {
                return _showProgress;
            }
            set
            {
                _showProgress = value;
                NotifyChanged("ShowProgress");
                NotifyChanged("ProgressVisibility");
            }
        }

        public decimal StartingAwardBalance
        {
            get { return _startingAwardBalance; }
            set
            {
                _startingAwardBalance = value;
                NotifyChanged("StartingAwardBalance");
            }
        }

        /// <summary>
        /// The getter returns a fresh empty item on each read; only the setter matters, appending
        /// the suggestion to SearchString without starting a search.
        /// </summary>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            get
            {
                return new AutoCompleteSuggestionItem();
            }
            set
            {
                if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString = SearchString + value.SuggestedPart;
                    NotifyChanged("");
                }
            }
        }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.RewardPointsEdit);
            }
        }

        /// <summary>
        /// Runs only after the user answers Yes in ApplyChangeWarning. Without a selected customer
        /// it shows an error status and sends nothing.
        /// </summary>
        private void ApplyChange()
        {
            if (SelectedCustomer == null)
            {
                StatusMessageHelper.Show(@"Unable to override.  No customer is selected.", ApplicationStatus.Error);
                return;
            }

            // The request is built before the worker starts, so the toggle, date, customer and
            // balance are those in place when the user confirmed.
            var customer = SelectedCustomer;
            var request = new OverrideRewardsRequest
                    {
                        OverrideAllTickets = OverrideAllTickets,
                        DateFrom = DateFrom,
                        CustomerId = customer.Id,
                        StartingAwardBalance = StartingAwardBalance,
                        UserId = FenlaRaPrincipal.CurrentUserId
                    };
            AsyncWorker.Execute(
                () =>
                ApplyOverrideToCustomerExecute(request),
                response =>
                {
                    OverrideRewardsResponse localOverrideResponse = response;

                    if (localOverrideResponse.Success)
                    {
                        StatusMessageHelper.Show(@"Override of reward points was successful.", ApplicationStatus.Ready);
                        // The returned balance is written onto the instance that was selected when
                        // the user confirmed. The setter is never called, so the change is raised
                        // by hand for the bindings to refresh.
                        customer.AwardBalance = response.AwardBalance;
                        NotifyChanged("SelectedCustomer");
                    }
                    else
                    {
                        // On failure the customer's balance is left as it was and the service's
                        // failure text is shown.
                        Helpers.MessageBoxHelper.ShowError(localOverrideResponse.FailureInformation);
                    }
                });
        }

        /// <summary>
        /// Builds the confirmation text from the current settings: when OverrideAllTickets is false
        /// the DateFrom date is named as the starting point, otherwise no date appears. Only a Yes
        /// answer calls ApplyChange.
        /// </summary>
        private void ApplyChangeWarning()
        {
            Helpers.MessageBoxHelper.Show(
                "You are about to recalculate the selected customer's reward points " +
                (OverrideAllTickets ? string.Empty : "from " + DateFrom.ToShortDateString()) +
                " and override the customer's award balance. Do you want to continue?",
                "Override Reward Points",
                MessageBoxButtons.YesNo,
                MessageBoxImages.Question,
                result => { if (result.ModelMessageBox.Result == MessageBoxResults.Yes) ApplyChange(); });
        }

        /// <summary>
        /// When true, DateFrom is left out of the warning text, though the request still carries
        /// DateFrom alongside the flag.
        /// </summary>
        private bool _overrideAllTickets;
        public bool OverrideAllTickets
        {
            get
            {
                return _overrideAllTickets;
            }
            set
            {
                _overrideAllTickets = value;
                NotifyChanged("OverrideAllTickets");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts in search mode with empty collections, DateFrom set to the current local date and
        /// time, and a zero starting balance.
        /// </summary>
        private void InitializeData()
        {
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.SearchCustomers);
            SearchHintText = @"Customer";
            CustomerSearchVisibility = true;

            // Local members initializations
            Customers = new ObservableCollection<CustomerListDataViewModel>();
            AutoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();
            DateFrom = DateTime.Now;
            StartingAwardBalance = decimal.Zero;
        }

        private void LoadActions()
        {
            // Back and Apply share the canExecute !CustomerSearchVisibility, so they only work in
            // edit mode; Close has no condition and is always available.
            Actions.Add(
                new ViewAction(
                    Helper.GetTextOptionsText(TextBindingName.Back),
                    false,
                    (a, o) => BackToCustomerSearch(),
                    (a, o) => !CustomerSearchVisibility,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-Previous"));

            Actions.Add(
                new ViewAction(
                    Helper.GetTextOptionsText(TextBindingName.Apply),
                    false,
                    (a, o) => ApplyChangeWarning(),
                    (a, o) => !CustomerSearchVisibility,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-Sync"));

            Actions.Add(
                new ViewAction(
                    Helper.GetTextOptionsText(TextBindingName.Close),
                    false,
                    (a, o) => Controller.CloseViewForModel(this),
                    null,
                    string.Empty,
                    string.Empty,
                    string.Empty,
                    0,
                    false,
                    false,
                    ViewActionSignificance.Normal,
                    null,
                    "CODE.Framework-Icon-ClosePane"));

            // ChangeCustomer moves to edit mode only if SelectedCustomer is set; with no selection
            // the action does nothing.
            CustomerSelectionChanged = new ViewAction(
                Helper.GetTextOptionsText(TextBindingName.Change),
                false,
                (a, o) => ChangeCustomer());

            // Continues the last query without resetting _page.
            NextPageCommand = new ViewActionLite(o => NextPage());
        }

        /// <summary>
        /// Returns to search mode while keeping the current results and selection;
        /// InvalidateAllActions makes Back and Apply re-check their canExecute and become disabled.
        /// </summary>
        private void BackToCustomerSearch()
        {
            CustomerSearchVisibility = true;
            NotifyChanged("");
            InvalidateAllActions();
        }

        private void ChangeCustomer()
        {
            if (SelectedCustomer == null)
            {
                return;
            }

            // Switching modes changes the canExecute result of Back and Apply, so actions are
            // invalidated after the flag is set.
            CustomerSearchVisibility = false;
            NotifyChanged("");
            InvalidateAllActions();
        }

        public ViewAction CustomerSelectionChanged { get; set; }

        /// <summary>
        /// Example: after a text search loaded page 1 and moved _page to 2, NextPage calls
        /// TriggerSearch(false), which requests page 2 and appends it, unless a load is still
        /// running.
        /// </summary>
        private void NextPage()
        {
            if (_isShowAll)
            {
                ShowAll(false);
            }
            else
            {
                TriggerSearch(false);
            }
        }

        /// <summary>
        /// Runs on the worker; when the service result is null or not an OverrideRewardsResponse,
        /// the PopulateNullResponse result is returned instead so the callback has an object to
        /// read Success from.
        /// </summary>
        private static OverrideRewardsResponse ApplyOverrideToCustomerExecute(OverrideRewardsRequest search)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.OverrideRewards(search)) as OverrideRewardsResponse ?? (ServiceHelper.PopulateNullResponse<OverrideRewardsResponse>());
        }

        /// <summary>
        /// Same fallback pattern as the override call; both ShowAll and the text search go through
        /// it.
        /// </summary>
        private static SearchCustomersResponse SearchCustomers(SearchCustomersRequest search)
        {
            var serviceHelper = new ServiceHelper();
            return serviceHelper.Call<IBackOfficeService>(service => service.SearchCustomers(search)) as SearchCustomersResponse ?? (ServiceHelper.PopulateNullResponse<SearchCustomersResponse>());
        }

        /// <summary>
        /// Page 1 replaces the list and clears the selection; any later page is appended to what is
        /// already shown.
        /// </summary>
        private void SetCustomers(IEnumerable<CustomerListInformation> customers)
        {
            if (_page.Equals(1))
            {
                // If this is the first page, we reset the contents first...
                Customers.Clear();
                SelectedCustomer = null;
            }

            // We use a loop instead of Customers.AddRange since ListView control vertical scrollbar
            // does not update its bar size when using AddRange, but only when using Customer.Add
            var customerList = customers as IList<CustomerListInformation> ?? customers.ToList();
            // The filtered sequence is materialised once above so Any and the loop do not run the
            // filter twice. _page advances only when the batch is non-empty; an empty batch leaves
            // it unchanged, so a further NextPage asks for the same page again.
            if (customerList.Any())
            {
                _page++;
            }

            foreach (CustomerListInformation customer in customerList)
            {
                var customerViewModel = customer.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();

                // The currency code comes from the cached currency list; when the Id is not found,
                // CurrencyCode keeps whatever the conversion gave it.
                CurrencyInformation curInfo = CacheCurrencyRepository.Instance.Get(customerViewModel.CurrencyId);
                if (curInfo != null)
                {
                    customerViewModel.CurrencyCode = curInfo.Code;
                }

                Customers.Add(customerViewModel);
            }

            // Mapping runs over the whole collection, including rows added by earlier pages.
            var customerCollectionImageMapper = new CustomerCollectionImageMapper();
            customerCollectionImageMapper.Map(Customers);

            InvalidateAllActions();
        }

        private void ShowAll(bool isPageReset)
        {
            if (isPageReset)
            {
                _page = 1;
            }

            ShowAllMethod();
        }

        /// <summary>
        /// Starts an unfiltered listing from page 1 and marks it as the query NextPage continues.
        /// </summary>
        internal override void ShowAll()
        {
            _isShowAll = true;
            ShowAll(true);
        }

        private void ShowAllMethod()
        {
            // Unlike TriggerSearch, any in-flight load stops ShowAll, even a fresh one from page
            // 1.
            if (IsLoading)
            {
                return;
            }

            // The typed text is cleared because the listing ignores it; only IsShowAll, Page and
            // Take are sent, without yard or filter settings.
            SearchString = "";

            IsLoading = true;
            AsyncWorker.Execute(() => SearchCustomers(new SearchCustomersRequest { IsShowAll = true, Page = _page, Take = TAKE }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            IEnumerable<CustomerListInformation> customers =
                                                response.Collection.Where(
                                                    cust => (!_isActiveOnly || !cust.IsDisabled));
                                            SetCustomers(customers);
                                        }
                                        else
                                        {
                                            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                                        }

                                        IsLoading = false;
                                    }, this);
        }

        internal override void ShowAllParent()
        {
        }

        /// <summary>
        /// A reset search goes ahead even while a load is in progress, whereas a next-page request
        /// is dropped in that case.
        /// </summary>
        private void TriggerSearch(bool isPageReset)
        {
            if (!isPageReset && IsLoading)
            {
                return;
            }

            if (isPageReset)
            {
                _page = 1;
            }

            TriggerSearchMethod();
        }

        /// <summary>
        /// Starts a new text search from page 1 and makes text search the query NextPage continues.
        /// </summary>
        internal override void TriggerSearch()
        {
            _isShowAll = false;
            TriggerSearch(true);
        }

        private void TriggerSearchMethod()
        {
            // A blank or whitespace-only search sends nothing and leaves IsLoading and the current
            // list unchanged.
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }

            IsLoading = true;
            // Unlike ShowAll, the request carries the typed text, the Ids of the selected yards
            // and the chosen customer filter.
            AsyncWorker.Execute(() => SearchCustomers(new SearchCustomersRequest { SearchText = SearchString, Page = _page, Take = TAKE, YardIds = SelectedYardCollection.Select(y => y.Id).ToList(), SearchFilter = SelectedCustomerSearchFilter }),
                                response =>
                                    {
                                        if (response.Success)
                                        {
                                            IEnumerable<CustomerListInformation> customers =
                                                response.Collection.Where(
                                                    cust => (!_isActiveOnly || !cust.IsDisabled));
                                            SetCustomers(customers);
                                        }
                                        else
                                        {
                                            Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
                                        }

                                        IsLoading = false;
                                    }, this);
        }

        #endregion
    }
}
