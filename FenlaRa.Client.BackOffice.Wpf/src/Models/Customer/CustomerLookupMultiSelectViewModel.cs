/*
 * Drives a multi-select customer lookup dialog. It loads customers page by page from the
 * back-office service, either by search text or as a show-all listing, and gathers them into
 * Customers. A separate SelectedCustomers collection holds the user's picks, which the Done action
 * confirms by setting Success and closing the view. TriggerSearch and ShowAll start a fresh load
 * at page 1 and record the mode, and NextPage repeats that mode for the following page. Every
 * service response is handled in an async callback that feeds SetCustomers, while IsLoading stops
 * search and show-all requests from overlapping.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer {

   public class CustomerLookupMultiSelectViewModel : SearchViewModel, IViewModelExtended {

      #region properties

      /// <summary>
      /// Records whether the last fresh load was a show-all (true) or a text search (false), so
      /// NextPage asks for the next page of the same kind.
      /// </summary>
      private bool _isShowAll;

      public ViewActionLite NextPageCommand { get; set; }

      public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

      public bool Success { get; set; }

      public bool IsCancel { get; set; }

      public ViewAction SelectCommand { get; set; }

      /// <summary>
      /// Page size sent as Take with every search request, together with _page.
      /// </summary>
      private const short TAKE = 40;

      private int _customerPages;
      private bool _isActiveOnly;
      /// <summary>
      /// Page number to request next, starting at 1. It is reset to 1 on a fresh search and is
      /// raised in SetCustomers only when a response has rows, so after an empty page NextPage asks
      /// for the same page again.
      /// </summary>
      private short _page = 1;

      private ObservableCollection<CustomerListDataViewModel> _customers = new ObservableCollection<CustomerListDataViewModel>();

      public ObservableCollection<CustomerListDataViewModel> Customers {
         get { return _customers; }
         set { _customers = value; }
      }

      private ObservableCollection<CustomerListDataViewModel> _selectedCustomers = new ObservableCollection<CustomerListDataViewModel>();

      public ObservableCollection<CustomerListDataViewModel> SelectedCustomers {
         get { return _selectedCustomers; }
         set { _selectedCustomers = value; }
      }

      private SearchCustomerDataModel _selectedSearchCustomer;

      public SearchCustomerDataModel SelectedSearchCustomer {
         get { return _selectedSearchCustomer; }
         // A null value returns before any search. A non-empty SuggestedPart is appended to
         // SearchString, and NotifyChanged("") raises change for every property. In both non-null
         // cases TriggerSearch then starts again at page 1.
         set {
            _selectedSearchCustomer = value;

            if (_selectedSearchCustomer == null)
               return;

            if (value != null && !string.IsNullOrEmpty(value.SuggestedPart)) {
               SearchString += value.SuggestedPart;
               NotifyChanged("");
            }

            TriggerSearch();
         }
      }

      private bool _showProgress;

      /// <summary>
      /// Derived from ShowProgress, whose setter raises change for this property as well so bound
      /// controls update.
      /// </summary>
      public Visibility ProgressVisibility {
         get {
            if (!ShowProgress)
               return Visibility.Collapsed;

            return Visibility.Visible;
         }
      }

      public bool ShowProgress {
         get { return _showProgress; }
         set {
            _showProgress = value;
            NotifyChanged("ShowProgress");
            NotifyChanged("ProgressVisibility");
         }
      }

      /// <summary>
      /// The getter returns a new empty item on each read. Unlike SelectedSearchCustomer, the
      /// setter only extends SearchString and starts no search.
      /// </summary>
      public AutoCompleteSuggestionItem SuggestionPicked {
         get { return new AutoCompleteSuggestionItem(); }
         set {
            if (value != null && !string.IsNullOrEmpty(value.SuggestedPart)) {
               SearchString += value.SuggestedPart;
               NotifyChanged("");
            }
         }
      }

      private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions =
         new ObservableCollection<AutoCompleteSuggestionItem>();

      public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions {
         get { return _autoCompleteSuggestions; }
         set { _autoCompleteSuggestions = value; }
      }

      #endregion properties

      #region construct

      /// <summary>
      /// availableOptions, when it has entries, names customers to load and preselect. isActiveOnly
      /// is stored in _isActiveOnly.
      /// </summary>
      public CustomerLookupMultiSelectViewModel(bool isActiveOnly, ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
         : base(AutoCompleteType.Customer, false) {
         NextPageCommand = new ViewActionLite(o => NextPage());
         ShouldHideMultiYard = !ComputerSettings.FilterCustomerSearchByYard;
         AvailableOptions = availableOptions;
         _isActiveOnly = isActiveOnly;

         // all the actions
         Actions.Add(
             new ViewAction(Helper.GetTextOptionsText(TextBindingName.Common_New),
                 action: (a, o) => {

                    // Refreshes after the Add view closes. If the action result is not a
                    // ViewResult, no handler is attached and no refresh follows.
                    var result = Controller.Action("Customer", "Add").Result as ViewResult;
                    if (result != null) {
                       result.ViewClosed += (s, e) => {
                          RefreshData();
                       };
                    }
                 },
                 icon: "CODE.Framework-Icon-Add",
                 displaySequence: 10000
             )
         );

         Actions.Add(
             new ViewAction("Select All",
                 action: (a, o) => {

                    SelectAllCustomers();

                 },
                 icon: "CODE.Framework-Icon-SelectAll",
                 displaySequence: 10000
             )
         );

         Actions.Add(
             new ViewAction(Helper.GetTextOptionsText(TextBindingName.Common_Clear),
                 action: (a, o) => {

                    ClearSelectedItems();

                 },
                 displaySequence: 10000
             )
         );

         Actions.Add(
             new ViewAction("Done",
                 action: (a, o) => {

                    SelectItems();
                 },
                 displaySequence: 10000
             )
         );

         Actions.Add(
             new ViewAction("Cancel",
                 action: (a, o) => {

                    // call on the cancel method
                    this.Cancel();
                 },
                 displaySequence: 10000
             )
         );

         // Runs after AvailableOptions is assigned, because it reads it to decide whether a lookup
         // by id is needed at all.
         LoadSelectedCustomers();

      }

      /// <summary>
      /// Chains with no options, so LoadSelectedCustomers sends nothing and only the preselected
      /// ids seed the list and the selection.
      /// </summary>
      public CustomerLookupMultiSelectViewModel(IEnumerable<CustomerListDataViewModel> preSelected)
         : this(false, null) {

         LoadPreSelectedCustomers(preSelected);
      }

      #endregion construct

      #region servicehelpers

      /// <summary>
      /// A null result, or a result of another type that the as cast turns into null, is replaced
      /// by ServiceHelper.PopulateNullResponse rather than returned as null.
      /// </summary>
      private static SearchCustomersResponse SearchCustomers(SearchCustomersRequest request) {

         SearchCustomersResponse _response =
             new ServiceHelper().Call<IBackOfficeService>(
                 service => service.SearchCustomers(request)) as SearchCustomersResponse;

         if (_response == null) {
            _response = ServiceHelper.PopulateNullResponse<SearchCustomersResponse>();
         }

         return _response;
      }

      /// <summary>
      /// Follows the same null-replacement pattern as SearchCustomers, for the lookup by ids.
      /// </summary>
      private static GetCustomerListByIdsResponse GetCustomerListByIds(GetCustomerListByIdsRequest request) {

         GetCustomerListByIdsResponse _response =
             new ServiceHelper().Call<IBackOfficeService>(
                     service => service.GetCustomerListByIds(request)) as GetCustomerListByIdsResponse;

         if (_response == null) {
            _response = ServiceHelper.PopulateNullResponse<GetCustomerListByIdsResponse>();
         }

         return _response;
      }

      #endregion servicehelpers

      private void ClearSelectedItems() {
         if (SelectedCustomers == null)
            return;

         SelectedCustomers.Clear();
      }

      /// <summary>
      /// Does not reset _page, because the previous page with rows has already advanced it in
      /// SetCustomers.
      /// </summary>
      private void NextPage() {
         if (_isShowAll) {
            ShowAll(false);
            return;
         }

         TriggerSearch(false);
      }

      private void ShowAll(bool isPageReset) {
         if (isPageReset) {
            _page = 1;
         }

         ShowAllMethod();
      }

      /// <summary>
      /// Sets the mode before loading so that later NextPage calls continue the show-all listing.
      /// </summary>
      internal override void ShowAll() {
         _isShowAll = true;
         ShowAll(true);
      }

      private void TriggerSearch(bool isPageReset) {
         if (isPageReset) {
            _page = 1;
         }

         TriggerSearchMethod();
      }

      /// <summary>
      /// Clears the show-all mode so that NextPage continues the text search.
      /// </summary>
      internal override void TriggerSearch() {
         _isShowAll = false;
         TriggerSearch(true);
      }

      internal override void ShowAllParent() {
      }

      /// <summary>
      /// Merges one page of results into Customers while keeping the user's selection. On page 1
      /// the list is rebuilt with the selected customers first. Incoming rows whose id is already
      /// selected, or already listed from an earlier page, are skipped. Example: on page 1 with A
      /// selected and a response of A, B, C, Customers becomes A, B, C, A stays selected, and _page
      /// becomes 2.
      /// </summary>
      private void SetCustomers(IEnumerable<CustomerListInformation> customers) {
         // lets save off the currently selected guys and add them back in after
         var _selectedCustomers = new List<CustomerListDataViewModel>();
         // A new CustomerListDataViewModel is created for each selected customer, and Mapper.Map
         // is applied to it from that customer before the collections are cleared.
         foreach (var _customer in SelectedCustomers) {
            var _selectedCustomerView = new CustomerListDataViewModel();
            Mapper.Map(_customer, _selectedCustomerView);
            _selectedCustomers.Add(_selectedCustomerView);
         }

         if (_page == 1) {
            Customers.Clear();
            SelectedCustomers.Clear();
            foreach (var _customer in _selectedCustomers) {
               Customers.Add(_customer);
               // SelectedCustomers is cleared first, so after this step the collection holds
               // only the new instance of each selected customer.
               SelectedCustomers.Add(_customer);
            }
         }

         IList<CustomerListInformation> _customersList = customers as IList<CustomerListInformation> ?? customers.ToList();
         // Deferred query over SelectedCustomers, evaluated for each incoming row in the filter
         // below.
         var selectedIds = SelectedCustomers.Select(c => c.Id);
         // Only a non-empty page advances _page, so an empty reply leaves the page number
         // unchanged.
         if (_customersList.Any()) {
            _page++;
         }

         foreach (var _customer in _customersList.Where(c => !selectedIds.Contains(c.Id))) {
            // Each new row gets a CurrencyCode from the cached currency matching its CurrencyId;
            // it is left unset when the cache has no match.
            CustomerListDataViewModel _datagridCustomer = _customer.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
            var _currency = CacheCurrencyRepository.Instance.Get(_datagridCustomer.CurrencyId);
            if (_currency != null) {
               _datagridCustomer.CurrencyCode = _currency.Code;
            }

            if (Customers.FirstOrDefault(c => c.Id == _customer.Id) == null) {
               Customers.Add(_datagridCustomer);
            }
         }

         // The image mapper is run over the whole collection on every page, not only over the rows
         // just added.
         CustomerCollectionImageMapper _mapper = new CustomerCollectionImageMapper();
         _mapper.Map(Customers);

         // Re-evaluates the actions, since the loaded and selected rows have changed.
         InvalidateAllActions();
      }

      public bool IsLoading { get; set; }

      /// <summary>
      /// Returns without any request when the trimmed text is empty or a load is already running.
      /// IsLoading is cleared in the completion callback after success or failure, and the request
      /// carries the current _page, the selected yard ids and the search filter.
      /// </summary>
      private void TriggerSearchMethod() {
         if (string.IsNullOrEmpty(SearchString.Trim()) || IsLoading)
            return;

         IsLoading = true;
         AsyncWorker.Execute(() => {
            var searchCustomerRequest = new SearchCustomersRequest {
               SearchText = SearchString,
               Page = _page,
               Take = TAKE,
               YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
               SearchFilter = SelectedCustomerSearchFilter
            };

            return SearchCustomers(searchCustomerRequest);
         },
              response => {
                 if (response.Success) {
                    SetCustomers(response.Collection);
                 } else {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                 }

                 IsLoading = false;
              });
      }

      /// <summary>
      /// Clears SearchString and sends IsShowAll with the yard ids but no search filter. Apart from
      /// that it shares the IsLoading guard and result handling of TriggerSearchMethod.
      /// </summary>
      private void ShowAllMethod() {
         if (IsLoading)
            return;

         SearchString = "";
         IsLoading = true;
         AsyncWorker.Execute(() => {
            var searchCustomerRequest = new SearchCustomersRequest {
               IsShowAll = true,
               Page = _page,
               Take = TAKE,
               YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
            };

            return SearchCustomers(searchCustomerRequest);
         },
              response => {
                 if (response.Success) {
                    SetCustomers(response.Collection);
                 } else {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                 }
                 IsLoading = false;
              });
      }

      /// <summary>
      /// Success is set before the view is closed.
      /// </summary>
      private void SelectItems() {
         Success = true;
         Controller.CloseViewForModel(this);
      }

      /// <summary>
      /// Adds only the customers loaded so far, not pages that have not yet been fetched.
      /// </summary>
      private void SelectAllCustomers() {
         foreach (var _customer in Customers) {
            SelectedCustomers.Add(_customer);
         }
      }

      /// <summary>
      /// Runs during construction, when _page is still 1, so SetCustomers replaces the list with
      /// the customers returned for the option GuidValues. Those customers are then selected. This
      /// path does not set IsLoading.
      /// </summary>
      private void LoadSelectedCustomers() {
         if (AvailableOptions != null && AvailableOptions.Any()) {
            AsyncWorker.Execute(() => {
               var request = new GetCustomerListByIdsRequest {
                  CustomerIds = AvailableOptions.Select(ao => ao.GuidValue).ToList()
               };
               return GetCustomerListByIds(request);
            },
                response => {
                   if (response.Success) {
                      SetCustomers(response.CustomersInformation);
                      SelectCustomersFromAvailableOptions();
                   } else {
                      MessageBoxHelper.ShowError(response.FailureInformation);
                   }
                },
                this);
         }
      }

      /// <summary>
      /// Selects the listed customer matching each option id, skipping ids that are not in
      /// Customers or are already selected.
      /// </summary>
      private void SelectCustomersFromAvailableOptions() {
         if (AvailableOptions != null && AvailableOptions.Any()) {
            foreach (var availableOption in AvailableOptions) {
               var isInAvailableList = Customers.Any(c => c.Id == availableOption.GuidValue);
               var isAlreadySelected = SelectedCustomers.Any(c => c.Id == availableOption.GuidValue);

               if (isInAvailableList && !isAlreadySelected) {
                  SelectedCustomers.Add(Customers.FirstOrDefault(c => c.Id == availableOption.GuidValue));
               }
            }
         }
      }

      /// <summary>
      /// Resolves the given customers by id through the service rather than adding the passed
      /// objects directly.
      /// </summary>
      private void LoadPreSelectedCustomers(IEnumerable<CustomerListDataViewModel> preSelected) {
         if (preSelected != null) {
            AsyncWorker.Execute(() => {
               var request = new GetCustomerListByIdsRequest {
                  CustomerIds = preSelected.Select(c => c.Id).ToList()
               };
               return GetCustomerListByIds(request);
            },
                response => {
                   // On failure no message is shown and nothing is selected.
                   if (response.Success) {
                      SetCustomers(response.CustomersInformation);

                      // finally load all the selected guys
                      foreach (var customer in Customers) {
                         if (SelectedCustomers.All(c => c.Id != customer.Id)) {
                            SelectedCustomers.Add(customer);
                         }
                      }
                   }
                });
         }
      }
   }
}
