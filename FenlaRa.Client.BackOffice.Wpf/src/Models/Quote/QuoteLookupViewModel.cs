/*
 * Looks up one customer by id, loads that customer's quotes from the back-office service, and lets
 * the user add, edit, pick or cancel. The first constructor lists whole quotes. The second also
 * takes a commodity id and switches to price lookup mode, which lists one entry per matching
 * commodity line. Control runs from the constructor to LoadCustomer, then SetCustomer, which
 * enables Add and calls LoadData, which calls SetCollections. LoadData runs again when
 * IncludeExpired or IncludeDisabled changes and when an Add or Edit view closes. Select and the
 * cancel action close the view and leave SelectedQuote or SelectedQuoteCommodity for the caller to
 * read.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    public class QuoteLookupViewModel : ViewModel, IViewModelExtended
    {
        #region : Class Variables :

        /// <summary>
        /// Quote-mode list; SetCollections replaces this object on each successful load instead of
        /// filling it.
        /// </summary>
        private ObservableCollection<QuoteListDataModel> _quoteCollection = new ObservableCollection<QuoteListDataModel>();
        /// <summary>
        /// False until a customer has loaded; the Add action's can-execute check returns this flag.
        /// </summary>
        private bool _allowAdd;
        /// <summary>
        /// Price-mode list; it is only ever cleared and filled in place, never replaced.
        /// </summary>
        private ObservableCollection<QuoteCommodityDataModel> _quoteCommodityCollection = new ObservableCollection<QuoteCommodityDataModel>();
        /// <summary>
        /// Starts as an empty instance so the constructors can store the customer id before the
        /// real record arrives; SetCustomer replaces it.
        /// </summary>
        private CustomerListDataViewModel _selectedCustomer = new CustomerListDataViewModel();
        /// <summary>
        /// Null in quote mode; SetCollections compares each commodity line's CommodityId against
        /// it.
        /// </summary>
        private Guid? _commodityId;
        /// <summary>
        /// Picks the mode: it decides which list SetCollections fills, which selection Select and
        /// ClearSelection use, and whether the request asks for the full dataset.
        /// </summary>
        private bool _isPriceLookup;

        #endregion


        #region : Constructor :

        /// <summary>
        /// Quote mode: the id is written onto the placeholder customer before LoadCustomer, so the
        /// Include setters' empty-id check already sees it. Add stays disabled until SetCustomer
        /// runs.
        /// </summary>
        public QuoteLookupViewModel(Guid customerId)
        {
            SelectedCustomer.Id = customerId;
            LoadCustomer(SelectedCustomer.Id);
            LoadCommands();
        }

        /// <summary>
        /// Price lookup mode: the commodity id and the mode flag must be set before LoadCustomer,
        /// because LoadData reads both when it builds the request and filters the results.
        /// </summary>
        public QuoteLookupViewModel(Guid customerId, Guid commodityId)
        {
            SelectedCustomer.Id = customerId;
            _commodityId = commodityId;
            _isPriceLookup = true;
            LoadCustomer(SelectedCustomer.Id);
            LoadCommands();
        }

        #endregion


        #region : ViewAction :

        /// <summary>
        /// Exposed as a property and, unlike the other commands, not added to Actions.
        /// </summary>
        public ViewAction EditCommand { get; set; }

        #endregion


        #region : Public Properties :

        /// <summary>
        /// The setter raises a change because SetCollections swaps in a new collection object.
        /// </summary>
        public ObservableCollection<QuoteListDataModel> QuoteCollection
        {
            get { return _quoteCollection; }
            set { _quoteCollection = value; NotifyChanged("QuoteCollection"); }
        }

        /// <summary>
        /// No notification here; the list is only changed through Clear and Add, which raise
        /// collection events themselves.
        /// </summary>
        public ObservableCollection<QuoteCommodityDataModel> QuoteCommodityCollection
        {
            get { return _quoteCommodityCollection; }
            set { _quoteCommodityCollection = value; }
        }

        /// <summary>
        /// The display properties below are computed from this object, so each one gets a change
        /// notice too. Setting Id on the existing instance, as the constructors do, raises none of
        /// them.
        /// </summary>
        public CustomerListDataViewModel SelectedCustomer
        {
            get { return _selectedCustomer; }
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
        /// Builds the address block: a line break goes before Address2 and City, ", " before State
        /// and a space before Zip. For example, "12 Main St", City "Springfield", State "IL" and
        /// Zip "62701" give "12 Main St\r\nSpringfield, IL 62701". If Address1 is empty, the result
        /// starts with a line break.
        /// </summary>
        public string SelectedCustomerAddressDisplay
        {
            get
            {
                string address = string.Empty;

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
        /// Joins address, name and phone with line breaks. The name part always contains at least
        /// the separating space, so it is never empty and its line is always appended.
        /// </summary>
        public string SelectedCustomerInfoDisplay
        {
            get
            {
                string info = string.Empty;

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

        public string SelectedCustomerNameDisplay
        {
            get
            {
                return SelectedCustomer.FirstName + " " + SelectedCustomer.LastName;
            }
        }

        /// <summary>
        /// Adds a '#' prefix, so "1042" becomes "#1042". It returns empty only when CustomerNumber
        /// is exactly the empty string.
        /// </summary>
        public string SelectedCustomerNumberDisplay
        {
            get
            {
                if (SelectedCustomer.CustomerNumber != string.Empty)
                {
                    return '#' + SelectedCustomer.CustomerNumber.ToString(CultureInfo.InvariantCulture);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Whenever a phone is present, " x" and the extension are appended, so "555-1234" with
        /// extension "12" gives "555-1234 x12". An empty extension still leaves the trailing " x".
        /// </summary>
        public string SelectedCustomerPhoneDisplay
        {
            get
            {
                string phoneNumber = SelectedCustomer.Phone;
                if (!string.IsNullOrEmpty(SelectedCustomer.Phone))
                {
                    phoneNumber = phoneNumber + " x" + SelectedCustomer.Extension;
                }

                return phoneNumber;
            }
        }

        /// <summary>
        /// Edit reads this for the quote id. Select requires it in quote mode, and ClearSelection
        /// resets it in that mode.
        /// </summary>
        public QuoteDataModel SelectedQuote { get; set; }
        /// <summary>
        /// Select requires this in price lookup mode, and ClearSelection resets it in that mode.
        /// </summary>
        public QuoteCommodityDataModel SelectedQuoteCommodity { get; set; }

        public bool IsCancel { get; set; }

        #endregion

 
        #region : Public Methods : 

        /// <summary>
        /// The value is stored before LoadData runs because the request reads it from this
        /// property. The reload is skipped only while the customer id is Guid.Empty.
        /// </summary>
        public bool IncludeExpired
        {
            get { return _includeExpired; }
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
        bool _includeExpired; 

        /// <summary>
        /// Works like IncludeExpired. SetCollections still drops disabled quotes in price lookup
        /// mode, whatever this flag says.
        /// </summary>
        public bool IncludeDisabled
        {
            get { return _includeDisabled; }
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
        bool _includeDisabled; 

        #endregion

        #region : Private Methods :

        /// <summary>
        /// The captions for the last three actions come from TextOptions.TextList through First(),
        /// which throws if no entry has the requested binding code.
        /// </summary>
        private void LoadCommands()
        {
            // Opens the QuoteAdd view for this customer and reloads the quotes once that view
            // closes. The can-execute lambda returns _allowAdd, which InvalidateAllActions
            // re-checks after SetCustomer sets it.
            Actions.Add(new ViewAction("Add", false,
                                       delegate
                                       {
                                           if (SelectedCustomer == null)
                                           {
                                               return;
                                           }

                                           // If the result is not a ViewResult, the cast gives
                                           // null and no reload is hooked.
                                           var result = Controller.Action("Quote", "QuoteAdd", new { customerId = SelectedCustomer.Id }, null).Result as ViewResult;
                                           
                                           if (result != null)
                                           {
                                               result.ViewClosed += (s, e) => LoadData(); 
                                           }

                                       }, (action, data) => _allowAdd, brushResourceKey: "CODE.Framework-Icon-Add"));

            // Needs a SelectedQuote; passes both the quote id and the customer id, and reloads the
            // list when the edit view closes.
            EditCommand = new ViewAction("Edit", false,
                                       delegate
                                       {
                                           if (SelectedQuote == null)
                                           {
                                               return;
                                           }

                                           var result = Controller.Action("Quote", "QuoteEdit", new { quoteId = SelectedQuote.Id, customerId = SelectedCustomer.Id }, null).Result as ViewResult;

                                           if (result != null)
                                           {
                                               result.ViewClosed += (s, e) => LoadData();
                                           }

                                       });

            // Cancel-selection action: clears the mode's selection, then closes, so the caller
            // reads null.
            Actions.Add(new ViewAction(TextOptions.TextList.Where(t => t.BindingCodeEnum == TextBindingName.TextModelQuoteLookupCancelSelectQuoteAction).First().Text, false,
                                       delegate
                                       {
                                           ClearSelection();
                                       }, null, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Select action: closes only when the current mode has a selection.
            Actions.Add(new ViewAction(TextOptions.TextList.Where(t => t.BindingCodeEnum == TextBindingName.TextModelQuoteLookupSelectQuote).First().Text, false,
                                       delegate
                                       {
                                          Select(); 
                                       }, null, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Close action: calls the inherited Cancel and does not touch either selection
            // property.
            Actions.Add(new ViewAction(TextOptions.TextList.Where(t => t.BindingCodeEnum == TextBindingName.TextModelQuoteLookupClose).First().Text, false,
                                       delegate
                                       {
                                           this.Cancel(null);
                                       }, null, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// Without a selection for the current mode, it returns and the view stays open.
        /// </summary>
        private void Select()
        {
            if (_isPriceLookup)
            {
                if (SelectedQuoteCommodity == null)
                {
                    return;
                }
            }
            else
            {
                if (SelectedQuote == null)
                {
                    return;
                }
            }

            Controller.CloseViewForModel(this);
        }

        private void ClearSelection()
        {
            // Each branch clears the selection the current mode uses, so the caller reads no
            // selection.
            if (!_isPriceLookup)
            {
                SelectedQuote = null;
            }
            else if (_isPriceLookup)
            {
                SelectedQuoteCommodity = null;
            }

            // Closing comes after clearing, so whoever handles the close already sees null.
            Controller.CloseViewForModel(this);
        }

        #region : Customer Calls :



        /// <summary>
        /// A null or wrongly typed response is replaced by PopulateNullResponse, and the callers
        /// then read Success directly.
        /// </summary>
        static GetQuoteListByCustomerResponse GetQuoteListByCustomer(GetQuoteListByCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetQuoteListByCustomer(request)) as GetQuoteListByCustomerResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetQuoteListByCustomerResponse>();
        }

        static GetCustomerResponse GetCustomer(GetCustomerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomer(request)) as GetCustomerResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
        }

        #endregion

        #region : Customer Async :

        /// <summary>
        /// SkipSessionValidation is set on this request. On failure nothing happens: the
        /// placeholder customer stays, Add stays disabled and no quotes load.
        /// </summary>
        private void LoadCustomer(Guid customerId)
        {
            AsyncWorker.Execute
                (
                    () =>
                    GetCustomer(new GetCustomerRequest()
                    {
                        Id = customerId,
                SkipSessionValidation=true,
                    }),
                    response =>
                    {
                        if (response.Success)
                        {
                            SetCustomer(response.Customer);
                        }
                    },
                    this
                );
        }

        /// <summary>
        /// Assigning a new empty instance raises the display notifications before Mapper.Map fills
        /// it. After that, Add is enabled and the quote load starts.
        /// </summary>
        private void SetCustomer(CustomerInformation customer)
        {

            SelectedCustomer = new CustomerListDataViewModel();
            Mapper.Map(customer, SelectedCustomer);

            _allowAdd = true;
            InvalidateAllActions();

            LoadData();
        }

        #endregion

        #region : Quedt List :

        /// <summary>
        /// Loads the list of quotes.
        /// </summary>
        private void LoadData()
        {
            // Both lists are emptied before the request, so a failed response leaves no earlier
            // quotes on screen.
            QuoteCollection.Clear();
            QuoteCommodityCollection.Clear();

            // The full dataset is requested only in price lookup mode, which needs each quote's
            // commodity lines. The include flags come from the two properties.
            AsyncWorker.Execute
                (
                   () => GetQuoteListByCustomer(
                   new GetQuoteListByCustomerRequest()
                   {
                       CustomerId = SelectedCustomer.Id,
                       GetFullDataset = _isPriceLookup,
                       IncludeExpiredQuotes = IncludeExpired,
                       IncludeDisabled = IncludeDisabled
                   }),
                    response =>
                    {
                        if (response.Success)
                        {
                            SetCollections(response);
                        }
                        else
                        {
                            // On failure the error is shown and both lists stay empty.
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                    this
                );
        }

        private void SetCollections(GetQuoteListByCustomerResponse response)
        {
            if(_isPriceLookup)
            {
                //the QuoteCommodityCollection will contain the same Quote for
                //every commodity that has a match ( has a Commodity with the same GUID).
                //Which may seem redundant but will contain a price point for every matching Commodity price
                //so we will return one or several Quotes in the results(QuoteCommodityDataModel).
                foreach(var quote in response.FullQuoteList.Where(qt => !qt.IsDisabled && qt.Commodities.Any(cm => cm.CommodityId == _commodityId)))
                {
                    // Every matching line becomes its own entry, so a quote with two lines for the
                    // same commodity yields two entries.
                    foreach(var match in quote.Commodities.Where(cm=> cm.CommodityId == _commodityId))
                    {
                        // Each entry takes the quote's CustomerId and Company; the commodity
                        // line's fields are then mapped onto it.
                        var qcdm = new QuoteCommodityDataModel(quote.CustomerId, quote.Company);
                        Mapper.Map(match,qcdm);
                        QuoteCommodityCollection.Add(qcdm);
                    }
                }

                return;
            }
            else
            {
            // The list object is replaced rather than filled, unlike the price lookup branch which
            // fills the existing one.
            QuoteCollection = new ObservableCollection<QuoteListDataModel>(response.QuoteList.ConvertListType<QuoteListInformation, QuoteListDataModel>());
            }
        }

        #endregion

        #endregion

    }
}
