/*
 * Edits one dispatch agreement for a customer. It loads its lists and record through a chain of
 * service calls: the permitted yards, then the container types, then either the stored agreement
 * or fresh defaults. Setting CustomerId or OriginatingYardId from any source starts further loads,
 * for the customer's details and addresses or for the yard's commodities. Picking an address,
 * commodity or freight rate copies that choice into the flat fields that PreSave validates and
 * SaveData maps into a DispatchAgreementInformation. Closing the view posts the current session
 * back so it can be cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CustomerAddressDataViewModel = FenlaRa.Client.BackOffice.Wpf.Models.Shared.CustomerAddressDataViewModel;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;
using SharedBindingTexts = FenlaRa.Service.Contracts.BackOffice.TextBindingName;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// The view model is both the bound surface of the agreement form and the source object that
    /// SaveData maps, so property names double as the mapping contract with
    /// DispatchAgreementInformation.
    /// </summary>
    public class EditAgreementViewModel : IdentifiableViewModel, IViewModelExtended
    {
        #region Constructor
        /// <summary>
        /// An empty id means a new agreement, which LoadData fills with defaults; any other id is
        /// fetched from the service. The address id is optional and only guides which address is
        /// preselected.
        /// </summary>
        public EditAgreementViewModel(Guid id, Guid customerid, Guid? addressid = null)
        {
            // Assigning CustomerId goes through its setter, so a non-empty customer starts both
            // the customer and address loads here. SetCustomerAddressCollection reads
            // CustomerAddressId only when it handles the address response, so it matches against
            // the value assigned next.
            CustomerId = customerid;
            CustomerAddressId = addressid;

            #region Load YardList
            // Starts the load chain: yards first, then container types, then the agreement or
            // defaults. A failed yard load stops the chain, so neither agreement data nor defaults
            // are applied.
            LoadYardList(id);
            #endregion

            #region Actions
            // Print and Edit test the constructor's id, not the Id property, so they stay disabled
            // for a new agreement even after LoadDefaults gives it a fresh Guid.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintText), false, a => Print(), a => id != Guid.Empty, iconStyle: "CODE.Framework-Icon-Print"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditText), false, a => EditWorkOrder(), a => id != Guid.Empty, iconStyle: "CODE.Framework-Icon-Link"));
            // Save and Cancel have no can-execute test; validation happens inside PreSave instead.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SaveText), false, a => PreSave(), iconStyle: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelText), false, a => this.Cancel(), iconStyle: "CODE.Framework-Icon-ClosePane"));
            #endregion

            CustomerLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.CustomerLookupText), false, a => CustomerLookup());
            FreightRateLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.FreightRatesText), false, a => FreightRateLookup());
            // On close, a SaveDispatchAgreementRequest is built only to carry the processed
            // session, which SessionHelper then posts for clearing with the model and session ids.
            Closed += (sender, args) =>
            {
                var request = new SaveDispatchAgreementRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)};
                SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
            };
        }
        #endregion

        #region Constructor Value

        #region Member Variables

        private bool _isSaved;
        /// <summary>
        /// Set only while GetCustomerClosed applies a lookup result, so the CustomerId setter skips
        /// its own customer fetch and does not overwrite details that were just copied from the
        /// lookup.
        /// </summary>
        private bool _isCustomerLookup;
        private bool _isActive;
        private bool _isDisabled;
        private Guid _originatingYardId;
        private int _expectedDaysBetweenSwaps;
        private Guid _customerId;
        private string _customer;
        private string _customerNumber;
        private string _customerLocation;
        private string _customerAddress1;
        private string _customerAddress2;
        private string _customerCity;
        private string _customerState;
        private string _customerZip;
        private string _cityStateZipDisplay;
        private CommodityListDataViewModel _selectedCommodity;
        private CustomerAddressDataViewModel _selectedAddress;
        private DateTime _beginDate;
        private DateTime _endDate;
        private string _haulingCommodity;
        private decimal _haulingFee;

        /// <summary>
        /// The collections are created once and refilled in place by the Set*Collection methods, so
        /// bindings to the same instance keep working across reloads.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        private ObservableCollection<ContainerTypeDataViewModel> _dispatchContainerTypes = new ObservableCollection<ContainerTypeDataViewModel>();
        private ObservableCollection<CommodityListDataViewModel> _commodityList = new ObservableCollection<CommodityListDataViewModel>();
        private ObservableCollection<CustomerAddressDataViewModel> _customerAddressList = new ObservableCollection<CustomerAddressDataViewModel>();

        #endregion Member Variables
        #endregion Constructor Value


        #region Properties

        public string ActiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active);}
        }
        public string InactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DispatchAgreementText); }
        }
        public string GeneralDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GeneralText); }
        }
        public string AddressDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Address1Text); }
        }
        public string Address2Display
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Address1Text); }
        }
        /// <summary>
        /// Builds a label by joining three text lookups with ", ", for example the city, state and
        /// zip captions in that order.
        /// </summary>
        public string CityStateZipDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CityText) + ", " + Helper.GetTextOptionsText(TextBindingName.StateText) + ", " + Helper.GetTextOptionsText(TextBindingName.ZipText); }
        }
        public string DispatchDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TripText); }
        }
        public string SwapsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Swaps); }
        }
        public string LastSwapDateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LastSwapDate); }
        }
        public string DaysSinceLastSwapDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DaysSinceLastSwap); }
        }
        public string AverageDaysBetweenSwapsDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AverageDaysBetweenSwaps); }
        }
        public string SwapsSinceInceptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SwapsSinceInception); }
        }
        public string CustomerDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CustomerText); }
        }
        public string CustomerNameDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CompanyText); }
        }
        public string SelectYardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectYardText); }
        }
        public string AgreementDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AgreementText); }

        }
        public string ContainerTypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ContainerTypeText); }
        }
        public string CommodityDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CommodityText); }
        }
        /// <summary>
        /// The agreement caption with " #" appended, used as the label for DispatchAgreementNumber.
        /// </summary>
        public string AgreementNumberDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AgreementText) + " #"; }
        }
        public string DateCreatedDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.DateText);}
        }
        public string ContainerCountDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.ContainerCountText);}
        }
        public string StartDateDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.StartDateText );}
        }
        public string EndDateDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.EndDateText );}
        }
        public string ExpectedDaysBetweenSwapsDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.ExpectedDaysBetweenSwapsText);}
        }
        public string RentalFeeDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.RentalFeeText);}
        }
        public string RentalPeriodTypeDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.RentalPeriodTypeText);}
        }
        public string HaulingFeeDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.HaulingFeeText);}
        }
        public string PriorityDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.PriorityText);}
        }
        public string NotesDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.NotesText);}
        }
        public string WorkOrderNotesDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.WorkOrderNotesText);}
        }
        public string IsDisabledDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.DisabledText);}
        }
        public string LocationDisplay
        {
            get{ return Helper.GetTextOptionsText(TextBindingName.LocationText);}
        }
        public string HaulingFeeCommodityDisplay
        {
            get { return Helper.GetTextOptionsText(SharedBindingTexts.HaulingFeeCommodityText); }
        }

        public ViewAction CustomerLookupCommand { get; set; }
        public ViewAction FreightRateLookupCommand { get; set; }

        /// <summary>
        /// IsActive and IsDisabled are kept as opposites: each setter writes both backing fields,
        /// so reading either after any assignment gives a consistent pair.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                // InactiveVisible is computed from IsActive, so it is notified here alongside
                // IsActive.
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }
        /// <summary>
        /// Visible when the agreement is not active and Collapsed otherwise; it has no backing
        /// field and is recomputed on each read.
        /// </summary>
        public System.Windows.Visibility InactiveVisible
        {
            get
            {
                if (!IsActive)
                    return System.Windows.Visibility.Visible;
                return System.Windows.Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Writes both flags but only notifies IsDisabled; SetData follows mapping with an IsActive
        /// assignment so the active flag and InactiveVisible also refresh.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }
        public Guid Id { get; set; }
        public Guid? CustomerAddressId { get; set; }
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Holds the description of the chosen freight rate, set by GetFreightCommodityClosed
        /// together with HaulingFreightRateId and HaulingFee.
        /// </summary>
        public string HaulingFreightRate
        {
            get { return _haulingCommodity; }
            set
            {
                _haulingCommodity = value;
                NotifyChanged("HaulingFreightRate");
            }
        }
        public Guid? HaulingFreightRateId { get; set; }
        public string Commodity { get; set; }
        public Guid CreatedByUserId { get; set; }
        /// <summary>
        /// Changing the yard reloads the commodity list for that yard; no change notification is
        /// raised for the yard itself.
        /// </summary>
        public Guid OriginatingYardId
        {
            get { return _originatingYardId; }
            set
            {
                _originatingYardId = value;
                // An empty yard skips the reload, so the previous commodity list and selection
                // stay in place.
                if (value == Guid.Empty)
                    return;
                LoadCommodity();
            }
        }

        public string CreatedBy { get; set; }
        public Guid? ContainerTypeId { get; set; }
        public int ContainerCount { get; set; }
        public DateTime BeginDate
        {
            get { return _beginDate; }
            set 
            { 
                _beginDate = value;
                NotifyChanged("BeginDate");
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
        public int ExpectedDaysBetweenSwaps
        {
            get { return _expectedDaysBetweenSwaps; }
            set
            {
                _expectedDaysBetweenSwaps = value;
                NotifyChanged("ExpectedDaysBetweenSwaps");
                
            }
        }
        public decimal RentalFee { get; set; }
        public RentalPeriodType RentalPeriodType { get; set; }
        public decimal HaulingFee
        {
            get { return _haulingFee; }
            set
            {
                _haulingFee = value;
                NotifyChanged("HaulingFee");
            }
        }
        public string Notes { get; set; }
        public string WorkOrderNotes { get; set; }
        public PriorityType PriorityType { get; set; }
        public long DispatchAgreementNumber { get; set; }
        public DateTime DateCreated { get; set; }

        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }

        /// <summary>
        /// Setting a non-empty customer triggers the loads of the customer's details and addresses,
        /// both handled asynchronously.
        /// </summary>
        public Guid CustomerId
        {
            get { return _customerId; }
            set
            {
                _customerId = value;
                // Clearing the customer with Guid.Empty, as GetCustomerClosed does on a cancelled
                // lookup, starts no loads.
                if (_customerId == Guid.Empty)
                    return;
                // After a lookup the details come from the lookup model instead of a second
                // service call.
                if (!_isCustomerLookup)
                    LoadCustomer();
                // Addresses are reloaded for every non-empty customer, including lookups, so the
                // address list always follows the current customer.
                LoadCustomerAddresses();
            }
        }

        public string Customer
        {
            get { return _customer; }
            set 
            { 
                _customer = value;
                NotifyChanged("Customer");
            }
        }

        public string CustomerNumber
        {
            get { return _customerNumber; }
            set
            {
                _customerNumber = value;
                NotifyChanged("CustomerNumber");
            }
        }
        public string CustomerLocation
        {
            get { return _customerLocation; }
            set
            {
                _customerLocation = value;
                NotifyChanged("CustomerLocation");
            }
        }
        public string CustomerAddress1
        {
            get { return _customerAddress1; }
            set
            {
                _customerAddress1 = value;
                NotifyChanged("CustomerAddress1");
            }
        }
        public string CustomerAddress2
        {
            get { return _customerAddress2; }
            set
            {
                _customerAddress2 = value;
                NotifyChanged("CustomerAddress2");
            }
        }
        public string CustomerCity
        {
            get { return _customerCity; }
            set
            {
                _customerCity = value;
                NotifyChanged("CustomerCity");
                NotifyChanged("CustomerCityStateZipDisplay");
            }
        }
        public string CustomerState
        {
            get { return _customerState; }
            set
            {
                _customerState = value;
                NotifyChanged("CustomerState");
                NotifyChanged("CustomerCityStateZipDisplay");
            }
        }
        public string CustomerZip
        {
            get { return _customerZip; }
            set
            {
                _customerZip = value;
                NotifyChanged("CustomerZip");
                NotifyChanged("CustomerCityStateZipDisplay");
            }
        }
        /// <summary>
        /// Joins the customer's city, state and zip with single spaces, for example "Springfield",
        /// "IL", "62701" gives "Springfield IL 62701"; a null part concatenates as empty text. The
        /// City, State and Zip setters notify this name so the line refreshes.
        /// </summary>
        public string CustomerCityStateZipDisplay
        {
            get { return CustomerCity + " " + CustomerState + " " + CustomerZip; }
            set { _cityStateZipDisplay = value; }
        }
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }
        public ObservableCollection<ContainerTypeDataViewModel> DispatchContainerTypes
        {
            get { return _dispatchContainerTypes; }
            set { _dispatchContainerTypes = value; }
        }
        /// <summary>
        /// Selecting a commodity copies its Id and PrintDescription into CommodityId and Commodity,
        /// which PreSave checks and SaveData maps.
        /// </summary>
        public CommodityListDataViewModel SelectedCommodity
        {
            get { return _selectedCommodity; }
            set
            {
                _selectedCommodity = value;
                // A null selection is stored but leaves CommodityId and Commodity unchanged and
                // raises no notification.
                if (value == null)
                    return;
                CommodityId = _selectedCommodity.Id;
                Commodity = _selectedCommodity.PrintDescription;
                NotifyChanged("SelectedCommodity");
            }
        }
        public ObservableCollection<CommodityListDataViewModel> CommodityList
        {
            get { return _commodityList; }
            set { _commodityList = value; }
        }
        /// <summary>
        /// Selecting an address copies its id, type and address parts into the customer display
        /// fields; each of those setters raises its own notification.
        /// </summary>
        public CustomerAddressDataViewModel SelectedAddress
        {
            get { return _selectedAddress; }
            set
            {
                _selectedAddress = value;
                // A null selection leaves the previously shown address fields and
                // CustomerAddressId as they were.
                if (value == null)
                    return;
                CustomerAddressId = _selectedAddress.Id;
                CustomerLocation = _selectedAddress.AddressType;
                CustomerAddress1 = _selectedAddress.Address1;
                CustomerAddress2 = _selectedAddress.Address2;
                CustomerCity = _selectedAddress.City;
                CustomerState = _selectedAddress.State;
                CustomerZip = _selectedAddress.Zip;
                NotifyChanged("SelectedAddress");

            }
        }
        public ObservableCollection<CustomerAddressDataViewModel> CustomerAddressList
        {
            get { return _customerAddressList; }
            set { _customerAddressList = value; }
        }
        /// <summary>
        /// The enum lists are rebuilt from EnumSupport on each read.
        /// </summary>
        public List<SourceType> SourceList
        {
            get { return EnumSupport.GetEnumForBinding<SourceType>().Select(items => items.ItemType).ToList(); }
        }
        public List<PriorityType> PriorityList
        {
            get { return EnumSupport.GetEnumForBinding<PriorityType>().Select(items => items.ItemType).ToList(); }
        }
        public List<RentalPeriodType> RentalPeriodTypeList
        {
            get { return EnumSupport.GetEnumForBinding<RentalPeriodType>().Select(items => items.ItemType).ToList(); }
        }
        public DateTime? LastSwapDate { get; set; }
        public decimal? DaysSinceLastSwap { get; set; }
        public int? SwapsSinceInception { get; set; }
        public decimal? AverageDaysBetweenSwaps { get; set; }
        public bool IsCancel { get; set; }
        #endregion Properties

        #region Functions

        private void SendTestText()
        {
        }
        /// <summary>
        /// Prints the agreement through the report configured for this computer, passing the
        /// agreement id as a filter and the configured printer.
        /// </summary>
        private void Print()
        {
            // Without a configured report id, a warning is shown and nothing is printed.
            if (ComputerSettings.DispatchAgreementReportId == null)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ReportNotConfigured), icon: MessageBoxImages.Warning);
                return;
            }
            var reportId = ComputerSettings.DispatchAgreementReportId.Value;
            var printer = ComputerSettings.DispatchAgreementPrinter;
            // An empty printer name is rejected the same way as a missing one.
            if (printer == null || string.IsNullOrEmpty(printer))
            {
                MessageBoxHelper.Show("Printer configuration for trip is invalid", icon: MessageBoxImages.Warning);
                return;
            }
            // Two parameters are passed: AgreementId filters the report to this agreement's Id,
            // and Printer carries the target printer name with "agreement" in Text1.
            var reportFilterList = new List<ReportParameterViewModel>
                                       {
                                           new ReportParameterViewModel { ParameterName = "AgreementId", GuidValue = Id, IsFilter = true, ParameterType = ReportParameterControlTypes.CheckBox },                                        
                                           new ReportParameterViewModel { ParameterName = "Printer", TextValue = printer, Text1 = "agreement", ParameterType = ReportParameterControlTypes.Printer },
                                       };
            Helper.PrintReportById(reportId, reportFilterList);
        }
        /// <summary>
        /// Opening the work order first runs validation and save; the work order action is passed
        /// as the callback, so it runs only after a successful save and replaces the default close
        /// of this view.
        /// </summary>
        private void EditWorkOrder()
        {
            PreSave(EditWorkOrderImplementation);
        }
        /// <summary>
        /// Opens the add-work-order-from-agreement action with this agreement's Id.
        /// </summary>
        private void EditWorkOrderImplementation()
        {
            Controller.Action("Dispatch", "WorkOrderAddFromAgreement", new { agreementId = Id }, null);
        }
        /// <summary>
        /// Opens the active-only customer lookup and handles its result in GetCustomerClosed when
        /// that view closes.
        /// </summary>
        private void CustomerLookup()
        {
            var events = new ViewResultEventSinks();
            events.ViewClosed += GetCustomerClosed;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Unknown }, events);
        }
        /// <summary>
        /// Applies the customer chosen in the lookup view, or clears the customer when nothing was
        /// chosen.
        /// </summary>
        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as CustomerLookupViewModel;
            // A closed lookup without a selected customer clears CustomerId and the name and
            // warns; the CustomerId setter returns early on Guid.Empty, so no loads start.
            if (model == null || model.SelectedCustomer == null)
            {
                CustomerId = Guid.Empty;
                Customer = string.Empty;
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.CustomerNotFound), icon: MessageBoxImages.Warning); 
                return;
            }
            // The flag wraps the CustomerId assignment so its setter loads only addresses, while
            // the lookup's own customer record fills the details through SetCustomerInformation.
            _isCustomerLookup = true;
            CustomerId = model.SelectedCustomer.Id;            
            SetCustomerInformation(model.SelectedCustomer.ConvertToType<CustomerListDataViewModel, CustomerListInformation>());
            _isCustomerLookup = false;
        }
        #region FreightRates
        /// <summary>
        /// Each service wrapper in this class casts the call result with "as" and falls back to
        /// ServiceHelper.PopulateNullResponse when the result is null or of another type.
        /// </summary>
        private static GetFreightRatesResponse GetFreightRates(GetFreightRatesRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRates(request)) as GetFreightRatesResponse ?? ServiceHelper.PopulateNullResponse<GetFreightRatesResponse>();
        }
        /// <summary>
        /// Fetches freight rates for the current yard and customer, then lets the user pick one in
        /// the SelectRate view.
        /// </summary>
        private void FreightRateLookup()
        {
            // This call is made directly rather than through AsyncWorker, so the rates are fetched
            // before the selection view opens; the customer list holds only the current
            // CustomerId.
            var response = GetFreightRates(new GetFreightRatesRequest
            {
                BaseYardId = OriginatingYardId,
                CustomerIdList =
                    new List<Guid>
                       {
                           CustomerId
                       }
            });
            if (response.Success)
            {
                var events = new ViewResultEventSinks();
                events.ViewClosed += GetFreightCommodityClosed;
                Controller.Action("Shipping", "SelectRate", new { rates = response.Rates }, events);
                return;
            }
            MessageBoxHelper.ShowError(response.FailureInformation);
        }
        /// <summary>
        /// Copies the chosen rate's id, description and rate into the hauling fields; closing the
        /// selection without a rate keeps the existing values.
        /// </summary>
        private void GetFreightCommodityClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as SelectFreightRateViewModel;
            if(model == null || model.SelectedRate == null)
                return;
            HaulingFreightRateId = model.SelectedRate.Id;
            HaulingFreightRate = model.SelectedRate.Description;
            HaulingFee = model.SelectedRate.Rate;
        }
        #endregion
        /// <summary>
        /// Marks the request to skip session validation before calling the service.
        /// </summary>
        private static GetCommodityResponse GetCommodity(GetCommodityRequest request)
        {
            request.SkipSessionValidation = true;
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodity(request)) as GetCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityResponse>();
        }
        /// <summary>
        /// Loads the yards this user may access, keeps only enabled ones, and fills YardList before
        /// continuing the load chain.
        /// </summary>
        private void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                    {
                        if (response.Success)
                        {
                            YardList.Clear();
                            // Grouping by Id and taking the first of each group removes duplicate
                            // yards, keeping the first occurrence in service order.
                            foreach (var yard in
                                response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(
                                    y => y.First()))
                            {
                                var item = new YardListDataViewModel();
                                Mapper.Map(yard, item);
                                YardList.Add(item);
                            }
                            // The next stage starts only after the yard list is filled, and only
                            // on success.
                            LoadPreliminaryLists(id);
                            return;
                        }
                        // On failure the error is shown and the chain ends here.
                        MessageBoxHelper.ShowError(response.FailureInformation);

                    }, this);
        }
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }
        /// <summary>
        /// Fetches the active customer record for CustomerId and copies its name, number and
        /// billing address into the display fields.
        /// </summary>
        private void LoadCustomer()
        {
            AsyncWorker.Execute(
                () => GetCustomerListInformation(new GetCustomerListInformationRequest
                {
                    Id = CustomerId,
                    IsActiveOnly = true
                }),
                response =>
                {
                    if (response.Success)
                    {
                        SetCustomerInformation(response.Customer);
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);

                }, this);
        }
        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
        }
        /// <summary>
        /// Loads the container types and then, whether or not that load succeeded, continues to
        /// LoadData.
        /// </summary>
        private void LoadPreliminaryLists(Guid id)
        {
            AsyncWorker.Execute(
                () => GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest()),
                r1 =>
                    {
                        // A failed container type load only shows a status message at idle
                        // priority, so the agreement still loads with an empty type list.
                        if (r1.Success)
                            SetContainerTypeCollection(r1.ContainerTypes);
                        else
                            StatusMessageHelper.Show(r1.FailureInformation,priority: DispatcherPriority.ApplicationIdle);
                        LoadData(id);
                    });
        }
        /// <summary>
        /// Loads the commodities for the originating yard only, sending a one-entry yard list with
        /// that yard's Id.
        /// </summary>
        private void LoadCommodity()
        {
            AsyncWorker.Execute(
                () => GetCommodityList(new GetCommodityListRequest
                    {
                        YardList =
                            new List<YardListInformation>
                                    {
                                        new YardListInformation
                                            {
                                                Id = OriginatingYardId
                                            }
                                    }
                    }),
                response =>
                    {
                        if(response.Success)
                            SetCommodityCollection(response.CommodityList);
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    });
        }
        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
        }
        /// <summary>
        /// Loads the customer's addresses with IncludeDefault set, then selects one through
        /// SetCustomerAddressCollection.
        /// </summary>
        private void LoadCustomerAddresses()
        {
            AsyncWorker.Execute(
                () => GetCustomerAddresses(new GetCustomerAddressesRequest
                {
                    CustomerId = CustomerId,
                    IncludeDefault = true
                }),
                response =>
                    {
                        if(response.Success)
                            SetCustomerAddressCollection(response.Addresses);
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    });
        }
        private static GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request)) as GetCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();
        }
        private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();
        }
        /// <summary>
        /// Refills the container types, removing duplicates by Id and sorting by Description; no
        /// selection is made here.
        /// </summary>
        private void SetContainerTypeCollection(IEnumerable<ContainerTypeInformation> containerTypeCollection)
        {
            DispatchContainerTypes.Clear();
            var list = containerTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description);
            foreach (var item in list)
            {
                var ct = new ContainerTypeDataViewModel();
                Mapper.Map(item, ct);
                DispatchContainerTypes.Add(ct);
            }
        }
        /// <summary>
        /// Refills the commodities, removing duplicates by Id and sorting by Code.
        /// </summary>
        private void SetCommodityCollection(IEnumerable<CommodityListInformation> commodities)
        {
            CommodityList.Clear();
            var list = commodities.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(cm => cm.Code);
            foreach (var item in list)
            {
                var commodity = new CommodityListDataViewModel();
                Mapper.Map(item, commodity);
                CommodityList.Add(commodity);
            }
            // Keeps the current commodity when it is in the new list, otherwise falls back to the
            // first one. For a new agreement CommodityId is Guid.Empty, so the first commodity is
            // selected and its Id becomes CommodityId, which lets PreSave pass once any commodity
            // has loaded.
            SelectedCommodity = CommodityList.FirstOrDefault(cm => cm.Id == CommodityId) ?? CommodityList.FirstOrDefault();
        }
        /// <summary>
        /// Refills the address list, removing duplicates by Id and sorting by Address1, then
        /// selects an address.
        /// </summary>
        private void SetCustomerAddressCollection(IEnumerable<CustomerAddressInformation> locations)
        {
            CustomerAddressList.Clear();
            var list = locations.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(cust => cust.Address1).ToList();
            foreach (var item in list)
            {
                var loc = new CustomerAddressDataViewModel();
                Mapper.Map(item, loc);
                // An empty Guid id is turned into null, so addresses without a real id all compare
                // equal to a null CustomerAddressId.
                loc.Id = (loc.Id == null || loc.Id == Guid.Empty ? null : loc.Id);
                CustomerAddressList.Add(loc);
            }
            // Prefers the address matching CustomerAddressId, then the first address with no id.
            // When CustomerAddressId is null, the first test already matches the first id-less
            // address, since null equals null for Guid?. With no match at all, SelectedAddress
            // becomes null and the displayed fields are left unchanged.
            SelectedAddress = CustomerAddressList.FirstOrDefault(cust => cust.Id == CustomerAddressId)
                          ?? CustomerAddressList.FirstOrDefault(add => !add.Id.HasValue);
        }

        #region ImportedMethods
        /// <summary>
        /// Fills the customer display fields from a customer record, labelling the location with
        /// the billing text.
        /// </summary>
        private void SetCustomerInformation(CustomerListInformation customer)
        {
            // Uses the company name when present, otherwise first and last name joined by a space.
            Customer = string.IsNullOrEmpty(customer.Company)
                                   ? customer.FirstName + " " + customer.LastName
                                   : customer.Company;
            CustomerNumber = customer.CustomerNumber;
            CustomerLocation = Helper.GetTextOptionsText(TextBindingName.BillingText);
            CustomerAddress1 = customer.Address1;
            CustomerAddress2 = customer.Address2;
            CustomerCity = customer.City;
            CustomerState = customer.State;
            CustomerZip = customer.Zip;
        }
        /// <summary>
        /// Applies a loaded agreement to this model and re-resolves the address and commodity
        /// selections against the lists loaded so far.
        /// </summary>
        private void SetData(GetDispatchAgreementResponse response)
        {
            Mapper.Map(response.DispatchAgreement, this);
            // Re-setting IsActive from the mapped IsDisabled raises the IsActive and
            // InactiveVisible notifications after mapping.
            IsActive = !IsDisabled;
            // If the addresses or commodities have not arrived yet, these lookups return null and
            // the later SetCustomerAddressCollection or SetCommodityCollection call makes the
            // selection from the stored ids.
            SelectedAddress = CustomerAddressList.FirstOrDefault(ad => ad.Id == CustomerAddressId);
            SelectedCommodity = CommodityList.FirstOrDefault(cm => cm.Id == CommodityId);
            NotifyChanged("");
        }
        /// <summary>
        /// Prepares a new agreement with blank text, zero amounts, Unknown enum values and the
        /// current time for its dates.
        /// </summary>
        private void LoadDefaults()
        {
            // A new agreement gets its own Guid here, so SaveData sends a fresh Id and the session
            // is processed for that id.
            Id = Guid.NewGuid();
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            // Assigning the configured yard through the setter starts the commodity load when that
            // yard is non-empty.
            OriginatingYardId = YardOptions.YardId;
            CreatedBy = string.Empty;
            ContainerTypeId = null;
            ContainerCount = 0;
            BeginDate = DateTime.Now;
            EndDate = DateTime.Now;
            ExpectedDaysBetweenSwaps = 0;
            RentalFee = 0.00m;
            RentalPeriodType = RentalPeriodType.Unknown;
            HaulingFee = 0.00m;
            Notes = string.Empty;
            WorkOrderNotes = string.Empty;
            PriorityType = PriorityType.Unknown;
            IsDisabled = false;
            DispatchAgreementNumber = 0;
            DateCreated = DateTime.Now;
            SelectedAddress = CustomerAddressList.FirstOrDefault(ad => ad.Id == CustomerAddressId);
            NotifyChanged("");

        }
        /// <summary>
        /// Chooses between fetching an existing agreement and applying defaults, based on the
        /// constructor's id.
        /// </summary>
        private void LoadData(Guid id)
        {
            if (id != Guid.Empty)
                AsyncWorker.Execute(
                    () =>
                    {
                        var request = new GetDispatchAgreementRequest { DispatchAgreementId = id };
                        // The session is processed for the agreement id before the fetch and sent
                        // with the request.
                        request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);
                        return GetDispatchAgreement(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            SetData(response);
                            return;
                        }
                        // A failure flagged with SuppressMessage is handled without any message
                        // and leaves the model as it is.
                        if (!response.SuppressMessage)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            else
                LoadDefaults();
        }
        private static GetDispatchAgreementResponse GetDispatchAgreement(GetDispatchAgreementRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchAgreement(request)) as GetDispatchAgreementResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchAgreementResponse>();
        }
        /// <summary>
        /// Validates yard, customer and commodity in that order; the first missing one shows its
        /// message and stops, so SaveData runs only when all three are set. Each message text comes
        /// from TextOptions.TextList with First, which throws if no entry matches the binding code.
        /// </summary>
        private void PreSave(Action callback = null)
        {
            if(OriginatingYardId == Guid.Empty)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.YardRequiredMessageText).Text,icon: MessageBoxImages.Hand);
                return;
            }
            if (CustomerId == Guid.Empty)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CustomerRequired).Text, icon: MessageBoxImages.Hand);
                return;
            }
            if(CommodityId == Guid.Empty)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CommodityRequired).Text, icon: MessageBoxImages.Hand);
                return;
            }
            SaveData(callback);
        }
        /// <summary>
        /// Maps this model into a new DispatchAgreementInformation before starting the save, then
        /// sends it with the processed session.
        /// </summary>
        private void SaveData(Action callback = null)
        {
            var newAgreement = new DispatchAgreementInformation();
            // The mapping runs on the calling thread when Save is pressed, so the request carries
            // the values present at that moment.
            Mapper.Map(this, newAgreement);
            AsyncWorker.Execute(
                () =>
                {
                    var request = new SaveDispatchAgreementRequest { DispatchAgreement = newAgreement };
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, newAgreement.Id, this);
                    return SaveDispatchAgreement(request);
                },
                response =>
                {
                    // After a successful save, the callback runs instead of closing the view;
                    // without a callback the view closes.
                    if (response.Success)
                    {
                        if (callback != null)
                            callback();
                        else
                            Controller.CloseViewForModel(this);
                    }
                    else
                    {
                       // Failures are reported unless the response asks to suppress the message;
                       // the view stays open either way.
                       if(!response.SuppressMessage)
                       {
                          MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                    }
                }, this);
        }
        private static SaveDispatchAgreementResponse SaveDispatchAgreement(SaveDispatchAgreementRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveDispatchAgreement(request)) as SaveDispatchAgreementResponse ?? ServiceHelper.PopulateNullResponse<SaveDispatchAgreementResponse>();
        }
        #endregion ImportedMethods

        #endregion Functions

    }
}
