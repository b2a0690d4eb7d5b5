/*
 * Drives a two-mode selection screen: it first lists customers, found by a paged text search or a
 * paged show-all listing, and once a customer is chosen it lists that customer's contracts, from
 * which a contract can be edited, copied or given a new shipment. The mode is held by the two
 * visibility properties; LoadContracts switches to contract mode and ResetCustomers switches back.
 * When the yard filter setting is on, each switch also swaps the yard list between the permitted
 * yards and the list collected in _unlimitedYardCollection. Customer results arrive through
 * AsyncWorker in SetCustomers, which pages with _page and TAKE, while contract results fill
 * ContractCollection, which the view reads through a sorted, filtered CollectionViewSource. Both
 * constructors run LoadRolePermissions before LoadActions, because the actions that are added
 * depend on the permissions read.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Threading;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
    using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
    using FenlaRa.Client.BackOffice.Wpf.Repositories;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
    using FenlaRa.Service.Contracts.Security;

    #endregion

    /// <summary>The contract list view model.</summary>
    public class ContractListViewModel : SearchViewModel
    {
        /// <summary>The _is show all.</summary>
        private bool _isShowAll;

        /// <summary>
        /// Page size sent as Take in both customer requests, the text search and the show-all
        /// listing, so each NextPage call asks the service for up to 1000 more customers.
        /// </summary>
        private const short TAKE = 1000;

        /// <summary>The _limited yard collection.</summary>
        private ObservableCollection<YardListDataViewModel> _limitedYardCollection;

        /// <summary>The _unlimited yard collection.</summary>
        private ObservableCollection<YardListDataViewModel> _unlimitedYardCollection;

        /// <summary>The next page command.</summary>
        public ViewActionLite NextPageCommand { get; set; }

        /// <summary>The _page.</summary>
        private short _page = 1;

        /// <summary>The _customer pages.</summary>
        private int _customerPages;

        /// <summary>The _contract collection.</summary>
        private ObservableCollection<ContractListDataViewModel> _contractCollection = new ObservableCollection<ContractListDataViewModel>();

        /// <summary>The _customer collection.</summary>
        private ObservableCollection<CustomerListDataViewModel> _customerCollection = new ObservableCollection<CustomerListDataViewModel>();

        /// <summary>The _container weight.</summary>
        private readonly decimal _containerWeight;

        /// <summary>The _customer view enabled.</summary>
        private bool _customerViewEnabled = true;

        /// <summary>The _islookup.</summary>
        private readonly bool _islookup;

        /// <summary>The _loaded booking.</summary>
        private readonly UserDefinedListValueInformation _loadedBooking;

        /// <summary>
        /// The shipment id last added.
        /// </summary>
        public Guid? ShipmentHeadIdLastAdded;

        /// <summary>The _customer suggestions.</summary>
        private ObservableCollection<SearchCustomerDataModel> _suggestedCustomers = new ObservableCollection<SearchCustomerDataModel>();

        /// <summary>The _can add shipment.</summary>
        private bool _canAddShipment;

        /// <summary>The _can edit contract.</summary>
        private bool _canEditContract;

        /// <summary>The _contract collection visibility.</summary>
        private Visibility _contractCollectionVisibility;

        /// <summary>The _customer collection visibility.</summary>
        private Visibility _customerCollectionVisibility;

        /// <summary>The _customer id.</summary>
        private Guid _customerId = Guid.Empty;

        /// <summary>The _selected contract.</summary>
        private ContractListDataViewModel _selectedContract;

        /// <summary>The _selected customer.</summary>
        private CustomerListDataViewModel _selectedCustomer;

        /// <summary>The _selected search customer.</summary>
        private SearchCustomerDataModel _selectedSearchCustomer;

        /// <summary>The _show progress.</summary>
        private bool _showProgress;

        /// <summary>The text of the current customer search.</summary>
        private string _searchText = String.Empty;

        /// <summary>The contract list view model.</summary>
        /// <param name="islookup">The islookup.</param>
        public ContractListViewModel(bool islookup = false, decimal containerWeight = 0)
            : base(AutoCompleteType.Customer)
        {
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.SearchByOrCall);
            _containerWeight = containerWeight;

            _islookup = islookup;

            // Starts in customer mode. These setters run before InitializeComponents creates the
            // yard collections, so their null checks skip the yard swap here and only the
            // visibility, hint text and action state are set.
            ContractCollectionVisibility = Visibility.Collapsed;
            CustomerCollectionVisibility = Visibility.Visible;
            // Must come before LoadActions, which reads _canEditContract and _canAddShipment once
            // to decide which actions are added at all.
            LoadRolePermissions();
            InitializeComponents();


            LoadActions();
            // Once the yard collection has loaded, this lists all customers from the current page,
            // and sets _isShowAll so that NextPage continues the show-all listing rather than a
            // text search.
            YardCollectionLoadedEventHandler += (s, a) => { _isShowAll = true; ShowAllMethod(); };
        }

        /// <summary>
        /// The _include finsihed.
        /// </summary>
        private bool _includeFinsihed;

        /// <summary>
        /// The _include voided.
        /// </summary>
        private bool _includeVoided;

        /// <summary>
        /// The _include inactive customers.
        /// </summary>
        private bool _includeInactiveCustomers;

        /// <summary>
        /// The _dispatch work order id.
        /// </summary>
        private Guid? _dispatchWorkOrderId;

        /// <summary>Initializes a new instance of the <see cref="ContractListViewModel"/> class.</summary>
        /// <param name="customerId">The customer id.</param>
        /// <param name="islookup">The islookup.</param>
        /// <param name="booking">The booking.</param>
        public ContractListViewModel(Guid customerId, bool islookup = false, UserDefinedListValueInformation booking = null, decimal containerWeight = 0, Guid? dispatchWorkOrderId = null)
            : base(AutoCompleteType.Customer)
        {
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.SearchByOrCall);

            // Must be stored before LoadRolePermissions runs, because contract editing is denied
            // whenever a dispatch work order id is present; the value also picks the shipment
            // dialog used later.
            _dispatchWorkOrderId = dispatchWorkOrderId;
            _containerWeight = containerWeight;

            _islookup = islookup;
            _loadedBooking = booking;

            SelectedCustomer = new CustomerListDataViewModel { Id = customerId };

            // Contracts for the given customer are requested once the yards have loaded, so the
            // request can carry the selected yard ids.
            YardCollectionLoadedEventHandler += (s, a) => LoadContracts(customerId);
            // Opens directly in contract mode. As in the other constructor, the yard collections
            // are still null here, so neither setter swaps yards.
            CustomerCollectionVisibility = Visibility.Collapsed;
            ContractCollectionVisibility = Visibility.Visible;
            LoadRolePermissions();
            InitializeComponents();


            LoadActions();
        }

        /// <summary>
        ///     Gets a value indicating whether can add shipment.
        /// </summary>
        public bool CanAddShipment
        {
            get
            {
                return _canAddShipment;
            }
        }

        /// <summary>Gets the include finished display.</summary>
        public string IncludeFinishedDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShowFinished) + "?";
            }
        }

        /// <summary>
        ///     Gets the include voided display.
        /// </summary>
        public string IncludeVoidedDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShowVoided) + "?";
            }
        }

        /// <summary>The include inactive customers display.</summary>
        public string IncludeInactiveCustomersDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ShowInactive) + "?";
            }
        }

        /// <summary>Gets the view title.</summary>
        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.ContractsRead);
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether include finished.
        /// </summary>
        public bool IncludeFinished
        {
            get
            {
                return _includeFinsihed;
            }
            // Reloads contracts only in contract mode and only after LoadContracts has recorded a
            // customer id; otherwise the flag is just stored and used by the next LoadContracts
            // request.
            set
            {
                _includeFinsihed = value;
                if (_customerId != Guid.Empty && ContractCollectionVisibility == Visibility.Visible)
                {
                    LoadContracts(_customerId);
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether include voided.
        /// </summary>
        public bool IncludeVoided
        {
            get
            {
                return _includeVoided;
            }
            // Same rule as IncludeFinished: the voided flag is sent with the next contract
            // request, and it triggers an immediate reload only when contracts for a recorded
            // customer are showing.
            set
            {
                _includeVoided = value;
                if (_customerId != Guid.Empty && ContractCollectionVisibility == Visibility.Visible)
                {
                    LoadContracts(_customerId);
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether include inactive customers.
        /// </summary>
        public bool IncludeInactiveCustomers
        {
            get
            {
                return _includeInactiveCustomers;
            }
            // SetCustomers reads this flag only while it processes a result, so changing it leaves
            // the customers already listed as they are until the next search or page arrives.
            set
            {
                _includeInactiveCustomers = value;
                NotifyChanged("IncludeInactiveCustomers");
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether customer view enabled.
        /// </summary>
        public bool CustomerViewEnabled
        {
            get
            {
                return _customerViewEnabled;
            }
            // InvalidateAllActions makes the view re-evaluate every action's can-execute check,
            // several of which depend on which mode is showing.
            set
            {
                _customerViewEnabled = value;
                NotifyChanged("CustomerViewEnabled");
                InvalidateAllActions();
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether can edit contract.
        /// </summary>
        public bool CanEditContract
        {
            get
            {
                return _canEditContract;
            }
            set
            {
                _canEditContract = value;
                NotifyChanged("CanEditContract");
            }
        }

        /// <summary>
        ///     Gets or sets the customer collection visibility.
        /// </summary>
        public Visibility CustomerCollectionVisibility
        {
            get
            {
                return _customerCollectionVisibility;
            }
            // Switching into customer mode restores the yard list used for customer search, while
            // keeping whichever selected yards still exist in that list. The hint text and the
            // multi-yard selector visibility follow the new mode.
            set
            {
                _customerCollectionVisibility = value;

                // The customer view is enabled exactly while the customer list is visible, so this
                // property tracks the mode.
                CustomerViewEnabled = _customerCollectionVisibility == Visibility.Visible;

                // The swap happens only if the unlimited list has been filled (it is filled by the
                // contract-mode setter) and the yard filter setting is on; with the setting off
                // the yard list is left untouched.
                if (_unlimitedYardCollection != null && _unlimitedYardCollection.Any() && _customerCollectionVisibility == Visibility.Visible && ComputerSettings.FilterCustomerSearchByYard)
                {
                    var tempCheckedYards = new List<YardListDataViewModel>();
                    // The selection is copied first because both collections are cleared below,
                    // and it is needed to restore the checks afterwards.
                    SelectedYardCollection.ToList().ForEach(tempCheckedYards.Add);
                    YardCollection.Clear();
                    SelectedYardCollection.Clear();
                    _unlimitedYardCollection.ToList().ForEach(YardCollection.Add);

                    // Selections are restored by Id against the new list. For example, with yards
                    // A and B checked and a new list holding A and C, only A stays checked; the
                    // stored instance is re-added, not the one in YardCollection.
                    foreach (YardListDataViewModel yd in tempCheckedYards)
                    {
                        if (YardCollection.FirstOrDefault(y => y.Id == yd.Id) != null)
                        {
                            SelectedYardCollection.Add(yd);
                        }
                    }
                }

                // The multi-yard selector appears only in customer mode with the filter setting
                // on. ResetCustomers runs this setter after the contract setter, so its value is
                // the one that remains.
                MultiYardVisibility = ComputerSettings.FilterCustomerSearchByYard ? _customerCollectionVisibility : Visibility.Collapsed;
                SearchHintText = _customerCollectionVisibility == Visibility.Visible ? "Customer" : "Contract";

                NotifyChanged("CustomerCollectionVisibility");
                InvalidateAllActions();
            }
        }

        public Visibility ContractCollectionVisibility
        {
            get
            {
                return _contractCollectionVisibility;
            }
            // Switching into contract mode narrows the yard list to the permitted yards from
            // LoadLimitiedYardList, first saving any yards not yet held in
            // _unlimitedYardCollection so the customer-mode setter can restore them.
            set
            {
                _contractCollectionVisibility = value;

                // Runs only after the permitted yards have arrived and only with the yard filter
                // setting on; in the constructors _limitedYardCollection is still null, so this is
                // skipped.
                if (_limitedYardCollection != null && _limitedYardCollection.Any() && _contractCollectionVisibility == Visibility.Visible && ComputerSettings.FilterCustomerSearchByYard)
                {
                    var tempCheckedYards = new List<YardListDataViewModel>();
                    SelectedYardCollection.ToList().ForEach(tempCheckedYards.Add);
                    // Appends only yards whose Id is not yet in the unlimited list; the
                    // customer-mode setter copies that list back in full.
                    YardCollection.Where(y => _unlimitedYardCollection.All(u => u.Id != y.Id)).ToList().ForEach(_unlimitedYardCollection.Add);
                    YardCollection.Clear();
                    SelectedYardCollection.Clear();
                    // The yard list now holds only the permitted yards, and the loop below keeps
                    // only previous selections whose Id is among them.
                    _limitedYardCollection.ToList().ForEach(YardCollection.Add);

                    foreach (YardListDataViewModel yd in tempCheckedYards)
                    {
                        if (YardCollection.FirstOrDefault(y => y.Id == yd.Id) != null)
                        {
                            SelectedYardCollection.Add(yd);
                        }
                    }
                }

                // Unlike the customer setter, this ignores the filter setting. LoadContracts sets
                // customer mode Collapsed and then this to Visible, so the selector ends up
                // visible with the hint "Contract".
                MultiYardVisibility = _contractCollectionVisibility;
                SearchHintText = _contractCollectionVisibility == Visibility.Visible ? "Contract" : "Customer";

                NotifyChanged("ContractCollectionVisibility");
                InvalidateAllActions();
            }
        }

        /// <summary>
        ///     Gets or sets the customer suggestions.
        /// </summary>
        public ObservableCollection<SearchCustomerDataModel> SuggestedCustomers
        {
            get
            {
                return _suggestedCustomers;
            }
            set
            {
                _suggestedCustomers = value;
                NotifyChanged("SuggestedCustomers");
            }
        }

        /// <summary>
        ///     Gets or sets the selected search customer.
        /// </summary>
        public SearchCustomerDataModel SelectedSearchCustomer
        {
            get
            {
                return _selectedSearchCustomer;
            }
            // A null pick is stored but does nothing else. A non-null pick completes the search
            // text with its suggested part and then runs the search for the current mode.
            set
            {
                _selectedSearchCustomer = value;
                if (_selectedSearchCustomer == null)
                {
                    return;
                }

                if (value != null && !String.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    // An empty property name tells WPF bindings that every property may have
                    // changed, so all bound values are read again, including the extended search
                    // text.
                    NotifyChanged(String.Empty);
                }

                // In customer mode this restarts the customer search at page 1; in contract mode
                // it reloads contracts for the selected customer.
                TriggerSearch();
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether a customer search is loading.
        /// </summary>
        public Boolean IsLoading { get; set; }

        /// <summary>Gets or sets the suggestion picked.</summary>
        /// <value>The suggestion picked.</value>
        public AutoCompleteSuggestionItem SuggestionPicked
        {
            // Returns a new empty item on every read, so the bound control never shows an earlier
            // pick as still selected.
            get
            {
                return new AutoCompleteSuggestionItem();
            }

            // Only appends the suggested part to the search text; unlike SelectedSearchCustomer it
            // does not start a search.
            set
            {
                if (value != null && !String.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    NotifyChanged(String.Empty);
                }
            }
        }

        /// <summary>
        ///     Gets or sets the customer collection.
        /// </summary>
        public ObservableCollection<CustomerListDataViewModel> CustomerCollection
        {
            get
            {
                return _customerCollection;
            }
            set
            {
                _customerCollection = value;
                NotifyChanged("CustomerCollection");
            }
        }

        /// <summary>
        ///     Gets or sets the selected customer.
        /// </summary>
        public CustomerListDataViewModel SelectedCustomer
        {
            get
            {
                return _selectedCustomer;
            }
            // Choosing a customer loads that customer's contracts, which also switches the screen
            // to contract mode, but only while at least one yard is selected; with no yards
            // selected the customer is just stored.
            set
            {
                _selectedCustomer = value;

                if (_selectedCustomer != null && SelectedYardCollection.Any())
                {
                    LoadContracts(_selectedCustomer.Id);
                }

                NotifyChanged("SelectedCustomer");
                NotifyChanged("SelectedCustomerNumberDisplay");
                NotifyChanged("SelectedCustomerAddressDisplay");
                NotifyChanged("SelectedCustomerNameDisplay");
                NotifyChanged("SelectedCustomerPhoneDisplay");
                NotifyChanged("SelectedCustomerInfoDisplay");
                InvalidateAllActions();
            }
        }

        /// <summary>
        ///     Gets the selected customer number display.
        /// </summary>
        public string SelectedCustomerNumberDisplay
        {
            get
            {
                // The invariant culture keeps the number free of culture-specific grouping, e.g.
                // "#1234".
                return SelectedCustomer == null ? String.Empty : "#" + SelectedCustomer.CustomerNumber.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        ///     Gets the selected customer info display.
        /// </summary>
        public string SelectedCustomerInfoDisplay
        {
            // Joins address, name and phone with line breaks in that order. Each separator is
            // added only before a non-empty part, so a customer with no address starts with a line
            // break before the name.
            get
            {
                string strInfo = String.Empty;
                if (!String.IsNullOrEmpty(SelectedCustomerAddressDisplay))
                {
                    strInfo += SelectedCustomerAddressDisplay;
                }

                if (!String.IsNullOrEmpty(SelectedCustomerNameDisplay))
                {
                    strInfo += "\r\n" + SelectedCustomerNameDisplay;
                }

                if (!String.IsNullOrEmpty(SelectedCustomerPhoneDisplay))
                {
                    strInfo += "\r\n" + SelectedCustomerPhoneDisplay;
                }

                return strInfo;
            }
        }

        /// <summary>
        ///     Gets the selected customer address display.
        /// </summary>
        public string SelectedCustomerAddressDisplay
        {
            // Builds a multi-line address. For example, Address1 "A1", no Address2, City "C",
            // State "S" and Zip "Z" give "A1\r\nC, S Z"; a missing city still leaves ", S"
            // appended to the previous line.
            get
            {
                var strAddress = string.Empty;

                if (SelectedCustomer == null)
                {
                    return strAddress;
                }

                if (!String.IsNullOrEmpty(SelectedCustomer.Address1))
                {
                    strAddress += SelectedCustomer.Address1;
                }

                if (!String.IsNullOrEmpty(SelectedCustomer.Address2))
                {
                    strAddress += "\r\n" + SelectedCustomer.Address2;
                }

                if (!String.IsNullOrEmpty(SelectedCustomer.City))
                {
                    strAddress += "\r\n" + SelectedCustomer.City;
                }

                if (!String.IsNullOrEmpty(SelectedCustomer.State))
                {
                    strAddress += ", " + SelectedCustomer.State;
                }

                if (!String.IsNullOrEmpty(SelectedCustomer.Zip))
                {
                    strAddress += " " + SelectedCustomer.Zip;
                }

                return strAddress;
            }
        }

        /// <summary>
        ///     Gets the selected customer name display.
        /// </summary>
        public string SelectedCustomerNameDisplay
        {
            get
            {
                if (SelectedCustomer == null)
                {
                    return string.Empty;
                }

                // A company name takes precedence; without one, first and last name are joined
                // with a single space.
                return !String.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.Company : SelectedCustomer.FirstName + " " + SelectedCustomer.LastName;
            }
        }

        /// <summary>
        ///     Gets the selected customer phone number display.
        /// </summary>
        public string SelectedCustomerPhoneDisplay
        {
            get
            {
                if (SelectedCustomer == null)
                {
                    return string.Empty;
                }

                // The extension is appended after " x" whenever a phone number is present; with no
                // phone the raw value is returned as it is.
                string strPhoneNumber = SelectedCustomer.Phone;
                if (!String.IsNullOrEmpty(SelectedCustomer.Phone))
                {
                    strPhoneNumber += " x" + SelectedCustomer.Extension;
                }

                return strPhoneNumber;
            }
        }

        /// <summary>
        ///     Gets or sets the contract collection view.
        /// </summary>
        public CollectionViewSource ContractCollectionView { get; set; }

        /// <summary>
        ///     Gets or sets the contract collection.
        /// </summary>
        public ObservableCollection<ContractListDataViewModel> ContractCollection
        {
            get
            {
                return _contractCollection;
            }
            set
            {
                _contractCollection = value;
                NotifyChanged("ContractCollection");
            }
        }

        /// <summary>
        ///     Gets or sets the selected contract.
        /// </summary>
        public ContractListDataViewModel SelectedContract
        {
            get
            {
                return _selectedContract;
            }
            // Setting a contract updates the Edit action caption for that contract's status,
            // refreshes can-execute checks, and clears the menu flag on every other contract.
            set
            {
                _selectedContract = value;
                FindAction();
                InvalidateAllActions();
                NotifyChanged("SelectedContract");
                ClearSelectedMenus();
            }
        }

        /// <summary>The get yards permission.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="GetYardsPermissionResponse"/>.</returns>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // The `as` cast yields null for a missing or differently typed result, and
            // ServiceHelper.PopulateNullResponse then supplies a response object, so callers check
            // Success instead of testing for null. The other service helpers below follow the same
            // pattern.
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        /// <summary>The load limitied yard list.</summary>
        public void LoadLimitiedYardList()
        {
            // Fills _limitedYardCollection in the background with the yards this user is permitted
            // to use; the contract-mode setter later swaps these in.
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Duplicates by Id are collapsed to their first occurrence, and the rest
                        // are sorted by name. For example, yards [B(1), A(2), B(1)] become [A(2),
                        // B(1)].
                        foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()).OrderBy(y => y.Name))
                        {
                            var yDataViewModel = new YardListDataViewModel();
                            Mapper.Map(yard, yDataViewModel);
                            _limitedYardCollection.Add(yDataViewModel);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this,
                ModelStatus.Retrieving);
        }

        /// <summary>The initialize components.</summary>
        private void InitializeComponents()
        {
            // Both yard lists are created empty here. The constructors set the visibility
            // properties before this call, which is why those setters test the collections for
            // null.
            _limitedYardCollection = new ObservableCollection<YardListDataViewModel>();
            _unlimitedYardCollection = new ObservableCollection<YardListDataViewModel>();

            // Contracts are shown through this view, sorted by description ascending and filtered
            // by ContractFilter; its Source is assigned only after contracts have loaded.
            ContractCollectionView = new CollectionViewSource();
            ContractCollectionView.Filter += ContractFilter;
            ContractCollectionView.SortDescriptions.Add(new SortDescription("ContractDescription", ListSortDirection.Ascending));

            ShouldHideMultiYard = true;

            // With the yard filter setting off, the full yard list is loaded. With it on, only the
            // permitted yards are fetched into _limitedYardCollection.
            if (!ComputerSettings.FilterCustomerSearchByYard)
            {
                LoadYardList();
            }
            else
            {
                LoadLimitiedYardList();
            }
        }

        /// <summary>The load actions.</summary>
        private void LoadActions()
        {
            // The actions list is built once, so permission values read at construction decide
            // which actions exist. A later change to CanEditContract affects only the Edit
            // action's can-execute check.
            NextPageCommand = new ViewActionLite(o => NextPage());

            // Returning to the customer list is offered only when no dispatch work order is
            // attached, and it is enabled only in contract mode.
            if (!_dispatchWorkOrderId.HasValue)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ResetResults), false, (a, o) => ResetCustomers(), (a, o) => ContractCollectionVisibility == Visibility.Visible) { IconName = "CODE.Framework-Icon-Previous" });
            }

            // The dispatch test repeats what LoadRolePermissions already folds into
            // _canEditContract; with a dispatch work order, Add, Edit and Copy contract are never
            // added.
            if (_canEditContract && !_dispatchWorkOrderId.HasValue)
            {
                // Adding a contract opens the add view for the selected customer and then closes
                // this list.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddContract), false, (a, o) => { Controller.Action("Shipping", "AddContract", new { customerId = SelectedCustomer.Id }); Controller.CloseViewForModel(this); }, (a, o) => SelectedCustomer != null) { IconName = "CODE.Framework-Icon-Add" });

                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditContract), false, (a, o) => EditContract(), (a, o) => SelectedContract != null && SelectedCustomer != null && _canEditContract) { IconName = "CODE.Framework-Icon-Edit" });

                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CopyContract), false, (a, o) => PreCopy(), (a, o) => SelectedContract != null) { IconName = "CODE.Framework-Icon-Copy" });
            }

            // Both branches add the same New Shipment action; when a non-zero container weight was
            // passed in, it is given the highest significance.
            if (_containerWeight != decimal.Zero && _canAddShipment)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewShipment), false, (a, o) => AddShipmentMethod(), (a, o) => _canAddShipment && ContractCollectionVisibility == Visibility.Visible) { IconName = "CODE.Framework-Icon-Add", Significance = ViewActionSignificance.Highest });
            }
            else if(_canAddShipment)
            {
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewShipment), false, (a, o) => AddShipmentMethod(), (a, o) => _canAddShipment && ContractCollectionVisibility == Visibility.Visible) { IconName = "CODE.Framework-Icon-Add" });
            }

            // Cancel is added in every case and closes this view without a result.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Controller.CloseViewForModel(this)) { IconName = "CODE.Framework-Icon-ClosePane" });
        }

        /// <summary>The edit contract.</summary>
        private void EditContract()
        {
            // The edit view is opened before the lookup check, so the contract is opened for
            // editing in both modes.
            RequestContext result = Controller.Action("Shipping", "EditContract", new { contractId = SelectedContract.Id, customerId = SelectedCustomer.Id });
            // In lookup mode this list closes as soon as the edit view opens and no refresh is
            // hooked up; otherwise the list refreshes when the edit view closes.
            if (_islookup)
            {
                Controller.CloseViewForModel(this);
                return;
            }
            var view = result.Result as ViewResult;

            if (view != null)
            {
                view.ViewClosed += (s, e) => RefreshData();
            }
        }

        /// <summary>
        ///     The find action.
        /// </summary>
        private void FindAction()
        {
            // The Edit action is found by comparing its caption with the normal Edit Contract
            // text; if it is missing (e.g. no edit permission), nothing changes.
            IViewAction editAction = Actions.FirstOrDefault(a => a.Caption == Helper.GetTextOptionsText(TextBindingName.EditContract));
            if (editAction == null)
            {
                return;
            }

            if (SelectedContract == null)
            {
                return;
            }

            // A completed contract gets the edit-only caption; every other status gets the normal
            // edit caption.
            editAction.Caption = SelectedContract.ContractStatus == ContractStatus.Completed
                                     ? Helper.GetTextOptionsText(TextBindingName.EditOnlyContract)
                                     : Helper.GetTextOptionsText(TextBindingName.EditContract);
        }

        /// <summary>The load role permissions.</summary>
        private void LoadRolePermissions()
        {
            // The two numbers are the feature ids passed to Helper.LoadRolesPermissions; the
            // switch below acts only on the contract and shipment maintenance roles among the
            // results.
            var features = new List<int>();
            features.Add(54);
            features.Add(53);
            foreach (RolePermissionInformation feature in Helper.LoadRolesPermissions(features))
            {
                var roleType = (RoleType)feature.RoleIdentifier;
                switch (roleType)
                {
                    case RoleType.Contract_Maintenance:
                        // Contract editing needs the role permission and no dispatch work order.
                        // This is why the second constructor stores the dispatch id before calling
                        // here.
                        _canEditContract = feature.RolePermission && !_dispatchWorkOrderId.HasValue;
                        break;
                    case RoleType.Shipment_Maintenance:
                        _canAddShipment = feature.RolePermission;
                        break;
                }
            }

            // Re-evaluates action can-execute checks so they see the permission fields just set.
            InvalidateAllActions();
        }

        /// <summary>The reset customers.</summary>
        private void ResetCustomers()
        {
            // Collapsing contract mode first and showing customer mode second leaves the customer
            // setter's yard list, hint text and selector visibility as the final state.
            ContractCollectionVisibility = Visibility.Collapsed;
            CustomerCollectionVisibility = Visibility.Visible;

            // Clearing the customer does not trigger a contract load, because the SelectedCustomer
            // setter loads only for a non-null customer.
            SelectedCustomer = null;
            SelectedContract = null;
        }

        /// <summary>The pre copy.</summary>
        private void PreCopy()
        {
            // The copy runs only when the user answers Yes; any other answer ends the action with
            // nothing copied.
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.Copy), Helper.GetTextOptionsText(TextBindingName.CopyContractConfirmation), MessageBoxButtons.YesNo, MessageBoxImages.Question, x =>
            {
                if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    CopyContract();
                }
            });
        }

        /// <summary>The copy contract.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="CopyContractResponse"/>.</returns>
        private static CopyContractResponse CopyContract(CopyContractRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.CopyContract(request)) as CopyContractResponse ?? ServiceHelper.PopulateNullResponse<CopyContractResponse>();
        }

        /// <summary>The copy contract.</summary>
        private void CopyContract()
        {
            if (SelectedContract == null)
            {
                return;
            }

            // The copy runs in the background. On success the new contract, identified by
            // NewContractId, opens in the edit view, and the list refreshes when that view closes.
            AsyncWorker.Execute(
                () => CopyContract(new CopyContractRequest { ContractId = SelectedContract.Id }),
                response =>
                {
                    if (response.Success)
                    {
                        // Only the new contract id is passed; no customer id is sent with this
                        // edit request.
                        var result = Controller.Action("Shipping", "EditContract", new { contractId = response.NewContractId }).Result as ViewResult;
                        if (result != null)
                        {
                            result.ViewClosed += (s, ex) => RefreshData();
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                },
                this,
                ModelStatus.Retrieving);
        }

        /// <summary>
        ///     The trigger search.
        /// </summary>
        internal override void TriggerSearch()
        {
            // In customer mode, a new search resets _isShowAll, so NextPage pages through search
            // results rather than the full listing.
            if (CustomerCollectionVisibility == Visibility.Visible)
            {
                _isShowAll = false;
                TriggerSearch(true);
            }
            else if (SelectedCustomer != null)
            {
                // In contract mode a search reloads the selected customer's contracts with the
                // current yards and include flags; with no customer selected, nothing happens.
                LoadContracts(SelectedCustomer.Id);
            }
        }

        /// <summary>
        ///     The trigger search.
        /// </summary>
        /// <param name="isPageReset">
        ///     The is page reset.
        /// </param>
        private void TriggerSearch(bool isPageReset)
        {
            // A fresh search starts at page 1 and captures the search text. Later pages reuse
            // _searchText because SetCustomers clears SearchString after each result.
            if (isPageReset)
            {
                _page = 1;
                _searchText = SearchString;
            }

            TriggerSearchMethod();
        }

        /// <summary>
        ///     The next page.
        /// </summary>
        private void NextPage()
        {
            // Paging applies only to the customer list; in contract mode the command does nothing.
            if (CustomerCollectionVisibility != Visibility.Visible)
            {
                return;
            }

            // Continues whichever listing was last started, show-all or text search, without
            // resetting the page counter.
            if (_isShowAll)
            {
                ShowAll(false);
            }
            else
            {
                TriggerSearch(false);
            }
        }

        /// <summary>The search customers.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="SearchCustomersResponse"/>.</returns>
        private static SearchCustomersResponse SearchCustomers(SearchCustomersRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SearchCustomers(request)) as SearchCustomersResponse ?? ServiceHelper.PopulateNullResponse<SearchCustomersResponse>();
        }

        /// <summary>
        ///     The trigger search method.
        /// </summary>
        private void TriggerSearchMethod()
        {
            // A blank stored text sends no request, and IsLoading blocks a second request while
            // one is in flight; in both cases the call returns without a search.
            if (String.IsNullOrEmpty(_searchText.Trim()) || IsLoading)
            {
                return;
            }

            IsLoading = true;
            // The request carries the current page, the page size, the ids of the selected yards
            // and the chosen search filter; only customers flagged as sell-to are requested.
            AsyncWorker.Execute(
                () => SearchCustomers(
                    new SearchCustomersRequest
                        {
                            SearchText = _searchText, 
                            SellTo = true, 
                            Page = _page, 
                            Take = TAKE, 
                            YardIds = SelectedYardCollection.Select(y => y.Id).ToList(),
                            SearchFilter = SelectedCustomerSearchFilter
                        }),
                response =>
                {
                    if (response.Success)
                    {
                        SetCustomers(response.Collection);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                    // IsLoading is cleared after both success and failure, so a failed search does
                    // not block later ones.
                    IsLoading = false;
                },
                null,
                ModelStatus.Retrieving);
        }

        /// <summary>
        ///     The set customers.
        /// </summary>
        /// <param name="customers">
        ///     The customers.
        /// </param>
        private void SetCustomers(IEnumerable<CustomerListInformation> customers)
        {
            // Page 1 replaces the list; later pages append to it.
            if (_page.Equals(1))
            {
                CustomerCollection.Clear();
            }

            // Disabled customers are dropped unless inactive customers are included. The result is
            // materialised once so it is not enumerated twice below.
            IEnumerable<CustomerListInformation> custListDataViewModels = customers.Where(cust => !cust.IsDisabled || IncludeInactiveCustomers);
            IList<CustomerListInformation> listCust = custListDataViewModels as IList<CustomerListInformation> ?? custListDataViewModels.ToList();
            // The page counter advances only when at least one customer was kept. For example,
            // after page 1 returns customers, _page becomes 2 and the next NextPage asks for page
            // 2.
            if (listCust.Any())
            {
                _page++;
            }

            foreach (CustomerListInformation x in listCust)
            {
                CustomerListDataViewModel customer = x.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
                // The currency code is filled from the cached currency for the customer's
                // CurrencyId; if none is cached, the converted value is kept unchanged.
                CurrencyInformation currency = CacheCurrencyRepository.Instance.Get(customer.CurrencyId);
                if (currency != null)
                {
                    customer.CurrencyCode = currency.Code;
                }
                CustomerCollection.Add(customer);
            }

            // The text is cleared after each result; NextPage in search mode reuses the text
            // stored when the search began.
            SearchString = String.Empty;

            // Re-evaluates action states now that the customer list has changed.
            InvalidateAllActions();
        }

        /// <summary>
        ///     The show all.
        /// </summary>
        internal override void ShowAll()
        {
            // Marks show-all mode so NextPage keeps fetching further pages of the full listing,
            // then starts from page 1.
            _isShowAll = true;
            ShowAll(true);
        }

        /// <summary>
        ///     The show all.
        /// </summary>
        /// <param name="isPageReset">
        ///     The is page reset.
        /// </param>
        private void ShowAll(bool isPageReset)
        {
            // Only an explicit ShowAll resets to page 1; NextPage passes false and keeps the
            // advanced page number.
            if (isPageReset)
            {
                _page = 1;
            }

            ShowAllMethod();
        }

        /// <summary>
        ///     The show all method.
        /// </summary>
        private void ShowAllMethod()
        {
            // Shares IsLoading with the text search, so a show-all request is dropped while any
            // customer request is running.
            if (IsLoading)
            {
                return;
            }

            IsLoading = true;
            // Unlike the text search, this sends the live SearchString (which SetCustomers clears
            // after each result) and sends no yard ids or search filter.
            AsyncWorker.Execute(() => SearchCustomers(new SearchCustomersRequest { IsShowAll = true, SearchText = SearchString, SellTo = true, Page = _page, Take = TAKE }), response =>
            {
                if (response.Success)
                {
                    SetCustomers(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
                // Cleared after both success and failure, so a failed listing does not block later
                // requests.
                IsLoading = false;
            }, this, ModelStatus.Retrieving);
        }

        /// <summary>The get contracts by customer.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="GetContractsByCustomerResponse"/>.</returns>
        private static GetContractsByCustomerResponse GetContractsByCustomer(GetContractsByCustomerRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractsByCustomer(request)) as GetContractsByCustomerResponse ?? ServiceHelper.PopulateNullResponse<GetContractsByCustomerResponse>();
        }

        /// <summary>
        ///     The load contracts.
        /// </summary>
        /// <param name="customerId">
        ///     The customer id.
        /// </param>
        private void LoadContracts(Guid customerId)
        {
            // The list is emptied and the mode switched before the request is sent, so the old
            // contracts disappear at once. The setters run in this order so that contract mode's
            // yard list and hint text are the ones left in place.
            ContractCollection.Clear();
            CustomerCollectionVisibility = Visibility.Collapsed;
            ContractCollectionVisibility = Visibility.Visible;
            // Recorded so the IncludeFinished and IncludeVoided setters can reload contracts for
            // this customer.
            _customerId = customerId;
            AsyncWorker.Execute(
                () =>
                GetContractsByCustomer(
                    new GetContractsByCustomerRequest { CustomerId = customerId, Yards = SelectedYardCollection.Select(yard => yard.Id).ToList(), IncludeFinished = IncludeFinished, IncludeVoided = IncludeVoided }),
                response =>
                    {
                        if (response.Success)
                        {
                            // Contracts are added newest number first. Each one is subscribed to
                            // OnContractAlert so its own add, edit and menu requests reach this
                            // model.
                            foreach (ContractListInformation x in response.Contracts.OrderByDescending(o => o.ContractNumber))
                            {
                                var contract = new ContractListDataViewModel();
                                Mapper.Map(x, contract);
                                contract.ContractStatus = (ContractStatus)x.ContractStatus;
                                contract.Alert += OnContractAlert;
                                ContractCollection.Add(contract);
                                // Runs on every pass but always picks the first item, so after
                                // loading, the contract with the highest number is selected; with
                                // no contracts, the selection is not changed.
                                SelectedContract = ContractCollection.FirstOrDefault();
                            }

                            // Assigning Source after the loop lets the sort and ContractFilter
                            // apply to the loaded contracts.
                            ContractCollectionView.Source = ContractCollection;
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                this,
                ModelStatus.Retrieving);
        }

        /// <summary>The on contract alert.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void OnContractAlert(object sender, AlertEventArgs e)
        {
            // Routes requests raised by a single contract row; alert types not listed here are
            // ignored.
            switch (e.AlertType)
            {
                case AlertType.AddItem:
                    // This calls AddShipment directly, so the lookup-mode path of
                    // AddShipmentMethod, which can pass a booking, is not used from a row alert.
                    AddShipment();
                    break;
                case AlertType.EditItem:
                    EditContract();
                    break;
                case AlertType.MenuSelected:
                    // The row's RefId selects the matching contract, which also clears the menu
                    // flag on every other contract.
                    SelectContractById(e.RefId);
                    break;
            }
        }

        /// <summary>The clear selected menus.</summary>
        private void ClearSelectedMenus()
        {
            if (SelectedContract == null)
            {
                return;
            }

            // Only the other contracts are cleared; the selected contract keeps its IsMenuSelected
            // value as it is.
            foreach (ContractListDataViewModel contract in ContractCollection)
            {
                if (contract.Id != SelectedContract.Id)
                {
                    contract.IsMenuSelected = false;
                }
            }
        }

        /// <summary>The select contract by id.</summary>
        /// <param name="refId">The ref id.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        private bool SelectContractById(Guid refId)
        {
            // If no contract has this id, the selection becomes null.
            SelectedContract = ContractCollection.FirstOrDefault(c => c.Id == refId);

            // Returns true when no contract matched and false when one was selected.
            return SelectedContract == null;
        }

        /// <summary>
        ///     The add shipment method.
        /// </summary>
        private void AddShipmentMethod()
        {
            // Without a selected contract the user is told to pick one and no dialog opens.
            if (SelectedContract == null)
            {
                Controller.Notification("Please select contract\r\nto add shipment to.");
                return;
            }

            // In lookup mode the dialog is chosen by AddShipmentCallId, which can also pass the
            // loaded booking.
            if (_islookup)
            {
                AddShipmentCallId();
                return;
            }

            AddShipment();
        }

        /// <summary>
        ///     The add shipment.
        /// </summary>
        private void AddShipment()
        {
            ShipmentContractInformation contractInfo = LoadContract(SelectedContract.Id);
            // The dialog is chosen by the dispatch work order: with one, the dispatch variant gets
            // the work order id; without one, only the contract id and container weight are
            // passed.
            var result = _dispatchWorkOrderId.HasValue ? Controller.Action("Shipping", "AddShipmentModal4", new { contractInfo.ContractId, containerWeight = _containerWeight, DispatchWorkOrderId = _dispatchWorkOrderId.Value }).Result as ViewResult : Controller.Action("Shipping", "AddShipmentModal2", new { contractInfo.ContractId, containerWeight = _containerWeight }).Result as ViewResult;
            if (result != null)
            {
                // Acts only when the dialog closes with a non-cancelled shipment view model; a
                // cancelled or differently typed result is ignored.
                result.ViewClosed += (s, e) =>
                    {
                        var viewModel = e.ViewResult.Model as EditShipmentViewModel;
                        if (viewModel == null || viewModel.IsCancel)
                        {
                            return;
                        }

                        // The new shipment id is kept so callers can read it after the list is
                        // refreshed.
                        ShipmentHeadIdLastAdded = viewModel.Id;
                        RefreshData();

                        // With a dispatch work order, this list closes once a shipment has been
                        // added.
                        if (_dispatchWorkOrderId.HasValue)
                        {
                            Controller.CloseViewForModel(this);
                        }
                    };
            }
        }

        /// <summary>
        ///     The add shipment.
        /// </summary>
        private void AddShipmentCallId()
        {
            ShipmentContractInformation contractInfo = LoadContract(SelectedContract.Id);
            // Picks one of four dialogs. Without a booking, the dispatch id chooses between the
            // plain and dispatch variants; with a booking, the booking is passed to the matching
            // booking variant, plus the dispatch id when present.
            var result = _loadedBooking == null ? (_dispatchWorkOrderId.HasValue ? Controller.Action("Shipping", "AddShipmentModal4", new { contractInfo.ContractId, containerWeight = _containerWeight, DispatchWorkOrderId = _dispatchWorkOrderId.Value }) : Controller.Action("Shipping", "AddShipmentModal2", new { contractInfo.ContractId, containerWeight = _containerWeight })) : (_dispatchWorkOrderId.HasValue ? Controller.Action("Shipping", "AddShipmentModal5", new { contractInfo.ContractId, containerWeight = _containerWeight, booking = _loadedBooking, DispatchWorkOrderId = _dispatchWorkOrderId.Value }) : Controller.Action("Shipping", "AddShipmentModal3", new { contractInfo.ContractId, containerWeight = _containerWeight, booking = _loadedBooking }));
            var view = result.Result as ViewResult;
            if (view != null)
            {
                // Results are handled by AddShipmentCallIdResults, which applies the same
                // close-time rules as AddShipment.
                view.ViewClosed += AddShipmentCallIdResults;
            }
        }

        /// <summary>The add shipment call id results.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The args.</param>
        private void AddShipmentCallIdResults(object sender, ViewResultEventArgs args)
        {
            // A cancelled dialog, or a model that is not an EditShipmentViewModel, leaves the list
            // and ShipmentHeadIdLastAdded unchanged.
            var viewModel = args.ViewResult.Model as EditShipmentViewModel;
            if (viewModel == null || viewModel.IsCancel)
            {
                return;
            }

            ShipmentHeadIdLastAdded = viewModel.Id;
            RefreshData();

            if (_dispatchWorkOrderId.HasValue)
            {
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>The get contract for shipment info.</summary>
        /// <param name="request">The request.</param>
        /// <returns>The <see cref="GetContractForShipmentInfoResponse"/>.</returns>
        private static GetContractForShipmentInfoResponse GetContractForShipmentInfo(GetContractForShipmentInfoRequest request)
        {
           return new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractForShipmentInfo(request)) as GetContractForShipmentInfoResponse ?? ServiceHelper.PopulateNullResponse<GetContractForShipmentInfoResponse>();
        }

        /// <summary>The load contract.</summary>
        /// <param name="contractId">The contract id.</param>
        /// <returns>The <see cref="ShipmentContractInformation"/>.</returns>
        private ShipmentContractInformation LoadContract(Guid contractId)
        {
            var shipmentContract = new ShipmentContractInformation();
            // Unlike the other service calls here, this one runs synchronously on the caller's
            // thread rather than through AsyncWorker.
            GetContractForShipmentInfoResponse response = GetContractForShipmentInfo(new GetContractForShipmentInfoRequest { ContractId = contractId });
            if (response.Success)
            {
                shipmentContract = response.ShipmentContractData;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

            // On failure the error is shown and a new, empty ShipmentContractInformation is
            // returned instead of the service data.
            return shipmentContract;
        }

        /// <summary>
        ///     The contract filter.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void ContractFilter(object sender, FilterEventArgs e)
        {
            // Outside contract mode, and for a null item, e.Accepted is left as it is.
            if (ContractCollectionVisibility != Visibility.Visible)
            {
                return;
            }

            if (e.Item == null)
            {
                return;
            }

            var contract = (ContractListDataViewModel)e.Item;

            // An empty search text accepts every contract.
            if (String.IsNullOrEmpty(SearchString))
            {
                e.Accepted = true;
            }
            else
            {
                // A text that does not parse as a number leaves contractNum at 0, so only the text
                // matches below can accept the contract.
                long.TryParse(SearchString, out long contractNum);

                string searchString = SearchString.ToLowerInvariant();

                // A contract is accepted when its number equals the parsed value, or when its
                // description, ship-to order number or material contains the lowercased text. For
                // example, "12" matches contract 12 and any description containing "12".
                e.Accepted = contract.ContractNumber == contractNum || contract.ContractDescription.ToLowerInvariant().Contains(searchString) || contract.ShipToOrderNumber.ToLowerInvariant().Contains(searchString) || contract.MaterialDisplay.ToLowerInvariant().Contains(searchString);
            }

            // This property change is raised once for every item the filter checks.
            NotifyChanged("ContractCollectionView");
        }

        /// <summary>The show all parent.</summary>
        internal override void ShowAllParent()
        {
        }
    }
}
