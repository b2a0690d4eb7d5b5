/*
 * Holds the state, tab navigation, constructors and government-report validation flow of the
 * customer edit screen, on top of the scanner-aware base view model. Each constructor wires
 * contact-number refresh, labels and the close handler, then calls a sequence of load methods, and
 * builds the tab list last. Choosing a tab sets MainView to a view name string, which is how the
 * displayed sub-view is picked. Validate runs a visitor through Accept, which calls back with this
 * instance. On a final validation the ValidationComplete handler either proceeds to SaveComplete
 * or asks the user whether to review the issues first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.GovernmentReporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using CODE.Framework.Core.Utilities.Extensions;
using Office = Microsoft.Office.Interop.Excel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
    {
        #region Fields

        private Certificate.CertificateListDataViewModel _selectedCertificate;
        private string _mainView;
        private CustomerEditTypeViewModel _customerEditTypeViewModel;
        private ObservableCollection<CustomerTabItem> _customerTabItems;
        private CustomerTabItem _selectedCustomerTabItem;
        public Guid OriginalId;
        private bool _genderRequired;
        private bool _raceRequired;
        private bool _hairColorRequired;
        private bool _eyeColorRequired;
        private bool _apRequired;
        private bool _arRequired;
        private bool _billingTermsRequired;
        private bool _idTypeRequired;
        private bool _currencyRequired;
        private bool _accountRequired;
        private bool _accountManagerRequired;
        private bool _payTermsIdRequired;
        private bool _payToIdRequired;
        private bool _paymentMethodIdRequired;
        private bool _customerNumberRequired;
        private bool _numberOfUsagesRequired;
        private bool _companyRequired;
        private bool _attentionRequired;
        private bool _address1Required;
        private bool _address2Required;
        private bool _cityRequired;
        private bool _stateRequired;
        private bool _zipRequired;
        private bool _countyRequired;
        private bool _countryRequired;
        private bool _barCodeRequired;
        private bool _firstNameRequired;
        private bool _middleNameRequired;
        private bool _lastNameRequired;
        private bool _suffixRequired;
        private bool _phoneRequired;
        private bool _extensionRequired;
        private bool _faxRequired;
        private bool _idNumberRequired;
        private bool _idStateRequired;
        private bool _idExpiresRequired;
        private bool _idMarksRequired;
        private bool _buyFromRequired;
        private bool _customerTypeRequired;
        private bool _heightRequired;
        private bool _weightRequired;
        private bool _birthDateRequired;
        private bool _certificateNumberRequired;
        private bool _certificateExpirationRequired;
        private bool _salesTaxRequired;
        private bool _checkPayToRequired;
        private bool _checkNameRequired;
        private bool _checkAddress1Required;
        private bool _checkAddress2Required;
        private bool _checkCityRequired;
        private bool _checkStateRequired;
        private bool _checkZipRequired;
        private bool _employerNameRequired;
        private bool _employerAddress1Required;
        private bool _employerAddress2Required;
        private bool _employerCityRequired;
        private bool _employerStateRequired;
        private bool _employerZipRequired;
        private bool _employerPhoneRequired;
        private bool _extraTicketPricedRequired;
        private bool _extraTicketUnpricedRequired;
        private bool _awardLevelRequired;
        private bool _awardBalanceRequired;
        private bool _buyingOptionsRequired;
        private bool _specialPricingBasedRequired;
        private bool _specialPricingBasedOnCustomerDefault;
        private bool _specialPricingBasedOnPayToDefault;
        private bool _isActive;
        private bool _isDisabled;
        private string _company;
        private Guid? _genderUdlvId;
        private Guid? _hairColorUdlvId;
        private Guid? _eyeColorUdlvId;
        private string _createdYardName;
        private string _homeYardName;
        private string _billToDisplay;
        private Guid? _currencyId;
        private Guid? _accountUdlvId;
        private string _payToDisplay;
        private ICollection<ContactNumberDataViewModel> _filteredContactNumberCollection;
        private ContactDataViewModel _selectedContact;
        private CustomerLookupDataViewModel _selectedPayTo;
        private CustomerLookupDataViewModel _selectedBillTo;
        private bool _specialPricingBasedOnCustomer;
        private bool _specialPricingBasedOnPayTo;
        private Guid? _buyTaxCodeUdlvId;
        private Guid? _sellTaxCodeUdlvId;
        private bool _isValidation;
        private ICollection<GovernmentReportValidationResultModel> _governmentReportValidationResultCollection;
        private GovernmentReportValidationResultType _governmentReportValidationResultType;
        private bool _isValidationVisible;
        private Visibility _faceImageVisible;
        private SpecialPriceDataViewModel _selectedSpecialPrice;
        private CustomerRequiredTemplateDataModel _selectedAccountTemplate;
        private bool _isUserRequired;
        private bool _canDeleteIdImage;
        private BitmapImage _customerFaceImage;
        private bool _onOtherTab;
        private bool _onApprovalTab;
        private CustomerListDataViewModel _oldCustomerContactData;
        private CustomerListDataViewModel _newCustomerContactData;
        private Action _callback;
        public bool SkipDuplicateCheck;
        private Guid? _idTypeUdlvId;
        private bool _isGovernmentReportValidationUsed;
        private string _attention;
        private string _address2;
        private string _country;
        private string _barCode;
        private string _phone;
        private string _extension;
        private string _fax;

        /// <summary>
        /// These collections are created by field initializers, which run before any constructor
        /// body, so they exist before the constructors attach handlers or run the load calls.
        /// </summary>
        private ObservableCollection<Certificate.CertificateListDataViewModel> _certificateCollection = new ObservableCollection<Certificate.CertificateListDataViewModel>();
        private ObservableCollection<ApprovalListDataViewModel> _approvals = new ObservableCollection<ApprovalListDataViewModel>();
        private ObservableCollection<int> _rewardLevelList = new ObservableCollection<int>();
        private ObservableCollection<UserDefinedComboListViewModel> _genderList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _raceList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _hairColorList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _eyeColorList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _accountList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _accountManagerList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _payTermList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<YardListDataViewModel> _homeYardList = new ObservableCollection<YardListDataViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _buySpecialPriceList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _billingTermsList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _brokerList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _currencyList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _sellSpecialPriceList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _addressTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _contactRoleList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _contactTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleColorList = new ObservableCollection<UserDefinedComboListViewModel>();
        private List<VehicleMakeComboListViewModel> _vehicleMakeList = new List<VehicleMakeComboListViewModel>();
        private List<VehicleModelComboListViewModel> _vehicleModelList = new List<VehicleModelComboListViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();
        private List<UserDefinedComboListViewModel> _generalLedgerList = new List<UserDefinedComboListViewModel>();
        private ObservableCollection<SpecialPriceDataViewModel> _buySpecialPriceCollection = new ObservableCollection<SpecialPriceDataViewModel>();
        private ObservableCollection<SpecialPriceDataViewModel> _sellSpecialPriceCollection = new ObservableCollection<SpecialPriceDataViewModel>();
        private ObservableCollection<UserDefinedNullableComboListViewModel> _taxCodeList = new ObservableCollection<UserDefinedNullableComboListViewModel>();
        private ObservableCollection<CustomerAddressDataViewModel> _addressCollection = new ObservableCollection<CustomerAddressDataViewModel>();
        private ObservableCollection<ContactDataViewModel> _contactCollection = new ObservableCollection<ContactDataViewModel>();
        private ObservableCollection<ContactNumberDataViewModel> _contactNumberCollection = new ObservableCollection<ContactNumberDataViewModel>();
        private ObservableCollection<VehiclesDataViewModel> _vehicleCollection = new ObservableCollection<VehiclesDataViewModel>();
        private ObservableCollection<CustomerRequiredTemplateDataModel> _templates = new ObservableCollection<CustomerRequiredTemplateDataModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _accountTypeTemplateList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<CertificateTypeListDataViewModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();
        private ObservableCollection<SalesTaxTypeInformation> _salesTaxTypesList = new ObservableCollection<SalesTaxTypeInformation>();
        private ObservableCollection<SalesTaxTypeForCustomerDataModel> _buyCustomerTaxList = new ObservableCollection<SalesTaxTypeForCustomerDataModel>();
        private ObservableCollection<SalesTaxTypeForCustomerDataModel> _sellCustomerTaxList = new ObservableCollection<SalesTaxTypeForCustomerDataModel>();
        private ObservableCollection<SalesTaxInformation> _availableTaxList = new ObservableCollection<SalesTaxInformation>();

        #endregion Fields

        #region Properties

        public CurrentSession CurrentSession;
        public CertificateLabels CertificateLabels { get; set; }
        public ObservableCollection<Certificate.CertificateListDataViewModel> CertificateCollection
        {
            get { return _certificateCollection; }
            set { _certificateCollection = value; NotifyChanged("CertificateCollection"); }
        }
        public Certificate.CertificateListDataViewModel SelectedCertificate
        {
            get { return _selectedCertificate; }
            // InvalidateAllActions runs before the change notification, so actions can re-evaluate
            // their availability against the new certificate by the time bound views react.
            set { _selectedCertificate = value; InvalidateAllActions(); NotifyChanged("SelectedCertificate"); }
        }

        /// <summary>
        /// Rebuilds the whole tab list each call, always with the same seven tabs in the same
        /// order, then picks the starting tab; setting SelectedCustomerTabItem also drives SetView,
        /// so the matching view appears at once.
        /// </summary>
        private void LoadCustomerTabItems(string tabName)
        {
            CustomerTabItems = new ObservableCollection<CustomerTabItem>
            {
                new CustomerTabItem { CustomerTabType = CustomerTabType.General, Text1 = "General" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Buy, Text1 = "Buy" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Sell, Text1 = "Sell" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Notes, Text1 = "Notes" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Addresses, Text1 = "Addresses" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Contacts, Text1 = "Contacts" },
                new CustomerTabItem { CustomerTabType = CustomerTabType.Vehicles, Text1 = "Vehicles" }
            };

            if (!string.IsNullOrEmpty(tabName))
            {
                // Matches by substring of the enum name, case-sensitive, taking the first hit in
                // list order. For example "Contact" selects Contacts, "Address" selects Addresses,
                // and a lowercase "s" skips General, Buy and Sell (its S is uppercase) and lands
                // on Notes.
                var tabItem = CustomerTabItems.FirstOrDefault(t => t.CustomerTabType.ToString().Contains(tabName));
                // A name that matches no tab, such as "Billing", falls back to the first tab in
                // the list, which is General.
                SelectedCustomerTabItem = tabItem != null
                    ? tabItem
                    : CustomerTabItems.First();
                return;
            }

            // Null or empty tabName also selects General; First cannot throw here because General
            // is always in the list built just above.
            SelectedCustomerTabItem = CustomerTabItems.First(t => t.CustomerTabType == CustomerTabType.General);
        }

        public string MainView
        {
            get { return _mainView; }
            set { _mainView = value; NotifyChanged("MainView"); }
        }

        /// <summary>
        /// Has no backing field, so the name is rebuilt from Company, FirstName and LastName on
        /// every read; the two false arguments are passed through to the helper unchanged.
        /// </summary>
        public string CustomerDisplayName
        {
            get
            {
                return Helper.GetCustomerName(new BasicCustomerInformation { Company = Company, FirstName = FirstName, LastName = LastName }, false, false);
            }
        }

        public CustomerEditTypeViewModel CustomerEditTypeViewModel
        {
            get { return _customerEditTypeViewModel; }
            set { _customerEditTypeViewModel = value; NotifyChanged("CustomerEditTypeViewModel"); }
        }

        public ObservableCollection<CustomerTabItem> CustomerTabItems
        {
            get { return _customerTabItems; }
            set { _customerTabItems = value; NotifyChanged("CustomerTabItems"); }
        }

        /// <summary>
        /// Selecting a tab is the single entry point for switching views.
        /// </summary>
        public CustomerTabItem SelectedCustomerTabItem
        {
            get { return _selectedCustomerTabItem; }
            set
            {
                // Order matters: the selection is stored and announced first, actions are
                // re-queried against the new tab, and only then does SetView change MainView,
                // which raises its own notification.
                _selectedCustomerTabItem = value;
                NotifyChanged("SelectedCustomerTabItem");
                InvalidateAllActions();
                SetView();
            }
        }

        /// <summary>
        /// Maps the selected tab to the view name held in MainView.
        /// </summary>
        private void SetView()
        {
            // With no tab selected MainView keeps its previous value instead of being cleared.
            if (SelectedCustomerTabItem == null)
                return;

            // Each of the seven tab types built in LoadCustomerTabItems has a case here; a tab
            // type without a case would leave MainView unchanged.
            switch (SelectedCustomerTabItem.CustomerTabType)
            {
                case CustomerTabType.General:
                    MainView = "CustomerGeneral";
                    break;
                case CustomerTabType.Buy:
                    MainView = "CustomerBuy";
                    break;
                case CustomerTabType.Sell:
                    MainView = "CustomerSell";
                    break;
                case CustomerTabType.Notes:
                    MainView = "CustomerNotes";
                    break;
                case CustomerTabType.Addresses:
                    MainView = "CustomerAddresses";
                    break;
                case CustomerTabType.Contacts:
                    MainView = "CustomerContacts";
                    break;
                case CustomerTabType.Vehicles:
                    MainView = "CustomerVehicles";
                    break;
            }
        }

        public bool Cancel;

        /// <summary>
        /// Set by the first constructor; together with an empty id it decides whether EnableEdits
        /// stays on.
        /// </summary>
        public bool IsAdd;

        private void OnCloseCustomerType(object sender, ViewResultEventArgs args)
        {
            if (args.ViewResult != null && args.ViewResult.Model != null)
            {
                var m = args.ViewResult.Model as CustomerEditTypeViewModel;
                if (m != null && m.IsSave)
                {
                    var customerTypeTemplate = m.CustomerEditTypeModel.SelectedCustomerTypes;
                }
            }
        }

        public Visibility Scroll { get; set; }
        public bool EnableEdits { get; set; }
        /// <summary>
        /// Assigned only by the second constructor, and only when a scan model is passed in.
        /// </summary>
        public CustomerScanViewModel ScanViewModel { get; set; }

        #endregion Properties

        #region Commands

        public ViewAction AddAddressRowCommand { get; set; }
        public ViewAction AddContactRowCommand { get; set; }
        public ViewAction RemoveApprovalCommand { get; set; }
        public ViewAction EditApprovalCommand { get; set; }
        public ViewAction AddContactNumberRowCommand { get; set; }
        public ViewAction AddVehicleRowCommand { get; set; }
        public ViewAction AddBuyPriceRowCommand { get; set; }
        public ViewAction AddSellPriceRowCommand { get; set; }
        public ViewAction GetPayToCommand { get; set; }
        public ViewAction GetBillToCommand { get; set; }
        public ViewAction CopyContactToCheckCommand { get; set; }
        public ViewAction ViewCustomerQuotesCommand { get; set; }
        public ViewAction ViewCustomerPurchaseOrdersCommand { get; set; }
        public ViewAction AddPriceListCommand { get; set; }
        public ViewAction EditPriceListCommand { get; set; }
        public ViewAction EnlargeDriversLicenseCommand { get; set; }

        #endregion Commands

        #region Labels and Brushes

        public CustomerEditLabels Labels { get; set; }
        public SolidColorBrush GenderRequiredColorBrush { get; set; }
        public SolidColorBrush RaceRequiredColorBrush { get; set; }
        public SolidColorBrush HairColorRequiredColorBrush { get; set; }
        public SolidColorBrush EyeColorRequiredColorBrush { get; set; }
        public SolidColorBrush IdTypeRequiredColorBrush { get; set; }
        public SolidColorBrush AccountRequiredColorBrush { get; set; }
        public SolidColorBrush AccountManagerRequiredColorBrush { get; set; }
        public SolidColorBrush PayTermsIdRequiredColorBrush { get; set; }
        public SolidColorBrush PayToIdRequiredColorBrush { get; set; }
        public SolidColorBrush PaymentMethodIdRequiredColorBrush { get; set; }
        public SolidColorBrush CustomerNumberRequiredColorBrush { get; set; }
        public SolidColorBrush BillToDisplayRequiredColorBrush { get; set; }
        public SolidColorBrush CompanyRequiredColorBrush { get; set; }
        public SolidColorBrush AttentionRequiredColorBrush { get; set; }
        public SolidColorBrush Address1RequiredColorBrush { get; set; }
        public SolidColorBrush Address2RequiredColorBrush { get; set; }
        public SolidColorBrush CityRequiredColorBrush { get; set; }
        public SolidColorBrush StateRequiredColorBrush { get; set; }
        public SolidColorBrush ZipRequiredColorBrush { get; set; }
        public SolidColorBrush CountyRequiredColorBrush { get; set; }
        public SolidColorBrush CountryRequiredColorBrush { get; set; }
        public SolidColorBrush BarCodeRequiredColorBrush { get; set; }
        public SolidColorBrush FirstNameRequiredColorBrush { get; set; }
        public SolidColorBrush MiddleNameRequiredColorBrush { get; set; }
        public SolidColorBrush LastNameRequiredColorBrush { get; set; }
        public SolidColorBrush SuffixRequiredColorBrush { get; set; }
        public SolidColorBrush PhoneRequiredColorBrush { get; set; }
        public SolidColorBrush ExtensionRequiredColorBrush { get; set; }
        public SolidColorBrush FaxRequiredColorBrush { get; set; }
        public SolidColorBrush IdNumberRequiredColorBrush { get; set; }
        public SolidColorBrush IdStateRequiredColorBrush { get; set; }
        public SolidColorBrush IdExpiresRequiredColorBrush { get; set; }
        public SolidColorBrush IdMarksRequiredColorBrush { get; set; }
        public SolidColorBrush CustomerTypeRequiredColorBrush { get; set; }
        public SolidColorBrush HeightRequiredColorBrush { get; set; }

        #endregion Labels and Brushes

        #region Constructors

        /// <summary>
        /// Opens an existing customer by id, or a new one when isAdd is true, optionally starting
        /// on a named tab.
        /// </summary>
        public CustomerEditViewModel(Guid id, bool isAdd = false, string tabName = "")
        {
            // Attached before any loading, so changes the load calls below make to the contact
            // numbers also refresh the filtered contact number list.
            ContactNumberCollection.CollectionChanged += (s, a) => RefreshFilteredContactNumbers();

            Labels = new CustomerEditLabels();
            CertificateLabels = new CertificateLabels();

            // Subscribing to Closed here means ClosedEditEvent runs when this view model's view is
            // closed.
            Closed += ClosedEditEvent;
            Id = id;
            IsAdd = isAdd;
            EnableEdits = true;
            
            // An empty id without isAdd means there is no customer to edit, so the screen is
            // opened read-only. Example: id Guid.Empty with isAdd false gives EnableEdits false;
            // the same id with isAdd true keeps it true.
            if (Id == Guid.Empty && !IsAdd)
            {
                EnableEdits = false;
            }
            
            // Lists and defaults are loaded before Initialize, and tabs are built last, so the
            // first SetView call happens only after the data has been loaded.
            LoadCurrencies();
            LoadCertificateLists(id);
            LoadComboLists();
            LoadCustomerDefaults(Id);
            LoadIdImage(id);

            Initialize();

            LoadCustomerTabItems(tabName);

            // Only this constructor looks up whether government report validation is in use.
            LoadIsGovernmentReportValidationUsed();
        }

        /// <summary>
        /// Opens a customer from a scan or from a merge of duplicates without a scan; unlike the
        /// first constructor it skips the certificate lists, the ID image and the government-report
        /// usage lookup, and does not set IsAdd or EnableEdits here.
        /// </summary>
        public CustomerEditViewModel(Guid id, CustomerScanViewModel scanModel = null, bool scanlessDuplicateMerge = false, string tabName="")
        {
            ContactNumberCollection.CollectionChanged += (s, a) => RefreshFilteredContactNumbers();

            Labels = new CustomerEditLabels();
            CertificateLabels = new CertificateLabels();
            
            Closed += ClosedEditEvent;
            Id = id;
            
            // A null scan model leaves ScanViewModel untouched rather than clearing it.
            if (scanModel != null)
            {
                ScanViewModel = scanModel;
            }

            LoadCurrencies();
            LoadComboLists();
            LoadCustomerDefaults(Id);

            // Set before Initialize, so Initialize already sees whether the duplicate check counts
            // as done; a scanless duplicate merge passes true.
            DuplicatesChecked = scanlessDuplicateMerge;

            Initialize();

            LoadCustomerTabItems(tabName);
        }

        /// <summary>
        /// Builds the screen with no customer id: it loads only currencies and combo lists, runs no
        /// customer defaults or Initialize, and adds its own Save Templates and Close actions.
        /// </summary>
        public CustomerEditViewModel(string tabName = "")
        {
            ContactNumberCollection.CollectionChanged += (s, a) => RefreshFilteredContactNumbers();

            Labels = new CustomerEditLabels();
            CertificateLabels = new CertificateLabels();

            // Only this constructor registers itself with the scanner object.
            ScannerObject.AddViewModel(this);

            Closed += ClosedEditEvent;

            // The other constructors leave this flag false.
            _isUserRequired = true;

            LoadCurrencies();
            LoadComboLists();

            LoadCustomerTabItems(tabName);

            // Both actions share sort order 10000; Save Templates calls SaveTemplate and Close
            // calls CloseSelection, ignoring the action and parameter arguments.
            Actions.Add(new ViewAction("Save Templates", actionHandler: (a, o) => SaveTemplate(), iconKey: "CODE.Framework-Icon-Add", sortOrder: 10000));
            Actions.Add(new ViewAction("Close", actionHandler: (a, o) => CloseSelection(), iconKey: "CODE.Framework-Icon-ClosePane", sortOrder: 10000));
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Creates a new visitor with its own repository on every call. Only a final validation
        /// attaches the completion handler, so a non-final call produces results without going on
        /// to save.
        /// </summary>
        public void Validate(bool isFinalValidation = false)
        {
            var validateVisitor = new GovernmentReportValidationVisitor(new GovernmentReportValidationRepository());
            
            if (isFinalValidation)
            {
                // Removing before adding leaves the handler attached at most once to this visitor.
                validateVisitor.ValidationComplete -= ValidationComplete;
                validateVisitor.ValidationComplete += ValidationComplete;
            }
            // Hands the visitor to Accept, which calls back into the visitor's Visit with this
            // view model.
            Accept(validateVisitor);
        }

        /// <summary>
        /// Runs when the visitor raises ValidationComplete after a final validation; it either
        /// saves or asks whether to review the issues.
        /// </summary>
        private void ValidationComplete(object sender, EventArgs eventArgs)
        {
            // Saves straight away when no result is Invalid; an empty result collection also
            // passes, since All is true for no elements.
            if (GovernmentReportValidationResultCollection.All(r => r.ResultType != GovernmentReportValidationResultType.Invalid))
            {
                SaveComplete();
                return;
            }

            // The answer decides the path: No saves anyway through SaveComplete, while Yes or
            // Cancel skip the save and fall through to show the validation results.
            MessageBoxHelper.ShowExclamation("Customer failed to validate. Would you like to review the issues found?", "Validation Error", MessageBoxButtons.YesNoCancel, (r) =>
            {
                if (r.ModelMessageBox.Result == MessageBoxResults.No)
                {
                    SaveComplete();
                    return;
                }

                // Reached for any answer other than No, including Cancel, so the customer stays
                // unsaved and the issues panel is shown.
                IsValidationVisible = true;
            });
        }

        #endregion Public Methods

        #region Visit

        /// <summary>
        /// Double dispatch: the visitor's Visit overload for this type decides which checks run,
        /// and the results reach this view model through that visitor.
        /// </summary>
        public void Accept(IGovernmentReportValidationVisitor visitor)
        {
            visitor.Visit(this);
        }

        #endregion Visit
    }
}
