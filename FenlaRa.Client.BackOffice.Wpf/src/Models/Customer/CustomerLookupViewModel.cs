/*
 * Drives a customer lookup dialog. It loads pages of customers from the back-office service, lets
 * the user pick one, and then either runs follow-up checks or hands the customer to another
 * dispatch view, closing itself when done. The constructor fixes the contact type and optional
 * dispatch filter, builds the action buttons and may start an initial browse. Browsing and text
 * searches both go through SearchCustomers and land in SetCustomerList, which appends results and
 * advances the shared _page counter, so ShowAll and TriggerSearch reset paging while NextPage
 * repeats whichever mode ran last. Tile alerts from each listed customer feed back into selection
 * and editing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;
using ViewAction = CODE.Framework.Wpf.Mvvm.ViewAction;
using ViewActionLite = FenlaRa.Client.BackOffice.Wpf.Classes.ViewActionLite;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerLookupViewModel : SearchViewModel
    {
        /// <summary>
        /// The optional yard and trip ids matter only to the WorkOrderLookupForTrip filter. When
        /// customerId is given, it starts a second listing of customers related to that pay-to id.
        /// </summary>
        public CustomerLookupViewModel(ContactLookupType contactType, bool validateIdImage = false, bool activeOnly = false, DispatchCustomerLookupFilter? dispatchCustomerLookupFilterType = null, Guid? yardId = null, Guid? tripId = null, Guid? customerId = null) : base(AutoCompleteType.Customer, false)
        {
            CustomerImageLoadQueue = new ConcurrentQueue<Guid>();
            // LookupFilter must be set before LoadActions, which reads it to choose the tile
            // template and to decide whether to add the Agreements action.
            LookupFilter = dispatchCustomerLookupFilterType;
            _loadedYardId = yardId;
            _loadedTripId = tripId;
            ShouldHideMultiYard = !ComputerSettings.FilterCustomerSearchByYard;
            _validateIdImage = validateIdImage;
            _activeOnly = activeOnly;
            // ContactType is assigned before AutoShowAll because ShowAll reads it to pick the
            // filtered or the general request.
            ContactType = contactType;
            // Seeding the search filter from computer settings here means the first search already
            // uses the machine default.
            SelectedCustomerSearchFilter = ComputerSettings.DefaultCustomerSearchFilter;
            LoadActions(contactType);
            // Only Carrier, SellToOrPayTo and Dispatch start with a browse. Other types, SellTo
            // included, show an empty list until the user searches.
            AutoShowAll(contactType);
            RelatedCustId = customerId;
            // A related customer id starts an extra listing by RelatedPayToId. Its response goes
            // through the same SetCustomerList and the same _page counter as the browse above.
            if (RelatedCustId.HasValue)
            {
                AutoShowAll(RelatedCustId.Value);
            }
            ViewTitle = contactType.ToString();
        }

        /// <summary>
        /// True after Add and reset to false by Edit and Select, so after close it tells whether
        /// the add path was taken.
        /// </summary>
        public bool AddCustomerSelected { get; set; }

        public ObservableCollection<AutoCompleteSuggestionItem> AutoCompleteSuggestions
        {
            get { return _autoCompleteSuggestions; }
            set { _autoCompleteSuggestions = value; }
        }

        public ContactLookupType ContactType { get; set; }

        public ObservableCollection<CustomerListDataViewModel> Customers
        {
            get { return _customers; }
            set { _customers = value; }
        }

        public DataTemplate CustomerStyleTemplate { get; set; }
        public ViewAction SelectCustomerCommand { get; set; }

        public Shared.CustomerAddressDataViewModel SelectedAddress { get; set; }

        public CustomerListDataViewModel SelectedCustomer
        {
            get { return _selectedCustomer; }
            // Actions are enabled only for a non-null customer with a non-empty Id.
            // _actionsEnabled is what the Agreements action checks, and InvalidateAllActions makes
            // the buttons re-read it.
            set
            {
                _selectedCustomer = value;
                if (value != null && value.Id != Guid.Empty)
                {
                    _actionsEnabled = true;
                }
                else
                {
                    _actionsEnabled = false;
                }
                // Runs after the new value is stored, so ClearSelectedMenus compares against the
                // new selection rather than the old one.
                ClearSelectedMenus();
                NotifyChanged(() => SelectedCustomer);
                InvalidateAllActions();
            }
        }

        public bool IncludeAllCustomers
        {
            get { return _includeAllCustomers; }
            set
            {
                _includeAllCustomers = value;
                NotifyChanged(() => IncludeAllCustomers);
            }
        }

        /// <summary>
        /// Unsets IsMenuSelected on every listed customer except the selected one. With no
        /// selection it returns early and leaves all tiles as they are.
        /// </summary>
        private void ClearSelectedMenus()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            foreach (var customer in Customers)
            {
                if (customer.Id != SelectedCustomer.Id)
                {
                    customer.IsMenuSelected = false;
                }
            }
        }

        public SearchCustomerDataModel SelectedSearchCustomer
        {
            get { return _selectedSearchCustomer; }
            // Setting a non-null suggestion appends its SuggestedPart to the search text and then
            // starts a new search from page one. A null value is stored but does nothing else.
            set
            {
                _selectedSearchCustomer = value;
                if (_selectedSearchCustomer == null)
                {
                    return;
                }
                if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    NotifyChanged(string.Empty);
                }
                TriggerSearch();
            }
        }

        public AutoCompleteSuggestionItem SuggestionPicked
        {
            // The getter returns a fresh empty item on each read, so a binding never sees a
            // remembered pick.
            get
            {
                return new AutoCompleteSuggestionItem();
            }
            // Unlike SelectedSearchCustomer, picking a suggestion here only extends the search
            // text and does not start a search.
            set
            {
                if (value != null && !string.IsNullOrEmpty(value.SuggestedPart))
                {
                    SearchString += value.SuggestedPart;
                    NotifyChanged(string.Empty);
                }
            }
        }

        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                _viewTitle = value;
                NotifyChanged(() => ViewTitle);
            }
        }

        /// <summary>
        /// SetCustomerList enqueues the id of every customer it processes, including ones already
        /// present in the list.
        /// </summary>
        public ConcurrentQueue<Guid> CustomerImageLoadQueue { get; set; }

        public bool IsCancel { get; set; }

        public ViewActionLite NextPageCommand { get; set; }

        /// <summary>
        /// Marks browse mode and restarts paging at page one.
        /// </summary>
        internal override void ShowAll()
        {
            _isShowAll = true;
            ShowAll(true);
        }

        internal override void ShowAllParent()
        {
            // lookups do not need to trigger an all
        }

        /// <summary>
        /// Leaves browse mode so NextPage pages the text search, and restarts paging at page one.
        /// </summary>
        internal override void TriggerSearch()
        {
            _isShowAll = false;
            TriggerSearch(true);
        }

        /// <summary>
        /// Each service wrapper below has the same shape. It calls the back-office service, and if
        /// the result is not the expected response type, it substitutes a populated null response,
        /// so callers get a response object on which to test Success.
        /// </summary>
        private static CheckCustomerRequirementsResponse CheckCustomerRequirements(CheckCustomerRequirementsRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.CheckCustomerRequirements(request)) as CheckCustomerRequirementsResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<CheckCustomerRequirementsResponse>();
            }
            return response;
        }

        private static GetCustomerResponse GetCustomer(GetCustomerRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCustomer(request)) as GetCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
            }
            return response;
        }

        private static GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetIdentificationFaceImage(request)) as GetIdentificationFaceImageResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetIdentificationFaceImageResponse>();
            }
            return response;
        }

        private static GetTypeCustomerResponse GetTypeCustomer(GetTypeCustomerRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetTypeCustomer(request)) as GetTypeCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTypeCustomerResponse>();
            }
            return response;
        }

        private static SearchCustomersResponse SearchCustomers(SearchCustomersRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SearchCustomers(request)) as SearchCustomersResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SearchCustomersResponse>();
            }
            return response;
        }

        private static VerifyIdentificationImageResponse VerifyIdentificationImage(VerifyIdentificationImageRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.VerifyIdentificationImage(request)) as VerifyIdentificationImageResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<VerifyIdentificationImageResponse>();
            }
            return response;
        }

        /// <summary>
        /// Opens the add modal. Its close is handled by AddCustomerClosed, the same handler Edit
        /// uses.
        /// </summary>
        private void Add()
        {
            AddCustomerSelected = true;
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += AddCustomerClosed;
            Controller.Action("Customer", "AddModal", null, eventSinks);
        }

        /// <summary>
        /// Reloads the saved customer from the service instead of reading the editor's fields. The
        /// lookup closes only when the call succeeds and returns the same Id; otherwise it stays
        /// open. If the closed view's model is not a CustomerEditViewModel, no request is made.
        /// </summary>
        private void AddCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var customerEdit = args.ViewResult.Model as CustomerEditViewModel;
            if (customerEdit != null)
            {
                AsyncWorker.Execute(() =>
                {
                    var request = new GetCustomerRequest { Id = customerEdit.Id, SkipSessionValidation = true };
                    return GetCustomer(request);
                }, response =>
                {
                    if (response.Success && response.Customer.Id == customerEdit.Id)
                    {
                        // A fresh list model is assigned through the setter and then filled by the
                        // mapper. PayToCompany is taken from PayToDisplay separately from the
                        // mapping.
                        SelectedCustomer = new CustomerListDataViewModel();
                        Mapper.Map(response.Customer, SelectedCustomer);
                        SelectedCustomer.PayToCompany = response.Customer.PayToDisplay;

                        Controller.CloseViewForModel(this);
                    }
                }, this);
            }
        }

        /// <summary>
        /// Hands the selected customer to the agreement list, naming them by company or, when that
        /// is empty, by first and last name. The lookup closes only if the action returned a
        /// ViewResult.
        /// </summary>
        private void AgreementList()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            var result = Controller.Action("Dispatch", "AgreementList", new
            {
                CustomerId = SelectedCustomer.Id,
                CustomerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.FirstName + " " + SelectedCustomer.LastName : SelectedCustomer.Company
            }).Result;
            if (result is ViewResult)
            {
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Lists customers related to the given pay-to id across the selected yards. It reads _page
        /// without resetting it, so it requests whatever page is current when it runs.
        /// </summary>
        private void AutoShowAll(Guid payToId)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new SearchCustomersRequest
                {
                    Page = _page,
                    Take = TAKE,
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    RelatedPayToId = payToId,
                    IsShowAll = true
                };
                return SearchCustomers(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetCustomerList(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void AutoShowAll(ContactLookupType contactType)
        {
            // Any contact type not listed falls through the switch and sends no request.
            switch (contactType)
            {
                case ContactLookupType.Carrier:
                case ContactLookupType.SellToOrPayTo:
                case ContactLookupType.Dispatch:
                    ShowAll();
                    break;
            }
        }

        /// <summary>
        /// Final step of an unfiltered selection. If requirements are met, the lookup closes.
        /// Otherwise the user chooses between Edit Customer, which opens the editor and finishes
        /// through AddCustomerClosed, and Ignore, which closes with the current selection. A failed
        /// call shows the error and leaves the lookup open.
        /// </summary>
        private void CheckCustomerRequirements()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new CheckCustomerRequirementsRequest { CustomerId = SelectedCustomer.Id };
                return CheckCustomerRequirements(request);
            }, response =>
            {
                if (response.Success)
                {
                    if (!response.RequirementsMet)
                    {
                        var actions = new List<IViewAction>
                        {
                            new MessageBoxViewAction("Edit Customer", false, (action, o) =>
                            {
                                Edit();
                            }),
                            new MessageBoxViewAction("Ignore", false, (action, o) =>
                            {
                                Controller.CloseViewForModel(this);
                            })
                        };
                        MessageBoxHelper.Show("This customer is missing some requirements. How would you like to proceed?", "Customer Requirements", MessageBoxButtons.OK, MessageBoxImages.Question, actions: actions);
                    }
                    else
                    {
                        Controller.CloseViewForModel(this);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            });
        }

        /// <summary>
        /// There are three outcomes. A missing image or an expired image each ask whether to scan
        /// now: Yes opens the editor and No closes the lookup. A current image closes the lookup at
        /// once. A failed call shows the error and keeps the lookup open.
        /// </summary>
        private void CheckForIdImage()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new VerifyIdentificationImageRequest
                {
                    CustomerId = SelectedCustomer.Id
                };
                return VerifyIdentificationImage(request);
            }, response =>
            {
                if (response.Success)
                {
                    if (!response.Exists)
                    {
                        MessageBoxHelper.ShowQuestion("No ID Image on file.  Scan Now?", "ID on File", MessageBoxButtons.YesNo, r =>
                        {
                            if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                            {
                                Edit();
                            }
                            else
                            {
                                Controller.CloseViewForModel(this);
                            }
                        });
                    }
                    else
                    {
                        if (response.Expired)
                        {
                            MessageBoxHelper.ShowQuestion("The Customer's ID has expired.  Scan Now?", "ID on File", MessageBoxButtons.YesNo, r =>
                            {
                                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                {
                                    Edit();
                                }
                                else
                                {
                                    Controller.CloseViewForModel(this);
                                }
                            });
                        }
                        else
                            Controller.CloseViewForModel(this);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Backs the No Thanks action. The view closes with both the customer and the address
        /// cleared, and unlike Cancel it does not set IsCancel.
        /// </summary>
        private void ClearSelection()
        {
            SelectedCustomer = null;
            SelectedAddress = null;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// With the Address filter, the address lookup opens with event sinks and
        /// GetCustomerLocationClosed finishes the job. With the Agreement filter, the same view
        /// opens with the filter passed along, and this lookup closes right away when a ViewResult
        /// comes back. Any other filter does nothing.
        /// </summary>
        private void CustomerLocationLookup()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += GetCustomerLocationClosed;
            if (LookupFilter == DispatchCustomerLookupFilter.Address)
            {
                Controller.Action("Customer", "CustomerAddressLookup", new { CustomerId = SelectedCustomer.Id, CustomerName = SelectedCustomer.Company }, eventSinks);
            }
            else if (LookupFilter == DispatchCustomerLookupFilter.Agreement)
            {
                var result =
                    Controller.Action("Customer", "CustomerAddressLookup", new
                    {
                        CustomerId = SelectedCustomer.Id,
                        CustomerName = SelectedCustomer.Company,
                        Filter = DispatchCustomerLookupFilter.Agreement
                    }).Result;
                if (result is ViewResult)
                {
                    Controller.CloseViewForModel(this);
                }
            }
        }

        /// <summary>
        /// Opens the edit modal for SelectedCustomer.Id. As with Add, the close goes to
        /// AddCustomerClosed, which reloads the customer and closes the lookup on success.
        /// </summary>
        private void Edit()
        {
            AddCustomerSelected = false;
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += AddCustomerClosed;
            Controller.Action("Customer", "EditModal", new { Id = SelectedCustomer.Id }, eventSinks);
        }

        /// <summary>
        /// Every path closes the lookup. An unexpected model shows a failure notification, a
        /// cancelled or empty pick clears SelectedAddress, and otherwise the picked address is kept
        /// on this model.
        /// </summary>
        private void GetCustomerLocationClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerAddressLookupViewModel;
            if (viewModel == null)
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.TheRequestFailedToProcess), string.Empty);
                Controller.CloseViewForModel(this);
                return;
            }
            if (viewModel.IsCancel || viewModel.SelectedAddress == null)
            {
                SelectedAddress = null;
                Controller.CloseViewForModel(this);
                return;
            }
            SelectedAddress = viewModel.SelectedAddress;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Opens the address list with the hours-and-directions filter. Unlike the other filter
        /// handlers, it leaves the lookup open.
        /// </summary>
        private void GetHoursAndLocation()
        {
            if (SelectedCustomer == null)
            {
                return;
            }

            var result =
                    Controller.Action("Customer", "CustomerAddressList", new
                    {
                        CustomerId = SelectedCustomer.Id,
                        CustomerName = SelectedCustomer.Company,
                        Filter = DispatchCustomerLookupFilter.HoursAndMapDirections
                    }).Result;
        }

        /// <summary>
        /// Keeps the trip work order lookup model, or null when the view was cancelled or returned
        /// another model type, and then closes the lookup.
        /// </summary>
        private void GetWorkOrderClosed(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as LookupWorkOrderForTripViewModel;
            if (viewModel == null || viewModel.IsCancel)
            {
                WorkOrderLookupForTripViewModel = null;
            }
            else
            {
                WorkOrderLookupForTripViewModel = viewModel;
            }
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Button order follows the Add calls: Add, then No Thanks for unfiltered SellToOrPayTo,
        /// SellTo, Carrier or Dispatch lookups, then Agreements for the Agreement filter, then
        /// Cancel. For example, a Dispatch lookup with the Agreement filter gets Add, Agreements
        /// and Cancel, and uses the CustomerTile template.
        /// </summary>
        private void LoadActions(ContactLookupType contactType)
        {
            // NextPageCommand repeats whichever mode ran last, browse or search.
            NextPageCommand = new ViewActionLite(o => NextPage());
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (action, o) =>
            {
                Add();
            }, null, string.Empty, string.Empty, string.Empty, 0, false, false,
    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));
            // The template is CustomerTile for these four types without a filter and for any
            // filtered lookup. MenuTile is used only for other contact types with no filter.
            if ((contactType == ContactLookupType.SellToOrPayTo || contactType == ContactLookupType.SellTo || contactType == ContactLookupType.Carrier || contactType == ContactLookupType.Dispatch) && LookupFilter == null)
            {
                CustomerStyleTemplate = (DataTemplate)Application.Current.FindResource("CustomerTile");
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.NoThanks), false, (action, o) =>
                {
                    ClearSelection();
                }, null, string.Empty, string.Empty, string.Empty, 0, false, false,
    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-No"));
            }
            else if (LookupFilter != null)
            {
                CustomerStyleTemplate = (DataTemplate)Application.Current.FindResource("CustomerTile");
            }
            else
            {
                CustomerStyleTemplate = (DataTemplate)Application.Current.FindResource("MenuTile");
            }
             
            if (LookupFilter != null && LookupFilter == DispatchCustomerLookupFilter.Agreement)
            {
                // This is the only action with a can-execute check. It is tied to _actionsEnabled,
                // so it stays disabled until a customer with a non-empty Id is selected.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.XAgreements), false, (action, o) =>
                {
                    CustomerLocationLookup();
                }, (action, o) => _actionsEnabled, string.Empty, string.Empty, string.Empty, 0, false, false,
    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Yes"));
            }
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (action, o) =>
            {
                // IsCancel is set before closing so that a cancel can be told apart from a
                // selection once the view is gone.
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }, null, string.Empty, string.Empty, string.Empty, 0, false, false,
    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            // The select command is kept out of the Actions collection and is exposed separately
            // through SelectCustomerCommand.
            SelectCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectCustomer), false, (action, o) =>
            {
                Select();
            });
        }
            

        /// <summary>
        /// Maps each dispatch filter to its hand-off. A value with no case does nothing.
        /// </summary>
        private void LookupFilterImplementation()
        {
            switch (LookupFilter)
            {
                case DispatchCustomerLookupFilter.Address:
                    CustomerLocationLookup();
                    break;
                case DispatchCustomerLookupFilter.WorkOrder:
                    WorkOrderList();
                    break;
                case DispatchCustomerLookupFilter.WorkOrderAdd:
                    WorkOrderAdd();
                    break;
                case DispatchCustomerLookupFilter.WorkOrderLookup:
                    WorkOrderLookup();
                    break;
                case DispatchCustomerLookupFilter.WorkOrderLookupForTrip:
                    WorkOrderLookupForTrip();
                    break;
                case DispatchCustomerLookupFilter.Agreement:
                    AgreementList();
                    break;
                case DispatchCustomerLookupFilter.HoursAndMapDirections:
                    GetHoursAndLocation();
                    break;
            }
        }

        /// <summary>
        /// Continues from the current _page without resetting it, because SetCustomerList has
        /// already advanced _page after each non-empty page.
        /// </summary>
        private void NextPage()
        {
            if (_isShowAll)
            {
                ShowAll(false);
                return;
            }
            TriggerSearch(false);
        }

        /// <summary>
        /// A filtered lookup skips the ID and requirement checks and goes straight to its dispatch
        /// hand-off. The ID image check runs only when the computer setting and the constructor's
        /// validateIdImage flag are both on; otherwise requirements are checked.
        /// </summary>
        private void Select()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            if (LookupFilter != null)
            {
                LookupFilterImplementation();
                return;
            }
            AddCustomerSelected = false;
            if (ComputerSettings.PromptForIdentificationImage && _validateIdImage)
            {
                CheckForIdImage();
            }
            else
            {
                CheckCustomerRequirements();
            }
        }

        /// <summary>
        /// Paging works like this: a new search sets _page to 1, and the first non-empty response
        /// clears the list and moves _page to 2. NextPage then requests page 2 and appends. An
        /// empty response on a later page leaves both the list and _page unchanged, so the next
        /// NextPage asks for the same page again.
        /// </summary>
        private void SetCustomerList(IEnumerable<CustomerListInformation> customers)
        {
            // Only page one replaces the list, so an empty first page leaves it empty; later pages
            // append.
            if (_page.Equals(1))
            {
                Customers.Clear();
            }

            // Materialized once so that Any and the loop below do not enumerate the source twice.
            IList<CustomerListInformation> list = customers as IList<CustomerListInformation> ?? customers.ToList();

            if (list.Any())
            {
                _page++;
            }

            foreach (var customerListInformation in list.Where(cust => !_activeOnly || !cust.IsDisabled)) // Only shows enabled customers when '_activeOnly' is set from the constructor
            {
                var customer = customerListInformation.ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
                // The match marker is shown when the customer's PayToId equals RelatedCustId.
                customer.MatchVisibility = customer.PayToId == RelatedCustId ? Visibility.Visible : Visibility.Collapsed;
                // The currency code comes from the cached currency for CurrencyId. If the cache
                // has none, CurrencyCode keeps whatever the conversion gave it.
                var currency = CacheCurrencyRepository.Instance.Get(customer.CurrencyId);
                if (currency != null)
                {
                    customer.CurrencyCode = currency.Code;
                }
                // Each processed customer reports its selection, edit and menu events through
                // OnCustomerAlert.
                customer.Alert += OnCustomerAlert;
                CustomerImageLoadQueue.Enqueue(customer.Id);
                // A customer already present by Id is not added again, which guards against
                // overlap between pages or between the two constructor listings.
                if (Customers.FirstOrDefault(c => c.Id == customerListInformation.Id) == null)
                {
                    Customers.Add(customer);
                }
            }

            // Images are mapped over the whole collection, not only over the customers just added.
            var mapper = new CustomerCollectionImageMapper();
            mapper.Map(Customers);

            // Lets the action buttons re-query their enabled state after the list changes.
            InvalidateAllActions();
        }

        /// <summary>
        /// SelectionChanged runs the full Select path on the current SelectedCustomer, and EditItem
        /// opens the editor for the current SelectedCustomer. MenuSelected moves the selection to
        /// the customer whose Id is RefId. Other alert types are ignored.
        /// </summary>
        private void OnCustomerAlert(object sender, AlertEventArgs e)
        {
            switch (e.AlertType)
            {
                case AlertType.SelectionChanged:
                    Select();
                    break;

                case AlertType.EditItem:
                    Edit();
                    break;

                case AlertType.MenuSelected:
                    SelectCustomerById(e.RefId);
                    break;
            }
            
        }

        /// <summary>
        /// Assigns through the SelectedCustomer setter so that action enabling and menu clearing
        /// apply. The result is true when no listed customer has the id and false when one does.
        /// </summary>
        private bool SelectCustomerById(Guid refId)
        {
            SelectedCustomer = Customers.FirstOrDefault(c => c.Id == refId);
            if (SelectedCustomer == null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The four dispatch-style types browse with ShowAllFiltered. Every other type, PayTo
        /// included, uses ShowAllMethod.
        /// </summary>
        private void ShowAll(bool isPageReset)
        {
            if (isPageReset)
            {
                _page = 1;
            }
            if (ContactType == ContactLookupType.SellToOrPayTo || ContactType == ContactLookupType.SellTo || ContactType == ContactLookupType.Carrier || ContactType == ContactLookupType.Dispatch)
            {
                ShowAllFiltered();
            }
            else
            {
                ShowAllMethod();
            }
        }

        /// <summary>
        /// Clears the search text and asks for one page of customers in the current yard, with
        /// flags derived from ContactType. Because ShowAll sends only SellToOrPayTo, SellTo,
        /// Carrier and Dispatch here, the PayTo flag is false in every request from this method.
        /// </summary>
        private void ShowAllFiltered()
        {
            SearchString = "";
            AsyncWorker.Execute(() =>
            {
                // Dispatch narrows the result unless IncludeAllCustomers is ticked. YardSellToOnly
                // is the negation of the role permission check, so it is true when that permission
                // is not granted.
                var request = new SearchCustomersRequest
                {
                    SellTo = ContactType == ContactLookupType.SellToOrPayTo || ContactType == ContactLookupType.SellTo,
                    PayTo = ContactType == ContactLookupType.PayTo,
                    FreightCarrier = ContactType == ContactLookupType.Carrier,
                    Dispatch = ContactType == ContactLookupType.Dispatch && !IncludeAllCustomers,
                    YardId = YardOptions.YardId,
                    YardSellToOnly = !Helper.LoadRolePermission(81),
                    Page = _page,
                    Take = TAKE,
                    IsShowAll = true
                };
                return SearchCustomers(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetCustomerList(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Browses across every selected yard, and the request depends on FromBuy and the chosen
        /// filter. With FromBuy true and DisplayName selected, it sends IsShowAll false with the
        /// DisplayName filter; any other combination sends IsShowAll true with SmartSearch.
        /// </summary>
        private void ShowAllMethod()
        {
            SearchString = "";
            AsyncWorker.Execute(() =>
            {
                var request = new SearchCustomersRequest
                {
                    Page = _page,
                    Take = TAKE,
                    IsShowAll = !FromBuy || SelectedCustomerSearchFilter != CustomerSearchFilter.DisplayName,
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    SearchFilter = FromBuy && SelectedCustomerSearchFilter == CustomerSearchFilter.DisplayName ? CustomerSearchFilter.DisplayName : CustomerSearchFilter.SmartSearch
                };
                return SearchCustomers(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetCustomerList(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// The filtered search covers the same four types as ShowAll plus PayTo. As a result, a
        /// PayTo lookup browses through ShowAllMethod but searches through TriggerSearchFiltered.
        /// </summary>
        private void TriggerSearch(bool isPageReset)
        {
            if (isPageReset)
            {
                _page = 1;
            }
            if (ContactType == ContactLookupType.SellToOrPayTo || ContactType == ContactLookupType.SellTo || ContactType == ContactLookupType.Carrier || ContactType == ContactLookupType.Dispatch || ContactType == ContactLookupType.PayTo)
                TriggerSearchFiltered();
            else
                TriggerSearchMethod();
        }

        /// <summary>
        /// Blank or whitespace-only text sends no request, so the list keeps its previous contents
        /// even though _page was already reset. Otherwise the text is sent untrimmed, with the
        /// user's search filter and the same ContactType flags as browsing, where PayTo can now be
        /// true.
        /// </summary>
        private void TriggerSearchFiltered()
        {
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }
            AsyncWorker.Execute(() =>
            {
                var request = new SearchCustomersRequest
                {
                    SearchText = SearchString,
                    SellTo = ContactType == ContactLookupType.SellToOrPayTo || ContactType == ContactLookupType.SellTo,
                    PayTo = ContactType == ContactLookupType.PayTo,
                    FreightCarrier = ContactType == ContactLookupType.Carrier,
                    Dispatch = ContactType == ContactLookupType.Dispatch && !IncludeAllCustomers,
                    YardId = YardOptions.YardId,
                    YardSellToOnly = !Helper.LoadRolePermission(81),
                    Page = _page,
                    Take = TAKE,
                    SearchFilter = SelectedCustomerSearchFilter
                };
                return SearchCustomers(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetCustomerList(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Uses the same blank-text guard as the filtered search. The request carries only the
        /// text, paging, the selected yard ids and the search filter.
        /// </summary>
        private void TriggerSearchMethod()
        {
            if (string.IsNullOrEmpty(SearchString.Trim()))
            {
                return;
            }
            AsyncWorker.Execute(() =>
            {
                var request = new SearchCustomersRequest
                {
                    SearchText = SearchString,
                    Page = _page,
                    Take = TAKE,
                    YardIds = SelectedYardCollection.Select(yd => yd.Id).ToList(),
                    SearchFilter = SelectedCustomerSearchFilter
                };
                return SearchCustomers(request);
            }, response =>
            {
                if (response.Success)
                {
                    SetCustomerList(response.Collection);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Unlike the list and lookup hand-offs, this waits until the work order modal closes
        /// before closing the lookup. If the action gives no ViewResult, the lookup stays open.
        /// </summary>
        private void WorkOrderAdd()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            var result = Controller.Action("Dispatch", "WorkOrderAddModal", new { CustomerId = SelectedCustomer.Id }).Result as ViewResult;
            if (result != null)
            {
                result.ViewClosed += (s, e) => Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Closes the lookup as soon as the work order list comes back as a ViewResult, using the
        /// same company-or-full-name rule as AgreementList.
        /// </summary>
        private void WorkOrderList()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            var result = Controller.Action("Dispatch", "WorkOrderList", new { CustomerId = SelectedCustomer.Id, CustomerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.FirstName + " " + SelectedCustomer.LastName : SelectedCustomer.Company }).Result;
            if (result is ViewResult)
            {
                Controller.CloseViewForModel(this);
            }
        }

        private void WorkOrderLookup()
        {
            if (SelectedCustomer == null)
            {
                return;
            }
            var result = Controller.Action("Dispatch", "WorkOrderLookup", new { CustomerId = SelectedCustomer.Id, CustomerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.FirstName + " " + SelectedCustomer.LastName : SelectedCustomer.Company }).Result;
            if (result is ViewResult)
            {
                Controller.CloseViewForModel(this);
            }
        }

        /// <summary>
        /// Needs both the yard id and the trip id from the constructor; without either, it returns
        /// without opening anything. The chosen work order comes back through GetWorkOrderClosed.
        /// </summary>
        private void WorkOrderLookupForTrip()
        {
            if (SelectedCustomer == null || _loadedYardId == null || _loadedTripId == null)
            {
                return;
            }
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed += GetWorkOrderClosed;
            Controller.Action("Dispatch", "WorkOrderLookupForTrip", new { CustomerId = SelectedCustomer.Id, CustomerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? SelectedCustomer.FirstName + " " + SelectedCustomer.LastName : SelectedCustomer.Company, YardId = _loadedYardId.Value, TripId = _loadedTripId.Value }, eventSinks);
        }

        /// <summary>
        /// Page size sent with every customer search request.
        /// </summary>
        private const short TAKE = 40;

        private readonly bool _activeOnly;

        /// <summary>
        /// The trip and yard ids are read only by WorkOrderLookupForTrip.
        /// </summary>
        private readonly Guid? _loadedTripId;

        private readonly Guid? _loadedYardId;

        private readonly bool _validateIdImage;

        private ObservableCollection<AutoCompleteSuggestionItem> _autoCompleteSuggestions = new ObservableCollection<AutoCompleteSuggestionItem>();

        private bool _actionsEnabled;

        private ObservableCollection<CustomerListDataViewModel> _customers = new ObservableCollection<CustomerListDataViewModel>();

        /// <summary>
        /// Next page to request. It starts at 1, is reset by ShowAll and TriggerSearch, and is
        /// advanced by SetCustomerList after each non-empty page.
        /// </summary>
        private short _page = 1;

        /// <summary>
        /// True after ShowAll and false after TriggerSearch. NextPage uses it to decide which
        /// request to repeat.
        /// </summary>
        private bool _isShowAll;

        private CustomerListDataViewModel _selectedCustomer;

        private SearchCustomerDataModel _selectedSearchCustomer;

        private string _viewTitle;

        private bool _includeAllCustomers;

        /// <summary>
        /// Read only by ShowAllMethod, where, together with the DisplayName filter, it changes the
        /// browse request.
        /// </summary>
        public bool FromBuy;

        /// <summary>
        /// Set from the constructor's customerId and compared with each customer's PayToId in
        /// SetCustomerList.
        /// </summary>
        public Guid? RelatedCustId;

        /// <summary>
        /// When non-null, Select hands the chosen customer to LookupFilterImplementation instead of
        /// running the ID and requirement checks.
        /// </summary>
        public DispatchCustomerLookupFilter? LookupFilter;

        /// <summary>
        /// Filled by GetWorkOrderClosed with the trip work order lookup model, or null when that
        /// view was cancelled.
        /// </summary>
        public LookupWorkOrderForTripViewModel WorkOrderLookupForTripViewModel;
    }
}
