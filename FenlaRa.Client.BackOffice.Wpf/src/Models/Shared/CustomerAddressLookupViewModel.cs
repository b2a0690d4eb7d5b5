/*
 * Loads the addresses of one or more customers from the back-office service and shows them in a
 * collection view that is grouped by customer, sorted by first address line and filtered by a
 * search text, so the user can pick one address. Each constructor stores the lookup filter and
 * popup flag, then builds the view and starts an asynchronous load, then creates the buttons. The
 * lookup filter decides what confirming a selection does: close the view, open the agreement list,
 * or open the hours and directions editor. SearchString is read by the filter predicate, and
 * setting it refreshes the view. If the id list is empty or holds an empty Guid, the view closes
 * as cancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>View model for the customer addresses</summary>
    public class CustomerAddressLookupViewModel : ViewModel, IViewModelExtended
    {
        /// <summary>
        /// Set only when a lookup filter is given, and read by the can-execute checks of both map
        /// buttons.
        /// </summary>
        private bool _hasMapping;
        /// <summary>
        /// True means the screen is only for viewing: the main button is labelled Ok and the clear
        /// button is left out.
        /// </summary>
        private bool _isNotPopup;
        /// <summary>
        /// Null means a plain selection that closes the view; a value makes Done open a follow-up
        /// screen instead.
        /// </summary>
        private DispatchCustomerLookupFilter? _lookupFilter;

        /// <summary>View model for the customer addresses</summary>
        /// <param name="customerId">Customer Id</param>
        /// <param name="company">Company Name</param>
        /// <param name="filter">Additional filter for screen handling</param>
        /// <param name="isNotPopup">Open screen for just viewing or selecting</param>
        public CustomerAddressLookupViewModel(Guid customerId, string company, DispatchCustomerLookupFilter? filter = null, bool isNotPopup = false)
        {
            // Company is assigned before loading so that every loaded address is grouped under
            // this name instead of the mapped customer name.
            Company = company;
            // The filter must be set before InitializeData, because the first address request
            // reads it to decide IncludeDefault.
            _lookupFilter = filter;
            _isNotPopup = isNotPopup;
            InitializeData(new List<Guid> { customerId });
            LoadActions();
        }

        /// <summary>View model for the customer addresses</summary>
        /// <param name="customerIds">Customer Ids</param>
        /// <param name="filter">Additional filter for screen handling</param>
        /// <param name="isNotPopup">Open screen for just viewing or selecting</param>
        public CustomerAddressLookupViewModel(List<Guid> customerIds, DispatchCustomerLookupFilter? filter = null, bool isNotPopup = false)
        {           
            // No Company is set here, so each address keeps the customer name from the service
            // data and the view groups it per customer.
            _lookupFilter = filter;            
            _isNotPopup = isNotPopup;
            InitializeData(customerIds);
            LoadActions();
        }

        private void InitializeData(List<Guid> customerIds)
        {
            // The view is the default view of this collection, so any control bound to Addresses
            // shares its filter, grouping and sorting.
            Addresses = new ObservableCollection<CustomerAddressDataViewModel>();
            AddressesView = CollectionViewSource.GetDefaultView(Addresses);
            AddressesView.Filter += AddressFilter;
            AddressesView.GroupDescriptions.Add(new PropertyGroupDescription("CustomerName"));
            AddressesView.SortDescriptions.Add(new SortDescription("Address1", ListSortDirection.Ascending));

            // LoadAddresses is async void and is not awaited. The constructor continues to
            // LoadActions once the first service call starts, while the addresses are still
            // arriving.
            LoadAddresses(customerIds);            
        }

        private void LoadActions()
        {
            // Label is Ok in view mode and the select text in popup mode; both run Done.
            Actions.Add(new ViewAction(_isNotPopup ? Helper.GetTextOptionsText(TextBindingName.Ok) : Helper.GetTextOptionsText(TextBindingName.SELECT_ADDRESS), false, (a, o) => Done()));

            if(_lookupFilter != null)
            {
                // Load the role permissions to test buttons below
                LoadRolePermissions();
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SHOW_IN_MAP), false, (a, o) => GetLocations(false), (a, o) => _hasMapping, icon: "CODE.Framework-Icon-Globe"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.REFRESH_IN_MAP), false, (a, o) => GetLocations(true), (a, o) => _hasMapping, icon: "CODE.Framework-Icon-Globe"));
            }

            // The clear action is offered only in popup mode, where the caller is waiting for a
            // selection.
            if(!_isNotPopup)
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BUTTON_CLEAR_TEXT).Text, icon: "CODE.Framework-Icon-No", action: (a, o) => ClearSelection()));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, action: (a, o) => Classes.ViewModelExtensions.Cancel(this)));
            // First throws if TextList has no entry with this binding code, and that failure stops
            // construction.
            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SEARCH10).Text, action: (a, o) => Search());
            ShowAllCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShowAll).Text, action: (a, o) => ShowAll());
            SelectCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), action: (a, o) => Done());

        }

        /// <summary>Company name shown in the view title</summary>
        public string Company
        {
            get => _company;
            // ViewTitle is derived from Company, so both notifications are raised.
            set
            {
                _company = value;
                NotifyChanged(() => Company);
                NotifyChanged(() => ViewTitle);
            }
        }       
        private string _company;

        /// <summary>All customer addresses to display on the screen</summary>
        public ICollectionView AddressesView { get; set; }

        /// <summary>Set the show all command</summary>
        public ViewAction ShowAllCommand { get; set; }

        /// <summary>Allows for the selection of an address</summary>
        public ViewAction SelectCommand { get; set; }

        /// <summary>
        /// Gets the title of the view, may include the company name
        /// </summary>
        /// <value>
        /// The view title.
        /// </value>
        public string ViewTitle => !string.IsNullOrEmpty(Company) ? $"{Helper.GetTextOptionsText(TextBindingName.ADDRESS_SELECT_TITLE)}: {Company}" : Helper.GetTextOptionsText(TextBindingName.ADDRESS_SELECT_TITLE);

        /// <summary>Handles the customer text search function</summary>
        public string SearchString
        {
            get => _searchString;

            // Each assignment refreshes the view, so the filter applies while typing without
            // running SearchCommand.
            set
            {
                _searchString = value;
                AddressesView?.Refresh();
            }
        }
        private string _searchString;

        /// <summary>Gets or sets the search action</summary>
        /// <value>The search action.</value>
        public ViewAction SearchCommand { get; set; }

        /// <summary>Gets or sets a value indicating whether this instance is cancel.</summary>
        /// <value><c>true</c> if this instance is cancel; otherwise, <c>false</c>.</value>
        public bool IsCancel { get; set; }

        /// <summary>The selected address</summary>
        public CustomerAddressDataViewModel SelectedAddress
        {
            get => _selectedAddress;
            set
            {
                // A null value is what callers see after ClearSelection or a cancel.
                _selectedAddress = value;
                NotifyChanged(() => SelectedAddress);
            }
        }
        private CustomerAddressDataViewModel _selectedAddress;

        /// <summary>Full list of available addresses</summary>
        public ObservableCollection<CustomerAddressDataViewModel> Addresses
        {
            get => _addresses;
            set
            {
                _addresses = value;
                NotifyChanged(() => Addresses);
            }
        }
        private ObservableCollection<CustomerAddressDataViewModel> _addresses;

        /// <summary>Gets or sets a value indicating whether the execution has completed successfully</summary>
        public bool Success { get; set; }

        private void LoadRolePermissions()
        {
            // Evaluated once, so the map buttons' availability is fixed for the life of this view
            // model.
            _hasMapping = DispatchHelper.HasMapping();
        }

        private void GetLocations(bool refresh)
        {
            // Enumerating the view rather than Addresses sends only the addresses that pass the
            // current search, in sorted order.
            var records = AddressesView.Cast<CustomerAddressDataViewModel>().ToList();

            if (!records.Any())
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NOT_ADDRESS)); 
                return;
            }

            // An address whose Id is null becomes a null entry, kept at its place in the list.
            var selectedData = records.Select(cont =>
            {
                if (cont.Id == null) return null;

                return new MapAddressDataModel
                {
                    Type = AddressType.Customer,
                    Description = cont.Company,
                    ReferenceId = cont.Id.Value,
                    MapReferenceId = cont.Id.Value,
                    Address1 = cont.Address1,
                    Address2 = cont.Address2,
                    City = cont.City,
                    State = cont.State,
                    Zip = cont.Zip,
                    Latitude = cont.Latitude.Equals(0) ? null : cont.Latitude,
                    Longitude = cont.Longitude.Equals(0) ? null : cont.Longitude,
                    IconModel = new IconDataViewModel(AddressType.Customer)
                };
            }).ToList();

            // The refresh flag chooses the GeolocationMapRefresh action over GeolocationMap; both
            // receive the same address list.
            dynamic result = refresh ? Controller.Action("Dispatch", "GeolocationMapRefresh", new { data = selectedData }) : Controller.Action("Dispatch", "GeolocationMap", new { data = selectedData });

            var mapResult = result.Result as ViewResult;
            // If the action does not return a ViewResult, there is no window to watch and nothing
            // else happens.
            if (mapResult == null) return;
            mapResult.ViewClosed += (a, o) =>
            {
                // The status message appears only when the closing map model reports that its REST
                // operation completed.
                if (o.ViewResult.Model is MapViewModel map && map.RestOperationCompleted)
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ADDRESS_MAP_REFRESHED));
            };
        }

        private void Done()
        {
            // Verify a selection was made and return
            if (SelectedAddress == null) return;

            // Close screen if normal action taken
            //  Else proceed with the proper action passed, also clean close down of this screen
            if (_lookupFilter == null)
                CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);

            // Agreement and HoursAndMapDirections hand off to their screens; any other filter
            // value reaches the default branch and closes the view.
            switch (_lookupFilter)
            {
                case DispatchCustomerLookupFilter.Agreement:
                    AgreementList();
                    break;
                case DispatchCustomerLookupFilter.HoursAndMapDirections:
                    GetHoursAndDirections();
                    break;
                default:
                    CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
                    break;
            }
        }

        private void AgreementList()
        {
            if (SelectedAddress == null) return;

            // The list is titled "Company - Address1", and this lookup closes only when the action
            // returns a ViewResult.
            if (Controller.Action("Dispatch", "AgreementList", new { customerId = SelectedAddress.CustomerId, name = SelectedAddress.Company + " - " + SelectedAddress.Address1, addressId = SelectedAddress.Id }).Result is ViewResult) 
                CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
        }

        private void GetHoursAndDirections()
        {
            // Verify a selection was made and return
            if (SelectedAddress == null) return;

            // The result is discarded and nothing closes the lookup, so it stays open for another
            // address.
            _ = CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "CustomerHoursLocationEdit", new { addressId = SelectedAddress.Id, customerId = SelectedAddress.CustomerId }).Result;
        }

        private void ShowAll()
        {
            // Null makes AddressFilter accept every address again.
            SearchString = null;
            AddressesView?.Refresh();
        }

        private void ClearSelection()
        {
            // Clearing before closing lets the caller read a null SelectedAddress as an explicit
            // "no address".
            SelectedAddress = null;
            CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
        }

        /// <summary>Gets the customer addresses</summary>    
        /// <returns></returns>
        private async System.Threading.Tasks.Task<GetCustomerAddressesResponse> GetCustomerAddresses(GetCustomerAddressesRequest request)
        {            
            // The synchronous service call runs on a worker thread. A null response is replaced
            // with ServiceHelper.PopulateNullResponse, so callers always get an object whose
            // Success they can read.
            return await System.Threading.Tasks.Task.Run(() =>
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request)) as GetCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>());
        }

        private async void LoadAddresses(List<Guid> custIds)
        {
            // One empty Guid cancels the whole lookup. For example, [id1, Guid.Empty] closes the
            // view without loading id1.
            if (custIds.Any() && custIds.All(x => x != Guid.Empty))
            {
                Addresses.Clear();
                foreach (var item in custIds.Where(x => x != Guid.Empty))
                {
                    // Customers are requested one after another, and their addresses are appended
                    // in id order. Default addresses are left out only for the
                    // HoursAndMapDirections filter.
                    var response = await GetCustomerAddresses(new GetCustomerAddressesRequest
                    {
                        CustomerId = item,
                        IncludeDefault = !_lookupFilter.HasValue || _lookupFilter != DispatchCustomerLookupFilter.HoursAndMapDirections
                    });
                    // A failure shows the error for that customer and moves on to the next one, so
                    // partial results stay in the list.
                    if(response.Success)
                    {
                        foreach (var ad in response.Addresses)
                        {
                            var newAdd = new CustomerAddressDataViewModel();
                            Mapper.Map(ad, newAdd);
                            // A non-empty Company overrides the mapped name, so the
                            // single-customer constructor shows one group.
                            newAdd.CustomerName = string.IsNullOrEmpty(Company) ? newAdd.CustomerName : Company;
                            // An empty Guid becomes a null Id, and GetLocations turns such
                            // addresses into null entries.
                            newAdd.Id = ad.Id == Guid.Empty ? null : ad.Id;
                            Addresses.Add(newAdd);
                        }                        
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }

                // Refreshing after all customers are loaded reapplies the filter, grouping and
                // sort to the full set.
                AddressesView?.Refresh();
            }
            else
            {
                // An invalid id list runs before the first await, so the cancel happens inside the
                // constructor.
                OnCancel();
            }
        }

        private void Search()
        {
            // An empty search does nothing here; ShowAll is the way to clear the filter.
            if (string.IsNullOrEmpty(SearchString)) return;

            AddressesView?.Refresh();
        }

        private void OnCancel()
        {
            // IsCancel lets the caller tell a cancelled lookup apart from a cleared selection,
            // since both leave SelectedAddress null.
            IsCancel = true;
            Addresses.Clear();
            SelectedAddress = null;
            CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Matches a case-insensitive substring in any of the five address fields, with null fields
        /// treated as empty. For example, "MAIN" matches Address1 "12 Main St". Company and
        /// customer name are not searched, and items that are not addresses are hidden.
        /// </summary>
        private bool AddressFilter(object item)
        {
            var data = item as CustomerAddressDataViewModel;
            if (data == null) return false;

            if (string.IsNullOrEmpty(SearchString))
                return true;

            var searchString = SearchString.ToLowerInvariant();

            return (data.Address1 ?? string.Empty).ToLowerInvariant().Contains(searchString) ||
                   (data.Address2 ?? string.Empty).ToLowerInvariant().Contains(searchString) ||
                   (data.City ?? string.Empty).ToLowerInvariant().Contains(searchString) ||
                   (data.State ?? string.Empty).ToLowerInvariant().Contains(searchString) ||
                   (data.Zip ?? string.Empty).ToLowerInvariant().Contains(searchString);
        }
    }
}
