/*
 * Lists purchase orders, either for all customers or for one, fetched from the back-office service
 * in pages of 25, and offers add, edit and close actions. Construction loads the yard list,
 * limited to permitted yards when the computer setting asks for it, and lists all orders once the
 * yard list reports it has loaded. Two request paths share the page counter and the IsLoading
 * guard: ShowAll sends IsShowAll = true, while TriggerSearch first strips one-letter words from
 * the search text. NextPage repeats whichever path ran last, as recorded in _isShowAll.
 * SetPurchaseOrders maps each response into PurchaseOrderCollection, and closing an add or edit
 * view reloads the list from page 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Builds on SearchViewModel, whose SearchString, SelectedYardCollection and yard loading feed
    /// every request made here, and whose ShowAll, ShowAllParent and TriggerSearch this class
    /// overrides.
    /// </summary>
    public class PurchaseOrderListViewModel : SearchViewModel, IViewModelExtended
    {
        #region Constructor, initialization and destruction

        /// <summary>
        ///     Create an instance of PurchaseOrderListViewModel
        /// </summary>
        public PurchaseOrderListViewModel()
            : base(AutoCompleteType.PurchaseOrder)
        {
            InitializeComponents();
            LoadActions();

            // The first list of orders is only requested once the yard list has loaded, so the
            // request carries the yard selection. This call sets _isShowAll, so NextPage
            // continues listing all orders.
            YardCollectionLoadedEventHandler += (s, a) => ShowAll();
        }

        /// <summary>
        ///     Create an instance of PurchaseOrderListViewModel for a single customer
        /// </summary>
        public PurchaseOrderListViewModel(Guid customerId)
            : base(AutoCompleteType.PurchaseOrder)
        {
            InitializeComponents();
            LoadActions();
            // Set after InitializeComponents, which resets _requestCustomerId to Guid.Empty, and
            // before LoadCustomer, which reads it; in another order the lookup and every order
            // request would carry Guid.Empty instead of this customer.
            _requestCustomerId = customerId;
            LoadCustomer();

            YardCollectionLoadedEventHandler += (s, a) => ShowAll();
        }
        #endregion

        #region Public properties

        public String FilterDisplay
        {
            // First throws if the text options hold no Search entry; the colon is appended for use
            // as a label.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text + ": "; }
        }

        /// <summary>
        /// Both include flags are copied into every request, so a change only shows after the next
        /// listing, search or page.
        /// </summary>
        public Boolean IncludeFinished { get; set; }
        public string IncludeFinishedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeFinished).Text + "?"; }
        }

        public Boolean IncludeVoided { get; set; }
        public string IncludeVoidedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeVoided).Text + "?"; }
        }

        /// <summary>
        ///     Is true when the purchase order list is loading
        /// </summary>
        public Boolean IsLoading { get; set; }

        /// <summary>
        /// True after ShowAll, false after TriggerSearch; NextPage reads it to continue the same
        /// kind of listing.
        /// </summary>
        private Boolean _isShowAll;

        /// <summary>
        /// NextPageCommand
        /// </summary>
        public ViewActionLite NextPageCommand { get; set; }

        private ObservableCollection<PurchaseOrderListDataViewModel> _purchaseOrderCollection;

        /// <summary>
        ///     This is the collection of purchase orders that are displayed in the list view
        /// </summary>
        public ObservableCollection<PurchaseOrderListDataViewModel> PurchaseOrderCollection
        {
            get { return _purchaseOrderCollection; }
            set {
                // Raises change notification so a replaced collection rebinds; paging itself
                // clears and fills the existing collection instead of replacing it.
                _purchaseOrderCollection = value;
                NotifyChanged("PurchaseOrderCollection");
            }
        }

        private PurchaseOrderListDataViewModel _selectedPurchaseOrder;

        /// <summary>
        ///     The currently selected order in the list
        /// </summary>
        public PurchaseOrderListDataViewModel SelectedPurchaseOrder
        {
            get { return _selectedPurchaseOrder; }
            set {
                _selectedPurchaseOrder = value;
                NotifyChanged("SelectedPurchaseOrder");
                // Re-evaluates action availability, so Edit is enabled or disabled together with
                // the selection.
                InvalidateAllActions();
            }
        }

        public String ViewTitle {
            // Joins two localized texts with a space, e.g. "Purchase Orders" and "List" give
            // "Purchase Orders List".
            get { return Helper.GetTextOptionsText(TextBindingName.PurchaseOrders) + " " + Helper.GetTextOptionsText(TextBindingName.List); }
        }

        public bool IsCancel { get; set; }

        #endregion

        #region Private properties

        private static GetCustomerResponse GetManualCustomer(GetCustomerRequest request)
        {
            // When the call yields null or a response of another type, the result of
            // PopulateNullResponse is returned instead; callers here only read Success and the
            // payload.
            return new ServiceHelper().Call(service => service.GetCustomer(request)) as GetCustomerResponse ??
                   ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ??
                   ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        /// <summary>
        /// Initialize the components of the purchase order list view model
        /// </summary>
        private void InitializeComponents()
        {
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.PoBarcodeSearchHint);
            SearchHintText = "Purchase Order";
            _requestCustomerId = Guid.Empty;

            PurchaseOrderCollection = new ObservableCollection<PurchaseOrderListDataViewModel>();

            _limitedYardCollection = new ObservableCollection<YardListDataViewModel>();

            ShouldHideMultiYard = true;
            // With FilterCustomerSearchByYard set, yards come from the permission call into
            // _limitedYardCollection; otherwise LoadYardList runs.
            if (ComputerSettings.FilterCustomerSearchByYard)
            {
                LoadLimitedYardList();
            }
            else
            {
                LoadYardList();
            }
        }

        /// <summary>
        /// Loads the actions for the purchase order list view
        /// </summary>
        private void LoadActions()
        {
            // Goes through NextPage, which keeps the current page number instead of resetting it
            // to 1.
            NextPageCommand = new ViewActionLite(o => NextPage());

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewNoPane), false,
                (a, o) =>
                    {
                        // The customer id is passed only when the list is bound to a customer;
                        // otherwise the add action receives null. The cast gives null when the
                        // action returns anything other than a ViewResult, and then no refresh is
                        // wired.
                        var result =
                            Controller.Action("Customer", "PurchaseOrderAdd",
                                                _requestCustomerId != Guid.Empty
                                                    ? new { CustomerId = _requestCustomerId }
                                                    : null).Result as
                            ViewResult;
                        if (result != null)
                        {
                            result.ViewClosed += (s, e) => RefreshData();
                        }
                    },
                iconKey: "CODE.Framework-Icon-Add", runPriority: 10000));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditNoPane), false,
                (a, o) =>
                {
                    // Only reachable when SelectedPurchaseOrder is set, because the can-execute
                    // delegate below checks it.
                    var result =
                        Controller.Action("Customer", "PurchaseOrderEdit",
                                            new {Id = SelectedPurchaseOrder.Id, SelectedPurchaseOrder.CustomerId}).Result as ViewResult;
                    if (result != null)
                    {
                        result.ViewClosed += (s, e) => RefreshData();
                    }
                }, (a, o) => SelectedPurchaseOrder != null, 
                iconKey: "CODE.Framework-Icon-Edit", runPriority: 10000));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false,
                (a, o) => Controller.CloseViewForModel(this),
                iconKey: "CODE.Framework-Icon-ClosePane", runPriority: 10000));
        }

        private void LoadCustomer()
        {
            // Sets SkipSessionValidation on this lookup; a failed response is ignored and leaves
            // the customer panel in its default hidden state.
            AsyncWorker.Execute(() => GetManualCustomer(new GetCustomerRequest { Id = _requestCustomerId, SkipSessionValidation = true }),
                                response => {
                                    if (response.Success) SetCustomer(response.Customer);
                                }, this, ModelStatus.Loading);
        }

        private void SetCustomer(CustomerInformation customer)
        {
            // Shows the customer panel and maps the service customer into a new list view model
            // for it.
            ForcedCustomerVisibility = true;

            ForcedCustomer = new CustomerListDataViewModel();
            Mapper.Map(customer, ForcedCustomer);
            InvalidateAllActions();
        }

        /// <summary>
        /// Guid.Empty when the list covers all customers; only the customer constructor gives it
        /// another value.
        /// </summary>
        private Guid _requestCustomerId;

        private bool _forcedCustomerVisibility;
        private CustomerListDataViewModel _forcedCustomer;

        /// <summary>
        /// Next page to request, starting at 1; ShowAll and TriggerSearch reset it to 1, and
        /// SetPurchaseOrders advances it only when a page returned rows. Example: after pages 1 and
        /// 2 each return 25 rows, _page is 3; an empty page 3 leaves it at 3.
        /// </summary>
        private short _page = 1;
        private const short TAKE = 25;

        public CustomerListDataViewModel ForcedCustomer
        {
            get { return _forcedCustomer; }
            set { _forcedCustomer = value; NotifyChanged("ForcedCustomer"); }
        }

        public bool ForcedCustomerVisibility
        {
            get { return _forcedCustomerVisibility; }
            set { _forcedCustomerVisibility = value; NotifyChanged("ForcedCustomerVisibility"); }
        }

        /// <summary>
        /// Filled by LoadLimitedYardList with the yards the permission call returns.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _limitedYardCollection;
        public void LoadLimitedYardList()
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Duplicate yard ids collapse to their first entry, and
                                        // the rest are sorted by name; e.g. entries (A, North),
                                        // (A, North), (B, East) yield East then North.
                                        foreach (var yardListInformation in
                                            response.Yards.GroupBy(y => y.Id).Select(y => y.First()).OrderBy(y => y.Name))
                                        {
                                            var viewModel = new YardListDataViewModel();
                                            Mapper.Map(yardListInformation, viewModel);
                                            _limitedYardCollection.Add(viewModel);
                                        }
                                    }else
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this, ModelStatus.Loading);
        }

        private void NextPage()
        {
            // Continues whichever listing ran last without resetting _page, so the next block of
            // up to 25 rows is appended.
            if (_isShowAll)
            {
                ShowAll(false);
            }
            else
            {
                TriggerSearch(false);
            }
        }

        private void RefreshData()
        {
            // With search text present the search is re-run, otherwise all orders are listed; both
            // start again from page 1 and set _isShowAll to match.
            if (!String.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
            }
            else
            {
                ShowAll();
            }
        }

        /// <summary>
        /// Executes the purchase order search
        /// </summary>
        private static SearchPurchaseOrderResponse SearchPurchaseOrder(SearchPurchaseOrderRequest request)
        {
            return new ServiceHelper().Call(service => service.SearchPurchaseOrder(request)) as SearchPurchaseOrderResponse ??
                   ServiceHelper.PopulateNullResponse<SearchPurchaseOrderResponse>();
        }

        private void SetPurchaseOrders(IEnumerable<PurchaseOrderListInformation> purchaseOrders)
        {
            // On page 1 the list is replaced; on later pages rows are appended, and each page is
            // sorted by OrderNumber on its own, not merged with earlier pages.
            if (_page.Equals(1)) PurchaseOrderCollection.Clear();
            // The page only advances when rows came back, so a NextPage after an empty page asks
            // for the same page again.
            if (purchaseOrders.ToList().Any()) _page++;
            foreach (var purchaseOrder in purchaseOrders.OrderBy(c => c.OrderNumber))
            {
                var vm = new PurchaseOrderListDataViewModel();
                Mapper.Map(purchaseOrder, vm);
                PurchaseOrderCollection.Add(vm);
            }

            // Selection moves to the first row after every load, including appended pages.
            SelectedPurchaseOrder = PurchaseOrderCollection.FirstOrDefault();
            InvalidateAllActions();
        }

        /// <summary>
        ///     Run the search to list all purchase orders
        /// </summary>
        internal override void ShowAll()
        {
            // Recorded before the request so that NextPage keeps listing all orders.
            _isShowAll = true;
            ShowAll(true);
        }

        private void ShowAll(Boolean isPageReset)
        {
            if (isPageReset) _page = 1;
            ShowAllMethod();
        }

        private void ShowAllMethod()
        {
            // While a request is in flight, a new call returns without queuing anything; IsLoading
            // is cleared only in the response callback, after success or failure.
            if (IsLoading) return;
            IsLoading = true;
            // The request still carries SearchString and the yard selection; IsShowAll = true is
            // its only difference from the request built in TriggerSearchMethod.
            AsyncWorker.Execute(() =>
                                SearchPurchaseOrder(new SearchPurchaseOrderRequest
                                                    {
                                                        CustomerId = _requestCustomerId,
                                                        SearchText = SearchString,
                                                        Page = _page,
                                                        Take = TAKE,
                                                        IncludeFinished = IncludeFinished,
                                                        IncludeVoided = IncludeVoided, 
                                                        Yards = SelectedYardCollection.Select( yd => yd.Id ).ToList(),
                                                        IsShowAll = true
                                                    }),
                                response => {
                                    if (response.Success)
                                    {
                                        SetPurchaseOrders(response.Collection);
                                    }
                                    else
                                    {
                                        // Failures here show an error box, while a failed search
                                        // only posts a status message.
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                    }
                                    IsLoading = false;
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Left empty, so calls to ShowAllParent have no effect on this list.
        /// </summary>
        internal override void ShowAllParent() { }

        /// <summary>
        ///     Runs the purchase order search
        /// </summary>
        internal override void TriggerSearch()
        {
            // Recorded so that NextPage continues the search rather than the full listing.
            _isShowAll = false;
            TriggerSearch(true);
        }

        private void TriggerSearch(bool isPageReset)
        {
            if (isPageReset) _page = 1;
            TriggerSearchMethod();
        }

        private void TriggerSearchMethod()
        {
            if (IsLoading) return;
            IsLoading = true;
            // One-letter words are dropped, and if any were, SearchString is rewritten; e.g. "a
            // 1042 b" becomes "1042". If every word is dropped, SearchString becomes empty and the
            // request is still sent.
            var searchParts = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var validParts = searchParts.Where(t => t.Trim().Length > 1).ToArray();
            if (searchParts.Count != validParts.Length) SearchString = String.Join(" ", validParts);
            AsyncWorker.Execute(() =>
                                SearchPurchaseOrder(new SearchPurchaseOrderRequest
                                                    {
                                                        CustomerId = _requestCustomerId,
                                                        SearchText = SearchString,
                                                        Page = _page,
                                                        Take = TAKE,
                                                        IncludeFinished = IncludeFinished,
                                                        IncludeVoided = IncludeVoided,
                                                        Yards = SelectedYardCollection.Select(yd => yd.Id).ToList()
                                                    }),
                                response => {
                                    if (response.Success)
                                        SetPurchaseOrders(response.Collection);
                                    else
                                        StatusMessageHelper.Show(response.FailureInformation);
                                    // Cleared after both outcomes so the next listing, search or
                                    // page can run.
                                    IsLoading = false;
                                }, this, ModelStatus.Loading);
        }

        #endregion

    }
}
