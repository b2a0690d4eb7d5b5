/*
 * Drives a paged customer list: at construction it loads customer groups into GroupList, then
 * fetches customers from the back-office service in pages of 40, either as an unfiltered show-all
 * listing or as a text search, both narrowed by the selected group and yards. Both modes share
 * _page and _isShowAll, so a fresh request resets to page 1 and replaces the list, while NextPage
 * repeats the last mode and appends. Service calls run through AsyncWorker, and every successful
 * result goes through SetCustomers. The Add and Edit views call RefreshData when they close.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using CODE.Framework.Wpf.Mvvm;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Client.BackOffice.Wpf.Repositories;
    using FenlaRa.Service.Contracts.BackOffice;

    public class CustomerListViewModel : SearchViewModel
    {
        private ObservableCollection<CustomerListDataViewModel> _customers = new ObservableCollection<CustomerListDataViewModel>();

        private ObservableCollection<UserDefinedComboListViewModel> _groupList = new ObservableCollection<UserDefinedComboListViewModel>();

        /// <summary>
        /// Page size sent as Take with every search request, in both modes.
        /// </summary>
        private const short TAKE = 40;

        /// <summary>
        /// One-based page number sent with the next request. It is reset to 1 for a new listing and
        /// advanced by SetCustomers only when a page returned rows, so after an empty page the next
        /// NextPage asks for the same page again.
        /// </summary>
        private short _page = 1;

        /// <summary>
        /// Records which mode filled the current list, so NextPage asks for the next page of a
        /// show-all listing or of a text search.
        /// </summary>
        private bool _isShowAll;

        private Guid? _selectedGroupId;

        public CustomerListViewModel()
            : base(AutoCompleteType.Customer, false)
        {
            Initialize();

            // Paging continues the last mode without resetting _page, so each call appends the
            // following page to Customers.
            this.NextPageCommand = new ViewActionLite(o => this.NextPage());
            this.Actions.Add(
            new ViewAction(
               Helper.GetTextOptionsText(TextBindingName.Add), 
               false, 
               (a, o) =>
               {
                   // Opens the Customer Add view and blocks on .Result. When a ViewResult comes
                   // back, the list reloads after that view closes, so the new customer appears.
                   var result = Controller.Action("Customer", "Add", null, null).Result as ViewResult;
                   if (result != null)
                   {
                       result.ViewClosed += (s, e) => this.RefreshData();
                   }
               }, 
               null, 
               string.Empty, 
               string.Empty, 
               string.Empty, 
               0, 
               false, 
               false, 
               ViewActionSignificance.Normal, 
               null, 
               "CODE.Framework-Icon-Add", 
               string.Empty, 
               string.Empty, 
               10000, 
               ' ', 
               Key.None, 
               ModifierKeys.None, 
               ' ', 
               false,
               false,
               string.Empty));
            this.Actions.Add(new CloseCurrentViewAction(this));
            // Kept as its own property rather than added to Actions, and it edits whatever
            // SelectedCustomer holds when invoked.
            this.EditCommand = new ViewAction(
               Helper.GetTextOptionsText(TextBindingName.Edit), 
               false, 
               (a, o) => this.EditCustomer(), 
               null, 
               string.Empty, 
               string.Empty, 
               string.Empty, 
               0, 
               false, 
               false, 
               ViewActionSignificance.Normal, 
               null, 
               string.Empty, 
               string.Empty, 
               string.Empty, 
               10000, 
               ' ', 
               Key.None, 
               ModifierKeys.None, 
               ' ', 
               false, 
               false, 
               string.Empty);
        }

        public ObservableCollection<CustomerListDataViewModel> Customers
        {
            get
            {
                return _customers;
            }
            set
            {
                _customers = value;
            }
        }

        public ViewAction EditCommand { get; set; }

        public ObservableCollection<UserDefinedComboListViewModel> GroupList
        {
            get
            {
                return _groupList;
            }
            set
            {
                _groupList = value;
            }
        }

        public ViewActionLite NextPageCommand { get; set; }

        public string SelectAccountTypeDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectGroup);
            }
        }

        public CustomerListDataViewModel SelectedCustomer { get; set; }

        public Guid? SelectedGroupId
        {
            get
            {
                return _selectedGroupId;
            }
            set
            {
                // Null is stored without any reload. Guid.Empty is the "All" entry added by
                // SetAccountTypeCollection and becomes null, so the request carries no group. Any
                // non-null value, "All" included, then forces a show-all reload from page 1 that
                // also clears SearchString.
                _selectedGroupId = value;
                if (!_selectedGroupId.HasValue)
                {
                    return;
                }

                if (_selectedGroupId.HasValue && _selectedGroupId == Guid.Empty)
                {
                    _selectedGroupId = null;
                }

                this._isShowAll = true;
                this.ShowAll(true);
            }
        }

        public AutoCompleteSuggestionItem SuggestionPicked
        {
            get
            {
                // The getter hands out a new empty item on each read, so the binding always sees a
                // blank pick. Only the setter matters.
                return new AutoCompleteSuggestionItem();
            }

            set
            {
                if (value == null || string.IsNullOrEmpty(value.SuggestedPart))
                {
                    return;
                }

                // Appends only the missing tail of the suggestion. For example, with SearchString
                // "jo" and an item whose TypedText is "jo" and Suggestion "john", SuggestedPart is
                // "hn", and SearchString becomes "john".
                this.SearchString += value.SuggestedPart;
                this.NotifyChanged("");
            }
        }

        internal override void ShowAll()
        {
            // Base-class entry point for a fresh show-all listing from page 1.
            this._isShowAll = true;
            this.ShowAll(true);
        }

        internal override void ShowAllParent()
        {
        }

        internal override void TriggerSearch()
        {
            // Base-class entry point for a fresh text search from page 1. Later NextPage calls
            // then stay in search mode.
            this._isShowAll = false;
            this.TriggerSearch(true);
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            // A null result, or one of another type, is replaced by PopulateNullResponse, so
            // callbacks can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private static SearchCustomersResponse SearchCustomers(SearchCustomersRequest request)
        {
            // Same null fallback as above, so the AsyncWorker callbacks always receive a response
            // object.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchCustomers(request)) as SearchCustomersResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SearchCustomersResponse>();
        }

        private void EditCustomer()
        {
            // Without a selection there is nothing to edit, which also covers an alert whose RefId
            // matched no listed customer.
            if (this.SelectedCustomer == null)
            {
                return;
            }

            // Passes the customer Id to the Edit view and, like Add, reloads the list after that
            // view closes.
            var result = Controller.Action("Customer", "Edit", new ActionParameter<Guid>(this.SelectedCustomer.Id), null).Result as ViewResult;
            if (result != null)
            {
                result.ViewClosed += (s, e) => this.RefreshData();
            }
        }

        private void Initialize()
        {
            // Yard filtering in the UI is hidden unless the machine setting enables filtering
            // customer search by yard.
            this.ShouldHideMultiYard = !ComputerSettings.FilterCustomerSearchByYard;
            this.LoadCustomerGroups();
        }

        private void LoadCustomerGroups()
        {
            // Runs the group lookup in the background. On failure GroupList stays empty, with no
            // message shown.
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest() { UserDefined = UserDefinedType.CustomerGroup }), 
                (GetUserDefinedListValuesQuickInformationResponse response) =>
                {
                    if (response.Success)
                    {
                        this.SetAccountTypeCollection(response.UserDefinedListValues);
                    }
                }, 
                this);
        }

        private void NextPage()
        {
            // Continues the mode that produced the current list, passing false so _page keeps the
            // value SetCustomers advanced it to.
            if (this._isShowAll)
            {
                this.ShowAll(false);
                return;
            }

            this.TriggerSearch(false);
        }

        private void OnCustomerAlert(object sender, AlertEventArgs e)
        {
            // Only View alerts are handled. They select the customer whose Id equals RefId and
            // open it for editing, and any other alert type is ignored.
            switch (e.AlertType)
            {
                case AlertType.View:
                    {
                        this.SelectedCustomer = this.Customers.FirstOrDefault(c => c.Id == e.RefId);
                        this.EditCustomer();
                        break;
                    }
            }
        }

        private void SetAccountTypeCollection(IEnumerable<UserDefinedListValueQuickInformation> types)
        {
            // The "All" entry is added first with Guid.Empty, which the SelectedGroupId setter
            // turns back into a null group filter.
            this.GroupList.Add(new UserDefinedComboListViewModel { Id = Guid.Empty, CodeValue = "All" });
            foreach (UserDefinedListValueQuickInformation t in types)
            {
                this.GroupList.Add(new UserDefinedComboListViewModel { Id = t.Id, CodeValue = t.CodeValue });
            }
        }

        private void SetCustomers(IEnumerable<CustomerListInformation> customers)
        {
            // Page 1 means a new listing, so old rows are dropped. Later pages are appended.
            if (this._page.Equals(1))
            {
                this.Customers.Clear();
            }

            // The sequence is materialised once, so Any and the loop do not enumerate it twice.
            IList<CustomerListInformation> list = customers as IList<CustomerListInformation> ?? customers.ToList();

            if (list.Any())
            {
                // Advances only when rows arrived. For example, if page 1 returns 40 rows, _page
                // becomes 2 and NextPage requests page 2. If page 2 is empty, _page stays 2.
                this._page++;
            }

            foreach (CustomerListInformation c in list)
            {
                CustomerListDataViewModel customer = c.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();

                // The currency code comes from the cached currency list. If the Id is not found
                // there, CurrencyCode keeps whatever the conversion produced.
                CurrencyInformation currrencyOut = CacheCurrencyRepository.Instance.Get(customer.CurrencyId);
                if (currrencyOut != null)
                {
                    customer.CurrencyCode = currrencyOut.Code;
                }

                // Each row's Alert event routes to OnCustomerAlert, which can open that customer
                // for editing.
                customer.Alert += this.OnCustomerAlert;
                this.Customers.Add(customer);
            }

            var imageMapper = new CustomerCollectionImageMapper();
            // The mapper is given the whole collection, including rows from earlier pages, not
            // only the new ones.
            imageMapper.Map(this.Customers);

            // The collection changed, so command availability is re-evaluated.
            this.InvalidateAllActions();
        }

        private void ShowAll(bool isPageReset)
        {
            if (isPageReset)
            {
                this._page = 1;
            }

            this.ShowAllMethod();
        }

        private void ShowAllMethod()
        {
            // A show-all listing ignores typed text, so the box is cleared to match what is shown.
            this.SearchString = string.Empty;
            AsyncWorker.Execute(
                () =>
                { 
                    var request = new SearchCustomersRequest();
                    // The worker lambda reads _page and SelectedGroupId when it runs, not when
                    // ShowAllMethod was called.
                    request.Page = this._page;
                    request.Take = TAKE;
                    request.IsShowAll = true;
                    // Marked as a show-all request filtered by group. A null GroupId stands for
                    // "All".
                    request.IsByGroup = true;
                    request.GroupId = this.SelectedGroupId;
                    // Yard filter taken from the base class's selected yards, as in the search
                    // path.
                    request.YardIds = this.SelectedYardCollection.Select(yd => yd.Id).ToList();
                    return SearchCustomers(request);
                }, 
                (SearchCustomersResponse response) =>
                {
                    if (response.Success)
                    {
                        this.SetCustomers(response.Collection);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, 
                this);
        }

        private void TriggerSearch(bool isPageReset)
        {
            if (isPageReset)
            {
                this._page = 1;
            }

            this.TriggerSearchMethod();
        }

        private void TriggerSearchMethod()
        {
            // Blank or whitespace-only text does nothing, and the current list is left as it is.
            if (string.IsNullOrEmpty(this.SearchString.Trim()))
            {
                return;
            }

            // Single-character words are stripped first. If nothing remains, as with "a b", no
            // request is sent.
            this.ValidateSearchString();
            if (this.SearchString.Length == 0)
                return;
            AsyncWorker.Execute(
                () =>
                {
                    var request = new SearchCustomersRequest();
                    request.Page = this._page;
                    request.Take = TAKE;
                    request.SearchText = this.SearchString;
                    request.IsByGroup = true;
                    request.GroupId = this.SelectedGroupId;
                    request.YardIds = this.SelectedYardCollection.Select(yd => yd.Id).ToList();
                    // Unlike show-all, this path sends the search text and the chosen search
                    // filter.
                    request.SearchFilter = this.SelectedCustomerSearchFilter;
                    return SearchCustomers(request); 
                }, 
                (SearchCustomersResponse response) =>
                {
                    if (response.Success)
                    {
                        this.SetCustomers(response.Collection);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, 
                this);
        }

        private void ValidateSearchString()
        {
            // Splits on spaces and drops empty entries, then keeps only words longer than one
            // character. For example, "j smith" becomes "smith" and the user is notified.
            var words = this.SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var filteredWords = words.Where(t => t.Trim().Length > 1).ToArray();

            // The text is rewritten only when a word was dropped, so extra spaces alone leave
            // SearchString unchanged.
            if (words.Count != filteredWords.Length)
            {
                this.SearchString = string.Join(" ", filteredWords);
                Controller.Notification("Single letters will be ignored in the search", string.Empty, string.Empty);
            }
        }
    }
}
