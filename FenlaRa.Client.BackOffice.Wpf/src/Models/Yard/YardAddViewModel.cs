using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.BackOffice.Wpf.Models.Home;
using FenlaRa.Client.BackOffice.Wpf.Models.ProgramOptions;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard.Models;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard
{
	/// <summary>
	/// View model for selection of store / store editing
	/// </summary>
	public class YardAddViewModel : CurrencyBaseViewModel
	{
		/// <summary>The number of load methods that are called, the synchornous methods called from yard view model notify changed.</summary>
		private const int LOAD_COMPLETE = 6;

		#region Fields

		/// <summary>
		/// Counts finished loaders toward LOAD_COMPLETE. It is never reset, so LoadYardData fires
		/// at most once per instance.
		/// </summary>
		private int _loadCount;
		private bool _loadedInventoryUpdate;
		private bool _acctEditPermission = false;
		public bool IsSaved;
		private bool _promptOnClose = false;
		private AccountingInformationModel _accountingInformationModel;
		private string _accountNumber;
		private string _address1;
		private string _address2;
		private ViewAction _addSalesTaxCommmand;
		private bool _allowCheck;
		private ObservableCollection<CameraDetailDataViewModel> _cameraList;
		private string _cameraSpecs;
		private ViewAction _checkingAccountSetupCommand;
		private ViewAction _checkListCommand;
		private string _city;
		private string _companyIdentifier;
		private ObservableCollection<YardListDataViewModel> _companyList;
		private ObservableCollection<UserDefinedComboListViewModel> _companyTypeList;
		private Guid? _companyTypeUdlvId;
		private string _country;
		private string _customerNumberPrefix;
		private string _federalTaxIdNumber;
		private string _dealerIdentifier;
		private string _division;
		private string _fax;
		private ObservableCollection<string> _fetchList;
		private ViewAction _fileSearchCommand;
		private GeneralOptionsDataViewModel _generalOptionsData;
		private ViewAction _getYardCommand;
		private bool _headquarters;
		private Guid _id;
		private bool _isActive;
		private bool _isDisabled;
		private ObservableCollection<UserDefinedComboListViewModel> _languageList;
		private BitmapImage _logoImage;
		private string _mainView;
		private string _memo;
		private string _name;
		private Guid? _parentCompanyId;
		private PaymentOptionsDataViewModelWithParent _paymentOptionsData;
		private string _phone;
		private ObservableCollection<string> _rulesEngingFileList;
		private SalesTaxDataViewModel _salesTaxData;
		private BelmeVexDataViewModel _belmeVexData;
		private LiveFeedExemptDataViewModel _liveFeedExemptData;
		private CameraDetailDataViewModel _selectedCamera;
		private Guid _selectedCurrencyId;
		private YardTabItem _selectedYardTabItem;
		private string _state;
		private ObservableCollection<UserDefinedComboListViewModel> _taxAccountCollection;
		private ObservableCollection<UserDefinedComboListViewModel> _taxComboList;
		private ObservableCollection<SalesTaxDataViewModel> _taxList;
		private Guid _yardId;
		private string _yardListDisplay;
		private string _yardName;
		private ObservableCollection<YardTabItem> _yardTabItems;
		private string _zip;

		private ObservableCollection<SalesTaxTypeInformation> _salesTaxTypesList = new ObservableCollection<SalesTaxTypeInformation>();

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="YardAddViewModel" /> class.
		/// </summary>
		/// <param name="id">The id of the item to load, or Guid.Empty to create a new item.</param>
		/// <param name="tabName">Name of the tab.</param>
		public YardAddViewModel(Guid id, string tabName = "")
		{
			Labels = new YardAddLabels();
			Initialize(id);

			// Initialize must run before LoadData, because the loaders write into
			// GeneralOptionsData, BelmeVexData, LiveFeedExemptData and the collections it
			// creates. LoadData must in turn run before LoadActions, because LoadRolePermission
			// sets the permission that decides whether CheckingAccountSetUpCommand is created at
			// all.
			LoadData();
			LoadActions();
			// Tab items are built last. Selecting the initial tab also sets MainView through
			// SetView.
			LoadYardTabItems(tabName);
		}

		#endregion Constructors

		#region Public Properties is Account Editing Allowed

		/// <summary>
		/// Gets or sets the account information model.
		/// </summary>
		/// <value>
		/// The account information model.
		/// </value>
		public AccountingInformationModel AccountingInformationModel
		{
			get { return _accountingInformationModel; }
			set
			{
				if (_accountingInformationModel == value)
				{ return; }
				_accountingInformationModel = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the account number.
		/// </summary>
		/// <value>The account number.</value>
		public string AccountNumber
		{
			get { return _accountNumber; }
			set
			{
				if (_accountNumber == value)
				{ return; }
				_accountNumber = value;
				NotifyChanged();
				// AccountNumberDisplay is derived from this property, so it is notified along with
				// it.
				NotifyChanged("AccountNumberDisplay");
			}
		}

		/// <summary>
		/// Gets the account number display text.
		/// </summary>
		/// <value>The account number display text.</value>
		public string AccountNumberDisplay
		{
			get { return "Account Number: " + AccountNumber; }
		}
		#endregion Public Properties

		#region Address Section Properties
		/// <summary>
		/// Gets or sets the address1.
		/// </summary>
		/// <value>The address1.</value>
		public string Address1
		{
			get { return _address1; }
			set
			{
				if (_address1 == value)
				{ return; }
				_address1 = value;
				NotifyChanged("Address1");
			}
		}

		/// <summary>
		/// Gets or sets the address2.
		/// </summary>
		/// <value>The address2.</value>
		public string Address2
		{
			get { return _address2; }
			set
			{
				if (_address2 == value)
				{ return; }
				_address2 = value;
				NotifyChanged("Address2");
			}
		}

		/// <summary>
		/// Gets or sets the add sales tax command.
		/// </summary>
		/// <value>The add sales tax command.</value>
		public ViewAction AddSalesTaxRowCommand
		{
			get { return _addSalesTaxCommmand; }
			set
			{
				if (_addSalesTaxCommmand == value)
				{ return; }
				_addSalesTaxCommmand = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether [allow check].
		/// </summary>
		/// <value><c>true</c> if [allow check]; otherwise, <c>false</c>.</value>
		public bool AllowCheck
		{
			get { return _allowCheck; }
			set
			{
				if (_allowCheck == value)
				{ return; }
				_allowCheck = value;
				NotifyChanged();
				NotifyChanged("CheckSetUp");
				// A change re-evaluates the availability of every action.
				InvalidateAllActions();
			}
		}

		/// <summary>
		/// Gets the browse tool tip.
		/// </summary>
		/// <value>The browse tool tip.</value>
		public string BrowseToolTip
		{
			get { return "Select a Directory"; }
		}

		/// <summary>
		/// Gets the camera list.
		/// </summary>
		/// <value>The camera list.</value>
		public ObservableCollection<CameraDetailDataViewModel> CameraList
		{
			get { return _cameraList; }
			set
			{
				if (Equals(_cameraList, value))
				{ return; }
				_cameraList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the camera specs.
		/// </summary>
		/// <value>The camera specs.</value>
		public string CameraSpecs
		{
			get { return _cameraSpecs; }
			set
			{
				if (_cameraSpecs == value)
				{ return; }
				_cameraSpecs = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the checking account set up command.
		/// </summary>
		/// <value>The checking account set up command.</value>
		public ViewAction CheckingAccountSetUpCommand
		{
			get { return _checkingAccountSetupCommand; }
			set
			{
				if (_checkingAccountSetupCommand == value)
				{ return; }
				_checkingAccountSetupCommand = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the check list command.
		/// </summary>
		/// <value>The check list command.</value>
		public ViewAction CheckListCommand
		{
			get { return _checkListCommand; }
			set
			{
				if (_checkListCommand == value)
				{ return; }
				_checkListCommand = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the city.
		/// </summary>
		/// <value>The city.</value>
		public string City
		{
			get { return _city; }
			set
			{
				if (_city == value)
				{ return; }
				_city = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the company identifier.
		/// </summary>
		/// <value>The company identifier.</value>
		public string CompanyIdentifier
		{
			get { return _companyIdentifier; }
			set
			{
				if (_companyIdentifier == value)
				{ return; }
				_companyIdentifier = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the company list.
		/// </summary>
		/// <value>The company list.</value>
		public ObservableCollection<YardListDataViewModel> CompanyList
		{
			get { return _companyList; }
			set
			{
				if (_companyList == value)
				{ return; }
				_companyList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the company type list.
		/// </summary>
		/// <value>The company type list.</value>
		public ObservableCollection<UserDefinedComboListViewModel> CompanyTypeList
		{
			get { return _companyTypeList; }
			set
			{
				if (_companyTypeList == value)
				{ return; }
				_companyTypeList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the company type udlv id.
		/// </summary>
		/// <value>The company type udlv id.</value>
		public Guid? CompanyTypeUdlvId
		{
			get { return _companyTypeUdlvId; }
			set
			{
				if (_companyTypeUdlvId == value)
				{ return; }
				_companyTypeUdlvId = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the country.
		/// </summary>
		/// <value>The country.</value>
		public string Country
		{
			get { return _country; }
			set
			{
				if (_country == value)
				{ return; }
				_country = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the customer number prefix.
		/// </summary>
		/// <value>The customer number prefix.</value>
		[StringLength(10)]
		public string CustomerNumberPrefix
		{
			get { return _customerNumberPrefix; }
			set
			{
				if (_customerNumberPrefix == value)
				{ return; }
				_customerNumberPrefix = value;
				NotifyChanged();
			}
		}
		/// <summary>
		/// Federal Tax Id number
		/// </summary>
		public string FederalTaxIdNumber
		{
			get { return _federalTaxIdNumber; }
			set
			{
				if (_federalTaxIdNumber == value)
				{ return; }
				_federalTaxIdNumber = value;
				NotifyChanged();
			}
		}
		/// <summary>
		/// Gets or sets the dealer identifier.
		/// </summary>
		/// <value>The dealer identifier.</value>
		public string DealerIdentifier
		{
			get { return _dealerIdentifier; }
			set
			{
				if (_dealerIdentifier == value)
				{ return; }
				_dealerIdentifier = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the division.
		/// </summary>
		/// <value>The division.</value>
		public string Division
		{
			get { return _division; }
			set
			{
				if (_division == value)
				{ return; }
				_division = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the fax.
		/// </summary>
		/// <value>The fax.</value>
		[RegexExpression(RegexExpressionAttribute.RegexExpressionTypes.PhoneNumber)]
		public string Fax
		{
			get { return _fax; }
			set
			{
				if (_fax == value)
				{ return; }
				_fax = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the fetch list.
		/// </summary>
		/// <value>The fetch list.</value>
		public ObservableCollection<string> FetchList
		{
			get { return _fetchList; }
			set
			{
				if (_fetchList == value)
				{ return; }
				_fetchList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the file search command.
		/// </summary>
		/// <value>The file search command.</value>
		public ViewAction FileSearchCommand
		{
			get { return _fileSearchCommand; }
			set
			{
				if (_fileSearchCommand == value)
				{ return; }
				_fileSearchCommand = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the general options data.
		/// </summary>
		/// <value>The general options data.</value>
		public GeneralOptionsDataViewModel GeneralOptionsData
		{
			get { return _generalOptionsData; }
			set
			{
				if (_generalOptionsData == value)
				{ return; }
				_generalOptionsData = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the get yard command.
		/// </summary>
		/// <value>The get yard command.</value>
		public ViewAction GetYardCommand
		{
			get { return _getYardCommand; }
			set
			{
				if (_getYardCommand == value)
				{ return; }
				_getYardCommand = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="YardAddViewModel"/> is headquarters.
		/// </summary>
		/// <value><c>true</c> if headquarters; otherwise, <c>false</c>.</value>
		public bool Headquarters
		{
			get { return _headquarters; }
			set
			{
				if (_headquarters == value)
				{ return; }
				_headquarters = value;
				NotifyChanged();
				NotifyChanged("AllowYardAssociation");
			}
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id
		{
			get { return _id; }
			set
			{
				if (_id == value)
				{ return; }
				_id = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets the inactive visible.
		/// </summary>
		public Visibility InactiveVisible
		{
			get { return !IsActive ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is active.
		/// </summary>
		/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
		public bool IsActive
		{
			get { return _isActive; }
			set
			{
				if (_isActive == value)
				{ return; }
				_isActive = value;
				// IsActive and IsDisabled mirror each other. Each setter writes the other's
				// backing field directly, so neither setter calls the other, and each raises
				// change notices for both flags and for InactiveVisible.
				_isDisabled = !value;
				NotifyChanged();
				NotifyChanged("IsDisabled");
				NotifyChanged("InactiveVisible");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is disabled.
		/// </summary>
		/// <value><c>true</c> if this instance is disabled; otherwise, <c>false</c>.</value>
		public bool IsDisabled
		{
			get { return _isDisabled; }
			set
			{
				if (_isDisabled == value)
				{ return; }
				_isDisabled = value;
				// Mirror of the IsActive setter.
				_isActive = !value;
				NotifyChanged();
				NotifyChanged("IsActive");
				NotifyChanged("InactiveVisible");
			}
		}

		/// <summary>
		/// Gets the labels used in the screen to conform with client requirements.
		/// </summary>
		public YardAddLabels Labels { get; private set; }

		/// <summary>
		/// Gets or sets the language list.
		/// </summary>
		/// <value>The language list.</value>
		public ObservableCollection<UserDefinedComboListViewModel> LanguageList
		{
			get { return _languageList; }
			set
			{
				if (_languageList == value)
				{ return; }
				_languageList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets the logo image.
		/// </summary>
		/// <value>The logo image.</value>
		public BitmapImage LogoImage
		{
			get { return _logoImage; }
			set
			{
				if (Equals(_logoImage, value))
				{ return; }
				_logoImage = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// The setter raises no change notice. LoadTaxTypes notifies after replacing the list.
		/// </summary>
		public ObservableCollection<SalesTaxTypeInformation> SalesTaxTypesList
		{
			get { return _salesTaxTypesList; }
			set { _salesTaxTypesList = value; }
		}

		/// <summary>
		/// Gets or sets the main view.
		/// </summary>
		/// <value>The main view.</value>
		public string MainView
		{
			get { return _mainView; }
			set
			{
				if (_mainView == value)
				{ return; }
				_mainView = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the memo.
		/// </summary>
		/// <value>The memo.</value>
		public string Memo
		{
			get { return _memo; }
			set
			{
				if (_memo == value)
				{ return; }
				_memo = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		[Required(true)]
		public string Name
		{
			get { return _name; }
			set
			{
				if (_name == value)
				{ return; }
				_name = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the parent company id.
		/// </summary>
		/// <value>The parent company id.</value>
		public Guid? ParentCompanyId
		{
			get { return _parentCompanyId; }
			set
			{
				if (_parentCompanyId == value)
				{ return; }
				_parentCompanyId = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the payment options data.
		/// </summary>
		/// <value>The payment options data.</value>
		public PaymentOptionsDataViewModelWithParent PaymentOptionsData
		{
			get { return _paymentOptionsData; }
			set
			{
				if (_paymentOptionsData == value)
				{ return; }
				_paymentOptionsData = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the phone.
		/// </summary>
		/// <value>The phone.</value>
		[RegexExpression(RegexExpressionAttribute.RegexExpressionTypes.PhoneNumber)]
		public string Phone
		{
			get { return _phone; }
			set
			{
				if (_phone == value)
				{ return; }
				_phone = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the rules engine file list.
		/// </summary>
		/// <value>The rules engine file list.</value>
		public ObservableCollection<string> RulesEngineFileList
		{
			get { return _rulesEngingFileList; }
			set
			{
				if (_rulesEngingFileList == value)
				{ return; }
				_rulesEngingFileList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets the rules engine header.
		/// </summary>
		/// <value>The rules engine header.</value>
		public string RulesEngineHeader
		{
			get { return Helper.GetTextOptionsText(TextBindingName.RulesEngineFormHeader); }
		}

		/// <summary>
		/// Gets the rules engine label.
		/// </summary>
		/// <value>The rules engine label.</value>
		public string RulesEngineLabel
		{
			get { return Helper.GetTextOptionsText(TextBindingName.RulesEngineLabel); }
		}

		/// <summary>
		/// Gets the rules engine tool tip.
		/// </summary>
		/// <value>The rules engine tool tip.</value>
		public string RulesEngineToolTip
		{
			get { return Helper.GetTextOptionsText(TextBindingName.RulesEngineLabelToolTip); }
		}

		/// <summary>
		/// Gets or sets the sales tax data.
		/// </summary>
		/// <value>The sales tax data.</value>
		public SalesTaxDataViewModel SalesTaxData
		{
			get { return _salesTaxData; }
			set
			{
				if (_salesTaxData == value)
				{ return; }
				_salesTaxData = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets the belmevex data.
		/// </summary>
		/// <value>The belmevex data.</value>
		public BelmeVexDataViewModel BelmeVexData
		{
			get { return _belmeVexData; }
			set
			{
				if (_belmeVexData == value)
				{ return; }
				_belmeVexData = value;
				NotifyChanged();
			}
		}
		/// <summary>
		/// Gets the live feed exempt data.
		/// </summary>
		/// <value>The live feed exempt data.</value>
		public LiveFeedExemptDataViewModel LiveFeedExemptData
		{
			get { return _liveFeedExemptData; }
			set
			{
				if (_liveFeedExemptData == value)
				{ return; }
				_liveFeedExemptData = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the selected camera.
		/// </summary>
		/// <value>The selected camera.</value>
		public CameraDetailDataViewModel SelectedCamera
		{
			get
			{
				return _selectedCamera;
			}
			set
			{
				// There is no equality check, so every assignment notifies. A non-null camera
				// writes its text into GeneralOptionsData.MobileSignatureCamera. Null leaves that
				// option unchanged.
				_selectedCamera = value;
				if (value != null)
				{ GeneralOptionsData.MobileSignatureCamera = value.ToString(); }
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the selected currency identifier.
		/// </summary>
		/// <value>The selected currency identifier.</value>
		public Guid SelectedCurrencyId
		{
			get { return _selectedCurrencyId; }
			set
			{
				// Always copied into GeneralOptionsData.CurrencyId, so GeneralOptionsData must
				// exist before the first assignment.
				_selectedCurrencyId = value;
				GeneralOptionsData.CurrencyId = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the selected yard tab item.
		/// </summary>
		/// <value>The selected yard tab item.</value>
		public YardTabItem SelectedYardTabItem
		{
			get { return _selectedYardTabItem; }
			set
			{
				if (_selectedYardTabItem == value)
				{ return; }
				_selectedYardTabItem = value;
				NotifyChanged();
				// Switching tabs switches MainView.
				SetView();
			}
		}

		/// <summary>
		/// Gets or sets the select image command.
		/// </summary>
		/// <value>The select image command.</value>
		public ViewAction SelectImageCommand { get; set; }

		/// <summary>
		/// Gets or sets the select background image command.
		/// </summary>
		/// <value>The select background image command.</value>
		public ViewAction SelectBuyBackgroundImageCommand { get; set; }

		/// <summary>
		/// Gets or sets the select standard image for pay ticket picture command.
		/// </summary>
		/// <value>The select standard image for pay ticket picture command.</value>
		public ViewAction SelectStandardImageForPayTicketPictureCommand { get; set; }

		/// <summary>
		/// Gets or sets the select image for signature pad command.
		/// </summary>
		/// <value>The select image for signature pad command.</value>
		public ViewAction SelectImageForSignaturePadCommand { get; set; }

		/// <summary>
		/// Gets or sets the select license directory command.
		/// </summary>
		/// <value>The select license directory command.</value>
		public ViewAction SelectLicenseDirectoryCommand { get; set; }
		/// <summary>
		/// Gets or sets the select mobile signature directory command.
		/// </summary>
		/// <value>The select mobile signature directory command.</value>
		public ViewAction SelectMobileSignatureDirectoryCommand { get; set; }

		/// <summary>
		/// Gets or sets the select rules engine file location command.
		/// </summary>
		/// <value>The select rules engine file location command.</value>
		public ViewAction SelectRulesEngineFileLocationCommand { get; set; }

		/// <summary>
		/// Gets or sets the select thumbnail directory command.
		/// </summary>
		/// <value>The select thumbnail directory command.</value>
		public ViewAction SelectThumbnailDirectoryCommand { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		public string State
		{
			get { return _state; }
			set
			{
				if (_state == value)
				{ return; }
				_state = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the tax account collection.
		/// </summary>
		/// <value>The tax account collection.</value>
		public ObservableCollection<UserDefinedComboListViewModel> TaxAccountCollection
		{
			get { return _taxAccountCollection; }
			set
			{
				if (_taxAccountCollection == value)
				{ return; }
				_taxAccountCollection = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the tax combo list.
		/// </summary>
		/// <value>The tax combo list.</value>
		public ObservableCollection<UserDefinedComboListViewModel> TaxComboList
		{
			get { return _taxComboList; }
			set
			{
				if (_taxComboList == value)
				{ return; }
				_taxComboList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the tax list.
		/// </summary>
		/// <value>The tax list.</value>
		public ObservableCollection<SalesTaxDataViewModel> TaxList
		{
			get { return _taxList; }
			set
			{
				if (_taxList == value)
				{ return; }
				_taxList = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets the loyalty tier list.
		/// </summary>
		/// <value>The tier list.</value>
		public List<int> TierList
		{
			get { return ComboListRepository.GetLoyaltyTiers; }
		}

		/// <summary>
		/// Gets or sets the store id.
		/// </summary>
		/// <value>The store id.</value>
		public Guid YardId
		{
			get { return _yardId; }
			set
			{
				if (_yardId == value)
				{ return; }
				_yardId = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the yard list display.
		/// </summary>
		/// <value>The yard list display.</value>
		public string YardListDisplay
		{
			get
			{
				// Computed from DefaultYards on every read; the stored field is never read back.
				// No yards gives an empty string, and two or more give "Many Yards". One yard
				// gives its name, or an empty string when GetBasicYard returns null.
				string stringDisplay = string.Empty;

				if (!GeneralOptionsData.DefaultYards.Any())
				{ return stringDisplay; }

				if (GeneralOptionsData.DefaultYards.Count > 1)
				{ stringDisplay = "Many Yards"; }
				else
				{
					var yd =
						Helper.GetBasicYard(
							GeneralOptionsData.DefaultYards.First());
					if (yd != null)
					{ stringDisplay = yd.Name; }
				}

				return stringDisplay;
			}

			// The setter only stores and notifies. Callers refresh the display with
			// NotifyChanged("YardListDisplay").
			set
			{
				if (_yardListDisplay == value)
				{ return; }
				_yardListDisplay = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the name of the yard.
		/// </summary>
		/// <value>The name of the yard.</value>
		[Required(true)]
		public string YardName
		{
			get { return _yardName; }
			set
			{
				if (_yardName == value)
				{ return; }
				_yardName = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the yard tab items.
		/// </summary>
		/// <value>The yard tab items.</value>
		public ObservableCollection<YardTabItem> YardTabItems
		{
			get { return _yardTabItems; }
			set
			{
				if (_yardTabItems == value)
				{ return; }
				_yardTabItems = value;
				NotifyChanged();
			}
		}

		/// <summary>
		/// Gets or sets the zip.
		/// </summary>
		/// <value>The zip.</value>
		public string Zip
		{
			get { return _zip; }
			set
			{
				if (_zip == value)
				{ return; }
				_zip = value;
				NotifyChanged();
			}
		}
		#endregion Address Section Properties

		#region Public Methods

		/// <summary>
		/// Deletes the item.
		/// </summary>
		public void Delete()
		{
			AsyncWorker.Execute(() => DeleteYard(new DeleteYardRequest { Id = Id }), response =>
				{
					// The view closes only when the delete succeeds. Otherwise the service's
					// failure text is shown.
					if (response.Success)
					{ Controller.CloseViewForModel(this); }
					else
					{ MessageBoxHelper.ShowError(response.FailureInformation); }
				});
		}

		/// <summary>Deletes the yard orphan records.</summary>
		public void DeleteOrphans()
		{
			AsyncWorker.Execute(() => DeleteYardOrphans(new DeleteYardOrphansRequest { YardId = Id }), response =>
				{
					// Same handling as Delete. This call also passes the view model to
					// AsyncWorker.
					if (response.Success)
					{ Controller.CloseViewForModel(this); }
					else
					{ MessageBoxHelper.ShowError(response.FailureInformation); }
				}, this);
		}

		/// <summary>
		/// Refreshes the tax combo list.
		/// </summary>
		public void RefreshTaxComboList()
		{ NotifyChanged("TaxComboList"); }

		/// <summary>
		/// Saves this instance.
		/// </summary>
		public void Save()
		{
			// Every section is validated, including the sub-models shown on other tabs. All
			// failing messages are shown together in one box, and nothing is sent unless all seven
			// pass.
			List<ValidationInformation> results = new List<ValidationInformation>
			{
				Validate(),
				AccountingInformationModel.Validate(),
				PaymentOptionsData.Validate(),
				SalesTaxData.Validate(),
				GeneralOptionsData.Validate(),
				BelmeVexData.Validate(),
				LiveFeedExemptData.Validate()
			};

			if (results.Any(x => !x.IsValid))
			{
				StringBuilder sb = new StringBuilder();

				foreach (var result in results.Where(x => !x.IsValid))
				{
					sb.Append(GetValidationMessage(result.Results));
				}

				MessageBoxHelper.ShowError(sb.ToString(), "Save Conflicts");

				return;
			}

				AsyncWorker.Execute(() =>
				{
					var request = new SaveYardWithOptionsRequest();
					request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this);
					var r = request;

					Mapper.Map(this, r.Yard);
					// CurrencyId is copied from SelectedCurrencyId before GeneralOptionsData is
					// mapped, so the request carries the currency picked on this screen.
					GeneralOptionsData.CurrencyId = SelectedCurrencyId;
					Mapper.Map(GeneralOptionsData, r.GeneralOptions);
					// Rebuilds the string from the per-void-type character array set up in
					// LoadYardData.
					r.GeneralOptions.ForceVoidReasons = new string(GeneralOptionsData.ForceVoidReasonsArray);
					// Sent as the enum's integer value. LoadYardData casts it back.
					r.GeneralOptions.AccountingSystemType = (int)AccountingInformationModel.SelectedAccountingSystem;
					Mapper.Map(PaymentOptionsData, r.PaymentOptions);
					
					foreach (var taxItem in TaxList)
					{
						// Guid.Empty is the "Invoice" choice from TaxComboList, and it goes to the
						// service as null. The row view model itself is changed here, so the row
						// keeps null afterwards.
						if (taxItem.TaxOnPreviousTaxId == Guid.Empty)
						{ taxItem.TaxOnPreviousTaxId = null; }
						// Each tax row is sent with this view model's YardId, not with the row's
						// CompanyId.
						r.SalesTax.Add(new SalesTaxInformation
										   {
											   Id = taxItem.Id,
											   YardId = YardId,
											   PayTax = taxItem.PayTax,
											   CollectTax = taxItem.CollectTax,
											   TaxPercent = taxItem.TaxPercent,
											   TaxName = taxItem.TaxName,
											   TaxOnPreviousTaxId = taxItem.TaxOnPreviousTaxId,
											   GlAccountUdlvId = taxItem.GlAccountUdlvId,
											   SalesTaxTypeId = taxItem.SalesTaxTypeId
										   });
					}

					Mapper.Map(BelmeVexData, r.BelmeVexService);

					r.BelmeVexService.BelmeVexServiceType = (int)BelmeVexData.BelmeVexServiceType;

					// Only cameras with both an id and a name are sent. Blank rows are dropped.
					r.BelmeVexService.CameraList = new List<BelmeVexServiceCameraInformation>();
					foreach (var camera in BelmeVexData.CameraList)
					{
						if (camera.Id != Guid.Empty && !string.IsNullOrEmpty(camera.CameraName))
						{ r.BelmeVexService.CameraList.Add(new BelmeVexServiceCameraInformation { Id = camera.Id, CameraName = camera.CameraName }); }
					}
					 LiveFeedExemptData.AddToRequest(r);


					// IMAGES //
					var buyBGImgInfo = new ApplicationImageInformation(YardId, ApplicationImageType.BuyBackground, GeneralOptionsData.BuyBackgroundImage, GeneralOptionsData.UseBuyBackgroundImage);
					r.ApplicationImages.Add(buyBGImgInfo);
					var payTicketImgInfo = new ApplicationImageInformation(YardId, ApplicationImageType.StandardImageForPayTicket, GeneralOptionsData.StandardImageForPayTicketImage, GeneralOptionsData.UseStandardImageForPayTicket);
					r.ApplicationImages.Add(payTicketImgInfo);
					// The signature pad image is set inside the worker before the save request is
					// sent. The device therefore changes even when the save then fails.
					var signaturePadImageInfo = new ApplicationImageInformation(YardId, ApplicationImageType.SignaturePadImage, GeneralOptionsData.LogoImageForSignaturePad, GeneralOptionsData.UseLogoOnSignaturePad);
					r.ApplicationImages.Add(signaturePadImageInfo);

					// Send the logo image to the signature pad
					if (GeneralOptionsData.UseLogoOnSignaturePad)
						DeviceManager.Instance.SetSignaturePadImage(GeneralOptionsData.LogoImageForSignaturePad);
					else
						DeviceManager.Instance.SetSignaturePadImage(null);

					// Only accounts with an assigned GL value are saved.
					r.GlAccountNumbers =
						AccountingInformationModel.GeneralLedgerAccountModels
												  .Where(a => a.GlAccountUdlvId != null)
												  .ConvertListType<GeneralLedgerAccountModel, GlAccountNumberInformation>();
					r.GeneralLedgerVendors =
						AccountingInformationModel
							.GeneralLedgerVendors
							.ConvertListType<GeneralLedgerVendorModel, GeneralLedgerVendorInformation>();

					return SaveYardWithOptions(r);
				}, response =>
				{
					if (response.Success)
					{
						// Marked as saved so that CheckSave will not prompt about orphans.
						IsSaved = true;

						// The shared YardOptions are reloaded when the saved yard is the one
						// currently in use, so the rest of the program sees the new options.
						if (YardId == YardOptions.YardId)
						{
							YardOptions.LoadOptions(YardOptions.YardId, true);
						}
						// When no yard is in use yet, options are loaded and the start screen's
						// actions are rebuilt.
						if (YardOptions.YardId == Guid.Empty)
						{
							YardOptions.LoadOptions(YardOptions.YardId, true);
							StartViewModel.Current.LoadActions(true);
						}

						Controller.CloseViewForModel(this);
					}
					else if (response.SuppressMessage == false)
					{ MessageBoxHelper.ShowError(response.FailureInformation, "Save Failure"); }
				}, this, ModelStatus.Saving);
			}

		/// <summary>
		/// Sets the image data.
		/// </summary>
		/// <param name="filename">The filename.</param>
		/// <returns>System.Windows.Media.ImageSource.</returns>
		public System.Windows.Media.ImageSource SetImageData(string filename)
		{
			// An empty name and a missing file both fall back to the relative NoLogo path.
			// RelativeOrAbsolute lets that relative path and full file paths share one Uri
			// constructor.
			if (string.IsNullOrEmpty(filename))
			{ filename = @"\Images\NoLogo.png"; }
			else if (!File.Exists(filename))
			{ filename = @"\Images\NoLogo.png"; }

			var bitmap = new BitmapImage();

			bitmap.BeginInit();
			bitmap.UriSource = new Uri(filename,UriKind.RelativeOrAbsolute);
			bitmap.EndInit();

			return bitmap;
		}
		#endregion Public Methods

		#region Service Calls

		private static DeleteYardResponse DeleteYard(DeleteYardRequest request)
		{
			// The service result is cast to the expected type. A null result, or one of another
			// type, is replaced by PopulateNullResponse instead of being returned as null.
			DeleteYardResponse r = new ServiceHelper().Call(service => service.DeleteYard(request)) as DeleteYardResponse ??
							   ServiceHelper.PopulateNullResponse<DeleteYardResponse>();

			return r;
		}

		private static DeleteYardOrphansResponse DeleteYardOrphans(DeleteYardOrphansRequest request)
		{
			DeleteYardOrphansResponse r = new ServiceHelper().Call(service => service.DeleteYardOrphans(request)) as DeleteYardOrphansResponse ??
							   ServiceHelper.PopulateNullResponse<DeleteYardOrphansResponse>();

			return r;
		}

		private static GetGeneralOptionsComboListsResponse GetGeneralOptionsComboLists(GetGeneralOptionsComboListsRequest request)
		{
			var r = new ServiceHelper().Call(service => service.GetGeneralOptionsComboLists(request)) as GetGeneralOptionsComboListsResponse ??
							ServiceHelper.PopulateNullResponse<GetGeneralOptionsComboListsResponse>();

			return r;
		}

		private static GetRulesFilesResponse GetRulesFiles(GetRulesFilesRequest request)
		{
			GetRulesFilesResponse r = new ServiceHelper().Call(service => service.GetRulesFiles(request)) as GetRulesFilesResponse ??
											ServiceHelper.PopulateNullResponse<GetRulesFilesResponse>();

			return r;
		}

		private static GetYardLicenseResponse GetYardLicense(GetYardLicenseRequest request)
		{
			GetYardLicenseResponse r = new ServiceHelper().Call(service => service.GetYardLicense(request)) as GetYardLicenseResponse ??
											ServiceHelper.PopulateNullResponse<GetYardLicenseResponse>();

			return r;
		}

		private static GetYardListResponse GetYardList(GetYardListRequest request)
		{
			GetYardListResponse r = new ServiceHelper().Call(service => service.GetYardList(request)) as GetYardListResponse ??
											ServiceHelper.PopulateNullResponse<GetYardListResponse>();

			return r;
		}

		private static GetYardTypesResponse GetYardTypes(GetYardTypesRequest request)
		{
			GetYardTypesResponse r = new ServiceHelper().Call(service => service.GetYardTypes(request)) as GetYardTypesResponse ??
											ServiceHelper.PopulateNullResponse<GetYardTypesResponse>();

			return r;
		}

		private static GetYardWithOptionsResponse GetYardWithOptions(GetYardWithOptionsRequest request)
		{
			var r = new ServiceHelper().Call(service => service.GetYardWithOptions(request)) as GetYardWithOptionsResponse ??
							ServiceHelper.PopulateNullResponse<GetYardWithOptionsResponse>();

			return r;
		}

		private static HasHeadQuarterBeenDefinedResponse HasHeadQuarterBeenDefined(HasHeadQuarterBeenDefinedRequest request)
		{
			HasHeadQuarterBeenDefinedResponse r = new ServiceHelper().Call(service => service.HasHeadQuarterBeenDefined(request)) as HasHeadQuarterBeenDefinedResponse ??
											ServiceHelper.PopulateNullResponse<HasHeadQuarterBeenDefinedResponse>();

			return r;
		}

		private static SaveYardWithOptionsResponse SaveYardWithOptions(SaveYardWithOptionsRequest request)
		{
			SaveYardWithOptionsResponse r = new ServiceHelper().Call(service => service.SaveYardWithOptions(request)) as SaveYardWithOptionsResponse ??
											ServiceHelper.PopulateNullResponse<SaveYardWithOptionsResponse>();

			return r;
		}

		private static UpdateInventoryProcessingForYardResponse UpdateInventoryProcessingForYard(UpdateInventoryProcessingForYardRequest request)
		{
			UpdateInventoryProcessingForYardResponse r = new ServiceHelper().Call(service => service.UpdateInventoryProcessingForYard(request)) as UpdateInventoryProcessingForYardResponse ??
											ServiceHelper.PopulateNullResponse<UpdateInventoryProcessingForYardResponse>();

			return r;
		}

		#endregion Service Calls

		#region Private Methods

		/// <summary>
		/// Adds the sales tax row.
		/// </summary>
		private void AddTaxRow()
		{
			TaxList.Add(new SalesTaxDataViewModel(this));
		}

		private void CheckSave()
		{
			// The prompt appears only after the checking account editor reported a save and this
			// yard has not been saved. OK deletes the orphan records, and the view closes only if
			// that delete succeeds. Cancel leaves the screen open. In every other case the view
			// closes at once.
			if (_promptOnClose && IsSaved == false)
			{
				MessageBoxHelper.Show("You have not saved this Yard and a corresponding account has been created. Close without saving?", "Close Without Saving", MessageBoxButtons.OKCancel, MessageBoxImages.Warning,
					r =>
					{
						if (r.ModelMessageBox.Result == MessageBoxResults.OK)
							DeleteOrphans();
					});
				return;
			}

			Controller.CloseViewForModel(this);
		}

		/// <summary>
		/// Closes the specified is save requested.
		/// </summary>
		private void Close()
		{
			CheckSave();
		}

		private void EditCheckClosed(object sender, ViewResultEventArgs args)
		{
			var m = args.ViewResult.Model as CheckingAccountEditViewModel;
			if (m != null && m.IsSave)
			{
				// Only a saved edit marks the yard for the close prompt. Cancelling the editor
				// leaves the flag as it was.
				_promptOnClose = true;
			}
		}

		private void EditCheck()
		{
			var evs = new ViewResultEventSinks();
			evs.ViewClosed += EditCheckClosed;

			// The editor receives this yard's Id and Name, and its closing is reported to
			// EditCheckClosed.
			Controller.Action("CheckingAccount", "Edit", new { Id, Name }, evs);
		}

		/// <summary>
		/// Files the lookup.
		/// </summary>
		private void FileLookup()
		{
			// Show a dialog to select the file
			var dlg = new System.Windows.Forms.OpenFileDialog
			{
				InitialDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().CodeBase),
				Filter = "dll files (*.dll)|*.dll"
			};

			bool? result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;

			if (!result.GetValueOrDefault(false))
			{ return; }

			// Only the file name is kept, not its folder.
			GeneralOptionsData.GeneralLedgerPath = Path.GetFileName(dlg.FileName);
		}

		private void GenerateDefaultVendorsIdRequired()
		{
			// Ensures one vendor per currency. Currencies that already have a vendor are skipped,
			// and each missing one gets a new vendor with an empty name for this YardId.
			foreach (var c in CurrencyCollection)
			{
				if (AccountingInformationModel.GeneralLedgerVendors.Any(v => v.CurrencyId == c.Id))
				{ continue; }

				AccountingInformationModel.GeneralLedgerVendors.Add(new GeneralLedgerVendorModel { Id = Guid.NewGuid(), CurrencyId = c.Id, YardId = YardId, Name = "" });
			}
		}

		/// <summary>
		/// Gets the fetch list.
		/// </summary>
		/// <returns>GetFetchListResponse.</returns>
		private GetFetchListResponse GetFetchList()
		{
			return Jpegger.GetFetchList();
		}

		/// <summary>
		/// the client calls this method to get a list of cameras
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns>GetJpeggerCameraListResponse.</returns>
		private GetJpeggerCameraListResponse GetJpeggerCameraList(GetJpeggerCameraListRequest request)
		{
			return Jpegger.GetJpeggerCameraList(request);
		}

		/// <summary>
		/// Gets the rules engine list.
		/// </summary>
		/// <returns>GetRulesFilesResponse.</returns>
		private GetRulesFilesResponse GetRulesEngineList()
		{
			return GetRulesFiles(new GetRulesFilesRequest());
		}

		private string GetValidationMessage(IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> list)
		{
			StringBuilder sb = new StringBuilder();

			foreach (var validationResult in list)
			{
				// One line per error, so messages from several sections stack below each other.
				sb.AppendLine(validationResult.ErrorMessage);
			}

			return sb.ToString();
		}

		/// <summary>
		/// Gets the yard.
		/// </summary>
		private void GetYard()
		{
			ViewResultEventSinks results = new ViewResultEventSinks();
			results.ViewClosed += GetYardResults;

			// The current defaults are passed so that the lookup opens with them already selected.
			if (GeneralOptionsData.DefaultYards.Any())
			{
				var userYardList =
					GeneralOptionsData.DefaultYards.Select(Helper.GetYardListInfo).ToList();

				Controller.Action("Yard", "YardLookupMultiSelect", new { YardList = userYardList, SelectedYardId = Id }, results);
			}
			else { Controller.Action("Yard", "YardLookupMultiSelect", new { SelectedYardId = Id }, results); }
		}

		/// <summary>
		/// Gets the yard results.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The arguments.</param>
		private void GetYardResults(object sender, ViewResultEventArgs args)
		{
			YardLookupMultiSelectViewModel results = args.ViewResult.Model as YardLookupMultiSelectViewModel;
			// A cancelled or unrecognised result keeps the current defaults.
			if (results == null || results.IsCancel)
			{ return; }

			// The selection replaces the list, so choosing nothing clears it.
			GeneralOptionsData.DefaultYards =
				results.SelectedYards.Select(yd => yd.Id).ToList();

			NotifyChanged("YardListDisplay");
		}

		/// <summary>
		/// Tracks all parent method load counts to implement load load logic as all calls are made in succession either within
		/// a notify changed routine called from a notify changed routine or a direct call within the current thread.
		/// </summary>
		private void IncrementLoadCount()
		{
			// Six loaders report here: camera list, fetch list, yard list, yard types, combo lists
			// and tax types. LoadYardData runs only when the count reaches exactly LOAD_COMPLETE,
			// because it reads SalesTaxTypesList, CameraList, CurrencyCollection and the lists
			// those loaders fill. The yard list, yard types, combo lists and tax types loaders
			// report only on success, so if any of them fails the count stays below six and the
			// yard's stored values are not loaded into the screen. Adding or removing a counted
			// loader means changing LOAD_COMPLETE to match.
			Interlocked.Increment(ref _loadCount);
			if (_loadCount == LOAD_COMPLETE)
			{ LoadYardData(); }
		}

		/// <summary>
		/// Initializes the specified id.
		/// </summary>
		/// <param name="id">The id.</param>
		private void Initialize(Guid id)
		{
			// YardId and Id both start as the passed id, and each option section gets the same
			// YardId.
			YardId = id;
			Id = id;
			GeneralOptionsData = new GeneralOptionsDataViewModel(this)
			{
				YardId = id
			};
			PaymentOptionsData = new PaymentOptionsDataViewModelWithParent(this)
			{
				YardId = id
			};
			SalesTaxData = new SalesTaxDataViewModel(this);
			AccountingInformationModel = new AccountingInformationModel(id);

			BelmeVexData = new BelmeVexDataViewModel(this)
			{
				YardId = id
			};
			LiveFeedExemptData = new LiveFeedExemptDataViewModel(this)
			{
				YardId = id
			};
			// The collections start empty so that the load callbacks can add to them.
			CameraList = new ObservableCollection<CameraDetailDataViewModel>();
			CompanyList = new ObservableCollection<YardListDataViewModel>();
			CompanyTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
			FetchList = new ObservableCollection<string>();
			LanguageList = new ObservableCollection<UserDefinedComboListViewModel>();
			TaxComboList = new ObservableCollection<UserDefinedComboListViewModel>();
			TaxList = new ObservableCollection<SalesTaxDataViewModel>();
		}

		/// <summary>
		/// Loads the actions.
		/// </summary>
		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Email),
				execute: (a, o) => OpenEmail(),
				brushResourceKey: "CODE.Framework-Icon-Mail"));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.JpeggerLicenseCheck),
				execute: (a, o) => UpdateLicense(),
				brushResourceKey: "CODE.Framework-Icon-Login"));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ManageHeadQuarters),
				execute: (a, o) => ManageHeadQuarter(),
				brushResourceKey: "CODE.Framework-Icon-Save"));

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.LogoutForm),
				execute: (a, o) => Close(),
				brushResourceKey: "CODE.Framework-Icon-ClosePane"));

			AddSalesTaxRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
				execute: (a, o) => AddTaxRow());

			// Without account update permission the command stays null.
			if (_acctEditPermission == true)
			{
				CheckingAccountSetUpCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AccountingEdit),
					execute: (a, o) => EditCheck(),
					brushResourceKey: "CODE.Framework-Icon-List");
			}

			GetYardCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Assign),
				execute: (a, o) => GetYard());

			FileSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BrowseFile),
				execute: (a, o) => FileLookup());

			SelectImageCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectImage),
				execute: (a, o) => GeneralOptionsData.LogoImage = SelectImage());

			SelectBuyBackgroundImageCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectImage),
				execute: (a, o) => GeneralOptionsData.BuyBackgroundImage = SelectImage());

			SelectStandardImageForPayTicketPictureCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectImage),
				execute: (a, o) => GeneralOptionsData.StandardImageForPayTicketImage = SelectImage());

			SelectImageForSignaturePadCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectImage),
				execute: (a, o) => GeneralOptionsData.LogoImageForSignaturePad = SelectImage());

			SelectLicenseDirectoryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAFilePath),
				execute: (a, o) => SelectLicenseDirectory());
			SelectMobileSignatureDirectoryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAFilePath),
				execute: (a, o) => SelectSignatureDirectory());


			SelectThumbnailDirectoryCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAFilePath),
				execute: (a, o) => SelectThumbnailDirectory());
			// Closing the view clears this screen's session on the service, whether or not the
			// yard was saved.
			Closed += (sender, args) =>
				{
					SaveYardWithOptionsRequest r = new SaveYardWithOptionsRequest();

					r.CurrentSession = SessionHelper.ProcessSession(CurrentSession , CurrentSession.ItemIds, this);
					SessionHelper.PostServiceClearSession(r, CurrentSession.ModelId, CurrentSession.SessionId);
			};
		}

		/// <summary>
		/// Loads the camera list.
		/// </summary>
		private void LoadCameraList()
		{
			// The call is skipped only when the address is empty and the port is zero. Either one
			// being set triggers it. The skip still counts toward LOAD_COMPLETE, so the yard data
			// still loads.
			if (string.IsNullOrEmpty(YardOptions.JpeggerIpAddress) && YardOptions.JpeggerIpPort == 0)
			{
				IncrementLoadCount();
				return;
			}

			CameraList.Clear();

			AsyncWorker.Execute(() => GetJpeggerCameraList(new GetJpeggerCameraListRequest
			{
				IpAddress = YardOptions.JpeggerIpAddress,
				IpPort = YardOptions.JpeggerIpPort
			}), response =>
			{
				if (response.Success)
				{ SetJpeggerCameraList(response.Cameras); }
				else
				{ MessageBoxHelper.ShowError(response.FailureInformation); }

				// Counted on failure too, unlike the yard list, yard types, combo lists and tax
				// types loaders.
				IncrementLoadCount();
			}, this);
		}

		/// <summary>
		/// Loads the combo lists.
		/// </summary>
		private void LoadComboLists()
		{
			AsyncWorker.Execute(() => GetGeneralOptionsComboLists(new GetGeneralOptionsComboListsRequest()), response =>
			{
				if (response.Success)
				{
					foreach (var item in response.Languages)
					{
						LanguageList.Add(new UserDefinedComboListViewModel { Id = item.Id, CodeValue = item.Language });
					}

					// The first language is only a starting value. For an existing yard,
					// LoadYardData runs after this callback and maps the stored language over it.
					var defaultLanguage = LanguageList.FirstOrDefault();
					if (defaultLanguage != null)
					{ GeneralOptionsData.LanguageId = defaultLanguage.Id; }
					
					if (response.GeneralLedgerAccounts != null)
					{
						// Left unchanged when the response carries no accounts.
						TaxAccountCollection = response.GeneralLedgerAccounts.ConvertToObservableType<UserDefinedListValueQuickInformation, UserDefinedComboListViewModel>();
					}

					IncrementLoadCount();
				}
				else { MessageBoxHelper.ShowError(response.FailureInformation); }
			}, this);
		}

		/// <summary>
		/// Loads the data.
		/// </summary>
		private void LoadData()
		{
			// LoadRulesEngineList and SetTimeZones do not count toward LOAD_COMPLETE. The six
			// loaders after them do, through IncrementLoadCount.
			LoadRolePermission();
			LoadRulesEngineList();
			SetTimeZones();
			LoadCameraList();
			LoadFetchList();
			LoadYardList();
			LoadYardTypeLists();
			LoadComboLists();
			LoadTaxTypes();
		}

		/// <summary>
		/// Loads the defaults.
		/// </summary>
		private void LoadDefaults()
		{
			// A new yard gets a fresh Id here. YardId keeps the value passed to the constructor.
			Id = Guid.NewGuid();
			Address1 = string.Empty;
			Address2 = string.Empty;
			City = string.Empty;
			State = string.Empty;
			Zip = string.Empty;
			CompanyIdentifier = string.Empty;
			Phone = string.Empty;
			Fax = string.Empty;
			Division = string.Empty;
			DealerIdentifier = string.Empty;
			Memo = string.Empty;
			IsDisabled = false;
			CompanyTypeUdlvId = null;
			Headquarters = false;
			ParentCompanyId = null;
			CustomerNumberPrefix = string.Empty;
			FederalTaxIdNumber = string.Empty;
			Country = string.Empty;
			IsActive = true;
		}

		/// <summary>
		/// Loads the fetch list.
		/// </summary>
		private void LoadFetchList()
		{
			// Same skip rule and counting as LoadCameraList.
			if (string.IsNullOrEmpty(YardOptions.JpeggerIpAddress) && YardOptions.JpeggerIpPort == 0)
			{
				IncrementLoadCount();
				return;
			}

			FetchList.Clear();

			AsyncWorker.Execute(GetFetchList, response =>
			{
				if (response.Success)
				{ SetFetchList(response.Names); }
				else
				{ MessageBoxHelper.ShowError(response.FailureInformation); }

				// Counted whether or not the fetch succeeded.
				IncrementLoadCount();
			}, this);
		}

		/// <summary>
		/// Loads the role permission data to setup for services request.
		/// </summary>
		private void LoadRolePermission()
		{
			_acctEditPermission = Helper.LoadRolePermission((int)RoleType.Change_Checking_Account);
		}

		/// <summary>
		/// Loads the rules engine list.
		/// </summary>
		private void LoadRulesEngineList()
		{
			RulesEngineFileList = new ObservableCollection<string>();

			// Not counted toward LOAD_COMPLETE. A failed call leaves the list empty with no
			// message.
			AsyncWorker.Execute(GetRulesEngineList, response =>
			{
				if (response.Success)
				{ SetRulesEngineList(response.Files); }
			});
		}

		/// <summary>
		/// Loads the yard data.
		/// </summary>
		private void LoadYardData()
		{
			// Both lists are cleared before the branch, so a new yard starts with no tax rows and
			// no "Invoice" entry. That entry is added only when an existing yard loads
			// successfully.
			TaxComboList.Clear();
			TaxList.Clear();

			// Guid.Empty means a new yard. Defaults are filled in and no service call is made.
			if (Id != Guid.Empty)
			{
				AsyncWorker.Execute(() =>
				{
					var request = new GetYardWithOptionsRequest
					{
						Id = Id,
						CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this)
					};
					return GetYardWithOptions(request);
				}, response =>
				{
					if (response.Success)
					{
						Mapper.Map(response.Yard, this);
						// Re-derives IsActive from the mapped IsDisabled, so the two mirrored
						// flags agree whatever order the mapper set them in. IsDisabled decides.
						IsActive = !IsDisabled;
						// A missing void-reason string is replaced by one '0' per VoidType name,
						// so ForceVoidReasonsArray below gets one slot per void type. For example,
						// an enum with four names gives "0000". Save turns the array back into a
						// string.
						if (string.IsNullOrEmpty(response.GeneralOptions.ForceVoidReasons))
						{
							string voidString = "";
							for (int i = 0; i < Enum.GetNames(typeof (VoidType)).Length; i++)
							{
								voidString += "0";
							}
							response.GeneralOptions.ForceVoidReasons = voidString;
						}
						Mapper.Map(response.GeneralOptions, GeneralOptionsData);
						GeneralOptionsData.ForceVoidReasonsArray =
							response.GeneralOptions.ForceVoidReasons.ToCharArray();
						GeneralOptionsData.SetForceVoidCheckBoxes();
						GeneralOptionsData.LoadedCurrentInventoryMonth = response.GeneralOptions.CurrentInventoryMonth;
						GeneralOptionsData.LoadedCurrentInventoryYear = response.GeneralOptions.CurrentInventoryYear;
						_loadedInventoryUpdate = response.GeneralOptions.InventoryUpdate;
						Mapper.Map(response.PaymentOptions, PaymentOptionsData);
						// Round directions arrive as integers and are cast to RoundTicket. The
						// cast keeps a value that has no named member.
						PaymentOptionsData.TicketRoundDirection =
							(RoundTicket)response.PaymentOptions.TicketRoundDirection;
						PaymentOptionsData.CashRoundDirection =
							(RoundTicket)response.PaymentOptions.CashRoundDirection;
						PaymentOptionsData.EzCashRoundDirection =
							(RoundTicket)response.PaymentOptions.EzCashRoundDirection;
						// The Guid.Empty "Invoice" entry is the choice shown when
						// TaxOnPreviousTaxId has no value. A null TaxOnPreviousTaxId on a loaded
						// row becomes Guid.Empty below so that this entry is selected, and Save
						// turns Guid.Empty back into null.
						TaxComboList.Add(new UserDefinedComboListViewModel
						{
							Id = Guid.Empty,
							CodeValue = "Invoice"
						});

						var currencyItem =
							CurrencyCollection.FirstOrDefault(
								c => c.Id == GeneralOptionsData.CurrencyId);

						if (currencyItem != null)
						{
							SelectedCurrencyId = currencyItem.Id;
						}
						foreach (var item in response.SalesTax)
						{
							if (item.TaxOnPreviousTaxId == null)
							{ item.TaxOnPreviousTaxId = Guid.Empty; }

							// SelectedSalesTaxType is looked up in SalesTaxTypesList, which is
							// filled because LoadTaxTypes counts toward LOAD_COMPLETE. An unknown
							// type id leaves it null.
							TaxList.Add(new SalesTaxDataViewModel(this)
											{
												Id = item.Id,
												CompanyId = item.YardId,
												PayTax = item.PayTax,
												CollectTax = item.CollectTax,
												TaxPercent = item.TaxPercent,
												TaxName = item.TaxName,
												TaxOnPreviousTaxId = item.TaxOnPreviousTaxId,
												GlAccountUdlvId = item.GlAccountUdlvId,
												SelectedSalesTaxType = SalesTaxTypesList.FirstOrDefault(i => i.Id == item.SalesTaxTypeId)

											});
						}

						Mapper.Map(response.BelmeVexService, BelmeVexData);
						BelmeVexData.BelmeVexServiceType =
							(BelmeVexServiceType)response.BelmeVexService.BelmeVexServiceType;

						// A response without a stored belmevex record carries an empty YardId.
						// It is set to this yard so that the record saves against it.
						if (Guid.Empty == BelmeVexData.YardId) BelmeVexData.YardId = Id;
						// The list is rebuilt from the response as
						// BelmeVexServiceCameraViewModel rows.
						BelmeVexData.CameraList.Clear();
						foreach (var item in response.BelmeVexService.CameraList)
						{
							BelmeVexData.CameraList.Add(
								new BelmeVexServiceCameraViewModel { Id = item.Id, CameraName = item.CameraName });
						}

						LiveFeedExemptData.LoadFromResponse(response);

						// Each image comes from the first entry that matches both this YardId and
						// its image type. When nothing matches, the option keeps its current
						// value.
						if (response.ApplicationImages != null && response.ApplicationImages.Any())
						{
							var buyBGImg = response.ApplicationImages.Where(
								image => image.YardId == YardId && image.ImageType == ApplicationImageType.BuyBackground).FirstOrDefault();

							if (buyBGImg != null)
							{
								GeneralOptionsData.BuyBackgroundImage = buyBGImg.Image;
								GeneralOptionsData.UseBuyBackgroundImage = buyBGImg.Enabled;
							}

							var payTicketImg = response.ApplicationImages.Where(
								image => image.YardId == YardId && image.ImageType == ApplicationImageType.StandardImageForPayTicket).FirstOrDefault();

							if (payTicketImg != null)
							{
								GeneralOptionsData.StandardImageForPayTicketImage = payTicketImg.Image;
								GeneralOptionsData.UseStandardImageForPayTicket = payTicketImg.Enabled;
							}

							var signaturePadImg = response.ApplicationImages.Where(
								image => image.YardId == YardId && image.ImageType == ApplicationImageType.SignaturePadImage).FirstOrDefault();

							if (signaturePadImg != null)
							{
								GeneralOptionsData.LogoImageForSignaturePad = signaturePadImg.Image;
								GeneralOptionsData.UseLogoOnSignaturePad = signaturePadImg.Enabled;
							}
						}

						// Sorted by description for display.
						AccountingInformationModel.UdlvQuickDescInformation =
							response.UdlvGlAccountNumbers.OrderBy(i => i.Description).ToList();

						AccountingInformationModel.SelectedAccountingSystem = (AccountingSystemType) response.GeneralOptions.AccountingSystemType;

						AccountingInformationModel.GeneralLedgerAccountModels =
							response.YardGlAccountNumbers.ConvertListType<GlAccountNumberInformation, GeneralLedgerAccountModel>();

						AccountingInformationModel.GeneralLedgerVendors =
							response.GeneralLedgerVendors.ConvertListType<GeneralLedgerVendorInformation, GeneralLedgerVendorModel>();
						// Must run after GeneralLedgerVendors is replaced, or the default vendors
						// it adds would be overwritten.
						GenerateDefaultVendorsIdRequired();

						// SelectedCurrency comes from the base class. Accounts and vendors are
						// filtered to it only when it is set.
						if (SelectedCurrency != null)
						{
							AccountingInformationModel.SelectedCurrency = SelectedCurrency.Id;
							AccountingInformationModel.SetAccountsBasedOnCurrency(SelectedCurrency.Id);
							AccountingInformationModel.SetVendorBasedOnCurrency(SelectedCurrency.Id);
						}

						// Only a non-empty camera name is looked up. The match searches
						// CameraList, which is complete at this point because LoadCameraList
						// counts toward LOAD_COMPLETE. Assigning SelectedCamera writes the
						// camera's text back into GeneralOptionsData.MobileSignatureCamera.
						if (response.GeneralOptions.MobileSignatureCamera != string.Empty)
						{
							var camera =
								CameraList.FirstOrDefault(o => o.CameraName == response.GeneralOptions.MobileSignatureCamera);
							if (camera != null)
								SelectedCamera = camera;
						}

						// A yard loaded from the service counts as saved, so closing it after an
						// account edit does not prompt about orphans.
						IsSaved = true;
						InvalidateAllActions();
					}
					else if (response.SuppressMessage == false)
					{ MessageBoxHelper.ShowError(response.FailureInformation); }
				}, this);
			}
			else { LoadDefaults(); }
		}

		/// <summary>
		/// Loads the Yard list.
		/// </summary>
		private void LoadYardList()
		{
			AsyncWorker.Execute(() => GetYardList(new GetYardListRequest()),
				getStoreListResponse =>
				{
					if (getStoreListResponse.Success)
					{
						SetYardList(getStoreListResponse.Yards);
						IncrementLoadCount();
					}
					else
					{ MessageBoxHelper.ShowError(getStoreListResponse.FailureInformation); }
				}, this);
		}

		/// <summary>
		/// Loads the yard tab items.
		/// </summary>
		/// <param name="tabName">Name of the tab.</param>
		private void LoadYardTabItems(string tabName)
		{
			YardTabItems = new ObservableCollection<YardTabItem>
				{
					new YardTabItem {YardTabType = YardTabType.YardDetails, Text1 = Helper.GetTextOptionsText(TextBindingName.YardDetails) },
					new YardTabItem {YardTabType = YardTabType.JpeggerOptions, Text1 = Helper.GetTextOptionsText(TextBindingName.JpeggerOptions) },
					new YardTabItem {YardTabType = YardTabType.ProgramOptions, Text1 =  Helper.GetTextOptionsText(TextBindingName.ProgramOptions) },
					new YardTabItem {YardTabType = YardTabType.PaymentOptions, Text1 =  Helper.GetTextOptionsText(TextBindingName.PaymentOptions) },
					new YardTabItem {YardTabType = YardTabType.Accounting, Text1 =  Helper.GetTextOptionsText(TextBindingName.Accounting) },
					new YardTabItem {YardTabType = YardTabType.RulesEngine, Text1 =  Helper.GetTextOptionsText(TextBindingName.RulesEngineLabel) },
					new YardTabItem {YardTabType = YardTabType.Services, Text1 =  Helper.GetTextOptionsText(TextBindingName.Services) }
				};

			if (!string.IsNullOrEmpty(tabName))
			{
				// The name is matched as a substring of the enum name, and the first match in list
				// order wins. For example, "Options" selects JpeggerOptions. An unmatched name
				// falls back to the first tab.
				var tab = YardTabItems.FirstOrDefault(t => t.YardTabType.ToString().Contains(tabName));

				SelectedYardTabItem = tab ?? YardTabItems.First();
			}
			else { SelectedYardTabItem = YardTabItems.First(); }
		}

		/// <summary>
		/// Loads the yard type lists.
		/// </summary>
		private void LoadYardTypeLists()
		{
			AsyncWorker.Execute(() => GetYardTypes(new GetYardTypesRequest()), getTypesResponse =>
			{
				if (getTypesResponse.Success)
				{
					SetYardTypeList(getTypesResponse.YardTypes);
					IncrementLoadCount();
				}
				else
				{ MessageBoxHelper.ShowError(getTypesResponse.FailureInformation); }
			}, this);
		}

		private void ManageHeadQuarter()
		{
			// Only a yard flagged as headquarters is checked against the service. If a
			// headquarters is already defined, the user is asked to confirm. Yes keeps the flag
			// and No clears it, and both answers save. When none is defined, or the flag is off,
			// the yard is saved at once.
			if (Headquarters)
			{
				AsyncWorker.Execute(() => HasHeadQuarterBeenDefined(new HasHeadQuarterBeenDefinedRequest()), response =>
				{
					if (response.HeadquartersExists)
						MessageBoxHelper.Show("Are you sure to make this company as HeadQuarter", "", MessageBoxButtons.YesNo, MessageBoxImages.Question,
							r =>
							{
								if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
								{
									Headquarters = true;
									Save();
								}
								else
								{
									Headquarters = false;
									Save();
								}
							});
					else
						Save();
				}, this);
			}
			else
				Save();
		}

		/// <summary>
		/// Opens the email.
		/// </summary>
		private void OpenEmail()
		{
			Controller.Action("Email", "EditEmail", new { EmailType = EmailType.License, YardId = YardId });
		}

		/// <summary>
		/// Selects the image.
		/// </summary>
		private byte[] SelectImage()
		{
			// Show a dialog to select the file
			var dlg = new System.Windows.Forms.OpenFileDialog
			{
				// Configure "Image Files" filter for the file dialog
				Filter = "Image Files(*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF)|*.JPEG;*.JPG;*.GIF;*.PNG;*.TIFF"
			};

			bool? result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;

			if (!result.GetValueOrDefault(false))
			{ return null; }

			return Helper.GetByteArrayFromFile(dlg.FileName);
		}

		/// <summary>
		/// Selects the license directory.
		/// </summary>
		private void SelectLicenseDirectory()
		{
			var dlg = new System.Windows.Forms.FolderBrowserDialog();

			bool? result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;

			if (!result.GetValueOrDefault(false))
			{ return; }

			GeneralOptionsData.JpeggerLicenseImagesPath = dlg.SelectedPath;
		}

		/// <summary>
		/// Selects the signature directory.
		/// </summary>
		private void SelectSignatureDirectory()
		{
			var dlg = new System.Windows.Forms.FolderBrowserDialog();

			bool? result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;

			if (!result.GetValueOrDefault(false))
			{ return; }

			GeneralOptionsData.MobileSignaturePath = dlg.SelectedPath;
		}

		/// <summary>
		/// Selects the thumbnail directory.
		/// </summary>
		private void SelectThumbnailDirectory()
		{
			var dlg = new System.Windows.Forms.FolderBrowserDialog();

			bool? result = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;

			if (!result.GetValueOrDefault(false))
			{ return; }

			GeneralOptionsData.JpeggerThumbnailImagesPath = dlg.SelectedPath;
		}

		/// <summary>
		/// Sets the fetch list.
		/// </summary>
		/// <param name="fetchList">The fetch list.</param>
		private void SetFetchList(IEnumerable<string> fetchList)
		{
			foreach (var item in fetchList)
			{
				FetchList.Add(item);
			}
		}

		/// <summary>
		/// Sets the camera list.
		/// </summary>
		/// <param name="cameras">The cameras.</param>
		private void SetJpeggerCameraList(IEnumerable<JpeggerCameraInformation> cameras)
		{
			// A source with exactly one camera adds that camera. Cameras with a blank device name
			// are skipped, and so are names already in CameraList.
			foreach (var cameraDetails in cameras.Where(x => x.Cameras.Count() == 1))
			{
				foreach (var camera in cameraDetails.Cameras.Where(d => d.DeviceName != string.Empty).Select(camera => new CameraDetailDataViewModel
				{
					CameraName = camera.CameraName,
					DeviceName = camera.DeviceName,
					IpAddress = camera.IpAddress,
					Password = camera.Password,
					Username = camera.Username
				}).ToList())
				{
					if (CameraList.FirstOrDefault(x => x.CameraName == camera.CameraName) == null)
					{ CameraList.Add(camera); }
				}
			}

			// A source with several cameras adds a single row named by its group, not its
			// individual cameras. These rows are not checked for duplicate names.
			foreach (var cameraDetails in cameras.Where(x => x.Cameras.Count() > 1))
			{
				CameraList.Add(new CameraDetailDataViewModel
				{
					CameraName = cameraDetails.GroupName,
					DeviceName = "Grouped Cameras"
				});
			}

			// Names are appended to the belmevex and live feed lists, which are not cleared
			// first.
			foreach (var cameraItem in CameraList)
			{
				BelmeVexData.CameraNameList.Add(cameraItem.CameraName);
				LiveFeedExemptData.CameraNameList.Add(cameraItem.CameraName);
			}
		}

		/// <summary>
		/// Sets the rules engine list.
		/// </summary>
		/// <param name="fileList">The file list.</param>
		private void SetRulesEngineList(List<FileInfo> fileList)
		{
			RulesEngineFileList.Clear();

			if (fileList.Any())
			{
				// Only file names are kept, not full paths.
				fileList.ForEach(a => RulesEngineFileList.Add(a.Name));
			}
			else
			{ StatusMessageHelper.Show("No Rules Engine files found."); }
		}

		/// <summary>
		/// Sets the time zones.
		/// </summary>
		private void SetTimeZones()
		{
			// Skips the time zone list when GeneralOptionsData has not been created.
			if (GeneralOptionsData == null)
			{ return; }

			GeneralOptionsData.TimeZoneList =
				TimeZoneInfo.GetSystemTimeZones().Select(tz => new TimeZoneInformation { Id = tz.Id, DisplayName = tz.ToString() }).ConvertToObservableType<TimeZoneInformation, TimeZoneInformation>();
		}

		/// <summary>
		/// Sets the view.
		/// </summary>
		private void SetView()
		{
			if (SelectedYardTabItem == null)
			{ return; }

			// A tab type without a case leaves MainView unchanged.
			switch (SelectedYardTabItem.YardTabType)
			{
				case YardTabType.YardDetails:
					MainView = "YardDetails";
					break;
				case YardTabType.JpeggerOptions:
					MainView = "YardJpeggerOptions";
					break;
				case YardTabType.ProgramOptions:
					MainView = "YardProgramOptions";
					break;
				case YardTabType.PaymentOptions:
					MainView = "YardPaymentOptions";
					break;
				case YardTabType.Accounting:
					MainView = "YardAccounting";
					break;
				case YardTabType.RulesEngine:
					MainView = "YardRulesEngine";
					break;
				case YardTabType.Services:
					MainView = "YardServices";
					break;
			}
		}

		/// <summary>
		/// Sets the store list.
		/// </summary>
		/// <param name="yardList">The yard list.</param>
		private void SetYardList(IEnumerable<YardListInformation> yardList)
		{
			// Disabled yards and this yard itself are left out of the company list.
			foreach (var company in yardList.Where(y => y.IsDisabled == false))
			{
				if (Id != company.Id)
				{ CompanyList.Add(new YardListDataViewModel { Id = company.Id, Name = company.Name }); }
			}
		}

		/// <summary>
		/// Sets the yard type list.
		/// </summary>
		/// <param name="yardTypes">The yard types.</param>
		private void SetYardTypeList(IEnumerable<UserDefinedListValueQuickInformation> yardTypes)
		{
			foreach (UserDefinedListValueQuickInformation yardType in yardTypes)
			{
				CompanyTypeList.Add(new UserDefinedComboListViewModel
				{
					Id = yardType.Id,
					CodeValue = yardType.CodeValue
				});
			}
		}

		/// <summary>
		/// Updates the inventory processing.
		/// </summary>
		private void UpdateInventoryProcessing()
		{
			AsyncWorker.Execute(() =>
					{
						UpdateInventoryProcessingForYardRequest request = new UpdateInventoryProcessingForYardRequest()
						{
							YardId = YardId,
							InventoryUpdate = GeneralOptionsData.InventoryUpdate,
						};

						UpdateInventoryProcessingForYardResponse response = UpdateInventoryProcessingForYard(request);
						return response;
					},
				response =>
				{
					if (!response.Success)
						MessageBoxHelper.ShowError(response.FailureInformation);
				}, this, ModelStatus.Saving);
		}

		/// <summary>
		/// Reloads the yard license and shows the licensed modules.
		/// </summary>
		private void UpdateLicense()
		{
			AsyncWorker.Execute(() =>
				{
					var request = new GetYardLicenseRequest
					{
						YardId = YardId,
						IsManualUpdate = true
					};

					var response = GetYardLicense(request);

					return response;
				},
				response =>
				{
					if (response.Success)
					{
						string licensesString = string.Empty;
						// The shared license list is replaced, not merged.
						YardOptions.LicenseList.Clear();
						foreach (LicenseModuleInformation license in response.LicenseList)
						{
							YardOptions.LicenseList.Add(license);
							licensesString += license.SoftwareType + ", ";
						}
						// Drops the trailing separator. For example, types A and B give "Licensed
						// A, B", and no licenses give "Licensed ".
						licensesString = licensesString.TrimEnd(' ', ',');
						MessageBoxHelper.Show("Licensed " + licensesString);
					}
					else
					{ MessageBoxHelper.ShowError(response.FailureInformation); }
				}, this);
		}
		#endregion Private Methods
	

		private static GetTaxTypesResponse GetTaxTypes(GetTaxTypesRequest request)
		{
			GetTaxTypesResponse r = new ServiceHelper().Call(service => service.GetTaxTypes(request)) as GetTaxTypesResponse ??
				ServiceHelper.PopulateNullResponse<GetTaxTypesResponse>();

			return r;
		}

		private void LoadTaxTypes()
		{
			AsyncWorker.Execute(() => GetTaxTypes(new GetTaxTypesRequest()), response =>
			{
				if (response.Success)
				{
					// A new collection replaces the old one. The property setter raises no notice,
					// which is why NotifyChanged is called explicitly.
					SalesTaxTypesList = new ObservableCollection<SalesTaxTypeInformation>();
					response.SalesTaxTypes.ForEach(SalesTaxTypesList.Add);
					NotifyChanged("SalesTaxTypesList");
					// Counted only on success.
					IncrementLoadCount();
				}
				else
				{ MessageBoxHelper.ShowError(response.FailureInformation); }
			}, this);
		}

		/// <summary>Handles the pricing currency change.</summary>
		/// <param name="currency">The currency.</param>
		public override void HandleCurrencyChange(CurrencyModel currency)
		{
			AccountingInformationModel.SelectedCurrency = SelectedCurrency.Id;
			// Accounts and vendors are re-filtered for the new currency.
			AccountingInformationModel.SetAccountsBasedOnCurrency(currency.Id);
			AccountingInformationModel.SetVendorBasedOnCurrency(currency.Id);
		}
	}
}
