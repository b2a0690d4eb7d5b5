/*
 * Backs a screen that lists one customer's quotes. A customer is chosen through a lookup dialog,
 * or loaded by Id when one is passed to the constructor. Either path sets SelectedCustomer,
 * enables the Add action and reloads the list through LoadData. The include-disabled and
 * include-expired filters reload the list only once a customer with a non-empty Id is selected,
 * and closing the add or edit view reloads it as well. The display properties are rebuilt from
 * SelectedCustomer on every read, so its setter raises change notifications for them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class QuoteListViewModel : ViewModel
    {
        /// <summary>
        /// Feeds the Add action's can-execute check. It stays false until a customer is set by the
        /// lookup or by SetCustomer, and InvalidateAllActions must follow any change so the
        /// action's enabled state is refreshed.
        /// </summary>
        private bool _allowAdd;
        private bool _includeDisabled;
        private bool _includeExpired;
        /// <summary>
        /// Starts as a new instance so the display getters and the filter setters can read its
        /// members before any customer is chosen.
        /// </summary>
        private CustomerListDataViewModel _selectedCustomer = new CustomerListDataViewModel();
        /// <summary>
        /// Cleared and refilled by LoadData each time the quotes are fetched.
        /// </summary>
        public ObservableCollection<QuoteListDataModel> QuoteCollection { get; set; } = new ObservableCollection<QuoteListDataModel>();

        public QuoteListViewModel()
        {
            LoadActions();
        }

        /// <summary>
        /// LoadActions runs before LoadCustomer so the Add action already exists when the
        /// asynchronous load finishes and SetCustomer invalidates the actions.
        /// </summary>
        public QuoteListViewModel(Guid customerId)
        {
            CustomerForced = true;
            LoadActions();
            LoadCustomer(customerId);
        }
        public bool CustomerForced { get; set; }


        public ViewAction EditCommand { get; set; }
        public ViewAction GetCustomerCommand { get; set; }

        /// <summary>
        /// The setter stores the flag and re-queries only when a customer is selected. It raises no
        /// change notification of its own.
        /// </summary>
        public bool IncludeDisabled
        {
            get
            {
                return _includeDisabled;
            }

            set
            {
                _includeDisabled = value;
                if (SelectedCustomer.Id == Guid.Empty)
                {
                    return;
                }
                LoadData();
            }
        }

        /// <summary>
        /// Same rule as IncludeDisabled: the value is stored and the list is reloaded only when
        /// SelectedCustomer has a non-empty Id.
        /// </summary>
        public bool IncludeExpired
        {
            get
            {
                return _includeExpired;
            }

            set
            {
                _includeExpired = value;
                if (SelectedCustomer.Id == Guid.Empty)
                {
                    return;
                }
                LoadData();
            }
        }

        public string SearchDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.CustomerSearchBy);
            }
        }

        /// <summary>
        /// The five display properties have no backing fields and are computed from this customer,
        /// so each is notified here; otherwise their bindings would keep the old text.
        /// </summary>
        public CustomerListDataViewModel SelectedCustomer
        {
            get
            {
                return _selectedCustomer;
            }

            set
            {
                _selectedCustomer = value;
                NotifyChanged("SelectedCustomer");
                NotifyChanged("SelectedCustomerNumberDisplay");
                NotifyChanged("SelectedCustomerAddressDisplay");
                NotifyChanged("SelectedCustomerNameDisplay");
                NotifyChanged("SelectedCustomerPhoneDisplay");
                NotifyChanged("SelectedCustomerInfoDisplay");
            }
        }

        /// <summary>
        /// Example: Address1 "A1", empty Address2, City "C", State "S" and Zip "Z" give "A1", a
        /// line break, then "C, S Z". If Address1 is empty but Address2 is set, the result begins
        /// with a line break.
        /// </summary>
        public string SelectedCustomerAddressDisplay
        {
            get
            {
                var address = string.Empty;
                if (!string.IsNullOrEmpty(SelectedCustomer.Address1))
                {
                    address += SelectedCustomer.Address1;
                }

                if (!string.IsNullOrEmpty(SelectedCustomer.Address2))
                {
                    address = address + "\r\n" + SelectedCustomer.Address2;
                }

                if (!string.IsNullOrEmpty(SelectedCustomer.City))
                {
                    address = address + "\r\n" + SelectedCustomer.City;
                }

                if (!string.IsNullOrEmpty(SelectedCustomer.State))
                {
                    address = address + ", " + SelectedCustomer.State;
                }

                if (!string.IsNullOrEmpty(SelectedCustomer.Zip))
                {
                    address = address + " " + SelectedCustomer.Zip;
                }

                return address;
            }
        }

        /// <summary>
        /// Joins address, name and phone on separate lines. The name line is always appended,
        /// because the name display contains at least a space even when both name parts are empty.
        /// </summary>
        public string SelectedCustomerInfoDisplay
        {
            get
            {
                var info = string.Empty;
                if (!string.IsNullOrEmpty(SelectedCustomerAddressDisplay))
                {
                    info += SelectedCustomerAddressDisplay;
                }

                if (!string.IsNullOrEmpty(SelectedCustomerNameDisplay))
                {
                    info = info + "\r\n" + SelectedCustomerNameDisplay;
                }

                if (!string.IsNullOrEmpty(SelectedCustomerPhoneDisplay))
                {
                    info = info + "\r\n" + SelectedCustomerPhoneDisplay;
                }

                return info;
            }
        }

        /// <summary>
        /// Null name parts concatenate as empty text, so a customer with no names yields a single
        /// space.
        /// </summary>
        public string SelectedCustomerNameDisplay
        {
            get
            {
                return SelectedCustomer.FirstName + " " + SelectedCustomer.LastName;
            }
        }

        /// <summary>
        /// Compares only against the empty string. For a number "1045" the result is "#1045";
        /// string.ToString with a culture returns the same text.
        /// </summary>
        public string SelectedCustomerNumberDisplay
        {
            get
            {
                if (SelectedCustomer.CustomerNumber != string.Empty)
                {
                    return "#" + SelectedCustomer.CustomerNumber.ToString(CultureInfo.InvariantCulture);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Example: Phone "P" with Extension "E" gives "P xE". An empty or null phone is returned
        /// unchanged.
        /// </summary>
        public string SelectedCustomerPhoneDisplay
        {
            get
            {
                string phone = SelectedCustomer.Phone;
                if (!string.IsNullOrEmpty(SelectedCustomer.Phone))
                {
                    phone = phone + " x" + SelectedCustomer.Extension;
                }
                return phone;
            }
        }

        public QuoteListDataModel SelectedQuote { get; set; }

        /// <summary>
        /// Opens the customer lookup view. The choice is read only when that view closes, in
        /// GetCustomerClosed.
        /// </summary>
        private void GetCustomer()
        {
            var resultSinks = new ViewResultEventSinks();
            resultSinks.ViewClosed += GetCustomerClosed;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { LookupType = ContactLookupType.Customer },
                resultSinks);
        }

        /// <summary>
        /// Returns without changes when the closed view's model is not a lookup model or nothing
        /// was selected. Otherwise SelectedCustomer is assigned before LoadData, because the
        /// request reads its Id.
        /// </summary>
        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var vm = args.ViewResult.Model as CustomerLookupViewModel;
            if (vm == null)
            {
                return;
            }
            var customer = vm.SelectedCustomer;
            if(customer == null)
            {
                return;
            }

            SelectedCustomer = customer;
            _allowAdd = true;
            InvalidateAllActions();
            LoadData();
        }

        /// <summary>
        /// The as cast turns a null or wrongly typed result into null, which is replaced by the
        /// object from PopulateNullResponse before returning.
        /// </summary>
        private static GetCustomerResponse GetManualCustomer(GetCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomer(request), false) as GetCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
            }
            return response;
        }

        /// <summary>
        /// Same fallback as GetManualCustomer, applied to the quote list response.
        /// </summary>
        private static GetQuoteListByCustomerResponse GetQuoteListByCustomer(GetQuoteListByCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetQuoteListByCustomer(request), false) as GetQuoteListByCustomerResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetQuoteListByCustomerResponse>();
            }
            return response;
        }

        /// <summary>
        /// Add joins the view's Actions list, and its can-execute returns _allowAdd. The lookup and
        /// edit commands are exposed as separate properties instead.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Add", false, 
                (a, o) =>
                    {
                        if (SelectedCustomer == null)
                        {
                            return;
                        }

                        // Opens the add view for the selected customer's Id. If the call yields a
                        // ViewResult, the list reloads when that view closes.
                        var result = Controller.Action("Quote", "QuoteAdd", new { Id = SelectedCustomer.Id }).Result as ViewResult;
                        if (result != null)
                        {
                            result.ViewClosed += (s, e) => LoadData();
                        }
                    },
                (a, o) => _allowAdd, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));
            Actions.Add(new CloseCurrentViewAction(this));
            
            GetCustomerCommand = new ViewAction("Lookup Name", false, (a, o) => GetCustomer(), null);
                EditCommand = new ViewAction("Edit", false,
                                              (a, o) =>
                                              {
                                                  if (SelectedQuote == null)
                                                  {
                                                      return;
                                                  }

                                                  // Passes both the quote Id and the customer Id. The
                                                  // list reloads when the edit view closes, so changes
                                                  // made there appear.
                                                  var result = Controller.Action("Quote", "QuoteEdit", new
                                                  {
                                                      Id = SelectedQuote.Id,
                                                      CustomerId = SelectedCustomer.Id,
                                                  }).Result as ViewResult;
                                                  if (result != null)
                                                  {
                                                      result.ViewClosed += (s, e) => LoadData();
                                                  }
                                              }, null);
        }

        /// <summary>
        /// The request runs in the AsyncWorker's first delegate and the result is applied in the
        /// second. When Success is false nothing happens: the customer stays unset and Add stays
        /// disabled.
        /// </summary>
        private void LoadCustomer(Guid customerId)
        {
            AsyncWorker.Execute(() =>
            {
                var request = new GetCustomerRequest { Id = customerId };
                request.SkipSessionValidation = true;
                return GetManualCustomer(request);
            },
                response =>
                {
                    if (response.Success)
                    {
                        SetCustomer(response.Customer);
                    }
                }, this);
        }


        /// <summary>
        /// The collection is cleared before the fetch starts, so the old quotes vanish even when
        /// the request fails. The customer Id and both filters are read when the worker runs the
        /// request, and on success each returned quote is copied into a QuoteListDataModel in the
        /// order received.
        /// </summary>
        private void LoadData()
        {
            QuoteCollection.Clear();
            AsyncWorker.Execute(() => GetQuoteListByCustomer(new GetQuoteListByCustomerRequest{CustomerId= SelectedCustomer.Id, IncludeExpiredQuotes = IncludeExpired, IncludeDisabled = IncludeDisabled}),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var list in response.QuoteList)
                        {
                            QuoteCollection.Add(new QuoteListDataModel
                            {
                                Id = list.Id,
                                Description = list.Description,
                                Expiration = list.Expiration,
                                QuoteNumber = list.QuoteNumber,
                                CommoditiesAssigned = list.CommoditiesAssigned,
                                IsReviewed = list.IsReviewed,
                                IsDisabled = list.IsDisabled,
                            });
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Maps the service's customer onto a new list model and assigns it through the property so
        /// the display notifications fire. It then follows the same steps as GetCustomerClosed:
        /// enable Add, refresh the actions and load the quotes.
        /// </summary>
        private void SetCustomer(CustomerInformation customer)
        {
            var selectedCustomer = new CustomerListDataViewModel();
            Mapper.Map(customer, selectedCustomer);
            SelectedCustomer = selectedCustomer;

            
            _allowAdd = true;
            
            InvalidateAllActions();
            LoadData();
        }
    }
}
