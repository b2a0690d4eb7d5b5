/*
 * Backs the editor for one computer settings profile. It loads the profile, its menus, scales,
 * checking accounts, cameras and per-form print settings from the service, lets the user edit
 * them, and sends the profile, its settings and its print settings back in one save request.
 * Loading is a chain of asynchronous calls, and each step starts in the previous step's callback,
 * so the form lists, reports and saved print settings arrive after the core profile. In copy mode
 * the source profile's children are read under the old id, the profile then takes a new id and is
 * saved, and the children are saved again against it. Choosing a workstation reloads its printers
 * and the whole profile, and an OCR scanner object created with the view model feeds the region,
 * country and state lists and the calibrate and clean actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Properties;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Settings = FenlaRa.Client.BackOffice.Wpf.Properties.Settings;
using FormParameterModel = FenlaRa.Client.BackOffice.Wpf.Models.Report.FormParameterModel;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using DialogResult = System.Windows.Forms.DialogResult;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    /// <summary>
    /// Actions, NotifyChanged and InvalidateAllActions are used here without being declared, so
    /// they come from the StandardViewModel base. Collections whose setters raise NotifyChanged can
    /// be replaced while bound. The others (CountryList, StateList, Errors, CheckAccounts, Reports
    /// and the two form parameter lists) raise nothing when replaced, so the code here clears and
    /// refills them in place.
    /// </summary>
    public class LocalComputerSettingsEditViewModel : StandardViewModel
    {
        /// <summary>
        /// Names of the workstations whose registry entries point at this profile.
        /// GetAssignedWorkstations fills it, and it supplies the choices for SelectedWorkstation.
        /// The list is replaced only when the service returns at least one name.
        /// </summary>
        private List<string> _assignedWorkstations = new List<string>();
        /// <summary>
        /// Rebuilt by SetAttachedScalesList after LoadData and after each scale editor closes. The
        /// list is cleared and refilled in place, so a binding to this collection sees each change.
        /// Save also reads it in copy mode to decide whether scales need copying.
        /// </summary>
        private ObservableCollection<AttachedScaleListDataViewModel> _attachedScaleList = new ObservableCollection<AttachedScaleListDataViewModel>();
        /// <summary>
        /// Filled only in copy mode. It holds one bill-of-lading editor for each entry in
        /// _bolSettings, built while ProfileData.Id still holds the source id. Save gives each
        /// editor a new id and the new profile id and saves it once the copied profile has been
        /// saved.
        /// </summary>
        private List<BillOfLadingEditViewModel> _bolEditViews = new List<BillOfLadingEditViewModel>();
        /// <summary>
        /// Bill-of-lading entries of the source profile, set by CheckForBillOfLading in copy mode.
        /// The list stays empty if that call fails or has not returned by the time
        /// LoadDataImplementation reads it.
        /// </summary>
        private List<LocalComputerSettingsBillOfLadingInformation> _bolSettings = new List<LocalComputerSettingsBillOfLadingInformation>();
        /// <summary>
        /// Home-screen commodity menus, filled by SetButtonMenuList. RunValidations treats an empty
        /// list differently from a list where nothing is chosen: an empty list leads to the
        /// menu-designer offer, while an unchosen entry is an error.
        /// </summary>
        private ObservableCollection<MenuDataViewModel> _buymenulist = new ObservableCollection<MenuDataViewModel>();
        /// <summary>
        /// One entry per camera group, filled by SetJpeggerCameraList during LoadData.
        /// LoadDataImplementation matches every stored camera name against it, so it has to be
        /// filled before the profile is mapped, which the LoadData callback ensures.
        /// </summary>
        private ObservableCollection<CameraDataViewModel> _cameraList = new ObservableCollection<CameraDataViewModel>();
        /// <summary>
        /// Rebuilt by SetCheckingAccountShortList in LoadData before the profile loads.
        /// LoadDataImplementation then copies each account's saved printer onto it, and
        /// PrinterCheck blocks the save while any account has a null printer.
        /// </summary>
        private List<CheckAccountModel> _checkAccounts = new List<CheckAccountModel>();
        /// <summary>
        /// Countries for the chosen OCR region, refilled by LoadOcrCountryList only after a
        /// successful lookup.
        /// </summary>
        private ObservableCollection<string> _countrylist = new ObservableCollection<string>();
        /// <summary>
        /// Messages collected by RunValidations. Save sends the request only when this list is
        /// empty.
        /// </summary>
        private List<string> _errors = new List<string>();
        /// <summary>
        /// Home-screen inventory menus, filled by SetButtonMenuList. When inventory is enabled and
        /// none is chosen, RunValidations adds an error only if this list has entries.
        /// </summary>
        private ObservableCollection<MenuDataViewModel> _inventorymenulist = new ObservableCollection<MenuDataViewModel>();
        /// <summary>
        /// LoadDefaults replaces this object for a new profile. Otherwise LoadDataImplementation
        /// maps into the same instance, so bindings keep pointing at one object across reloads.
        /// </summary>
        private LocalComputerSettingsDataViewModel _localComputerSettingsData = new LocalComputerSettingsDataViewModel();
        private ObservableCollection<UserDefinedComboListViewModel> _manualweightlist = new ObservableCollection<UserDefinedComboListViewModel>();
        /// <summary>
        /// Its Id is the key for nearly every service call here. The constructor seeds it with the
        /// requested id, and LoadDefaults and copy mode each replace the whole object, so reading
        /// Id before and after those points can give different values.
        /// </summary>
        private ComputerProfileDataViewModel _profileData = new ComputerProfileDataViewModel();
        /// <summary>
        /// Only its ScalesExist flag is set here, from the attached scale count after each refill.
        /// </summary>
        private AttachedScaleListDataViewModel _scaleData = new AttachedScaleListDataViewModel();
        /// <summary>
        /// States for the chosen OCR country, refilled by LoadOcrStateList only after a successful
        /// lookup.
        /// </summary>
        private ObservableCollection<string> _statelist = new ObservableCollection<string>();
        /// <summary>
        /// Reports returned by LoadForms. MatchReportSettingsToCategorySetting looks up each saved
        /// ReportId here, so this list must be filled before LoadPrintData runs, which the load
        /// chain ensures.
        /// </summary>
        private ObservableCollection<ReportViewModel> _reports = new ObservableCollection<ReportViewModel>();
        /// <summary>
        /// One entry per item returned by GetCategoryFormList, holding the category, its form type
        /// and its parameter types. UpdateSelectedFormCategory derives _types from it, and
        /// InitializeSettingForFormType picks entries from it for PrintSettingsList.
        /// </summary>
        private ObservableCollection<FormCategoryParameterViewModel> _formCategoryParameterList = new ObservableCollection<FormCategoryParameterViewModel>();
        /// <summary>
        /// The entries of FormCategoryParameterList that InitializeSettingForFormType gave a blank
        /// FormSettingData. FindPrintSetting chooses the selected printer settings from this list,
        /// and GetPrintSettingsForSave builds the save payload from it.
        /// </summary>
        private ObservableCollection<FormCategoryParameterViewModel> _printSettingsList = new ObservableCollection<FormCategoryParameterViewModel>();

        #region initialize

        /// <summary>
        /// Builds an editor for the profile with the given id. Guid.Empty means a new profile,
        /// which gets defaults. With copyProfile true, the loaded profile is saved as a new copy
        /// together with its ticket views, bills of lading and scales.
        /// </summary>
        public LocalComputerSettingsEditViewModel(Guid id, bool copyProfile = false)
        {
            // The id is set before any load starts, because the copy-mode lookups, LoadData and
            // LoadLocalComputerSettings all read ProfileData.Id when they build their requests.
            ProfileData = new ComputerProfileDataViewModel {Id = id};
            // Printers are listed for this machine first. Choosing a different workstation later
            // reloads them for that machine.
            LoadPrinters(Environment.MachineName);
            _copyProfile = copyProfile;
            if (_copyProfile)
            {
                // These lookups have to start before LoadData so that LoadDataImplementation can
                // see what the source profile has when it prepares the copy.
                CheckForTicketViewData();
                CheckForTicketViewDataShip();
                CheckForBillOfLading();
            }

            // The form lists start from enum values only. LoadPrintData rebuilds FormTypeList2
            // once the saved form settings arrive, so that each item's print flag is filled in.
            FormCategoryList2 = GetCategoryList();
            FormTypeList2 = GetFormTypeList();
            // The view wraps FormTypeList2, so the form-type list can be filtered by category and
            // sorted without changing the collection itself. LoadPrintData later points Source at
            // a rebuilt list.
            FormListView = new CollectionViewSource
                           {
                               Source = FormTypeList2
                           };
            FormListView.Filter += FormTypeFilter;
            // Sorting by Display means the order on screen does not follow the enum order or the
            // renumbered Value.
            FormListView.SortDescriptions.Add(new SortDescription("Display", ListSortDirection.Ascending));

            // Created with no Source. LoadForms replaces the whole view source once the reports
            // arrive.
            ReportListView = new CollectionViewSource();
            ReportListView.Filter += ReportFormFilter;
            ReportListView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

            // These handlers run each time settings finish loading, including after a workstation
            // change, so the category data is fetched again every time.
            OnLocalComputerSettingsLoaded += (sender, args) => LoadCategoryFormParameterData();
            OnLocalComputerSettingsLoaded += (sender, args) =>
                                             {
                                                 // A new check printing model is built on every load.
                                                 // It uses LocalComputerSettingsData.SettingsId,
                                                 // which LoadDataImplementation has filled, or which
                                                 // copy mode has pointed at the new profile, by the
                                                 // time the event fires.
                                                 CheckPrintingViewModel = new Wpf.Models.LocalComputerSettings.Edit.CheckPrintingViewModel(LocalComputerSettingsData.SettingsId);
                                             };

            // The load chain is LoadData, then LoadLocalComputerSettings, then
            // OnLocalComputerSettingsLoaded, then LoadCategoryFormParameterData, then LoadForms,
            // then LoadPrintData. Each step starts inside the previous step's callback.
            LoadData();
            
            // Actions are registered after the loads have started. Their enabled state reads
            // CanCalibrate, the tab flags and SelectedCategory2, which InvalidateAllActions
            // re-checks whenever those change.
            LoadActions();
        }

        /// <summary>
        /// Each label is looked up through Helper.GetTextOptionsText on every read, so it follows
        /// the text options in effect at that moment.
        /// </summary>
        public string PdfToJpeggerLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PdfToPictureSettings); }
        }

        public string CheckingAccountNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CheckingAccountName); }
        }

        public string CheckingAccountPrinterLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CheckingAccountPrinter); }
        }

        /// <summary>
        /// A public field with no change notification. It is set true after a profile loads or
        /// saves and false when defaults load. Close and CheckSave combine it with _promptOnClose
        /// to decide whether closing needs a confirmation.
        /// </summary>
        public bool IsSaved;

        public ViewAction AddRemoveSearchCommand { get; set; }

        public List<string> AssignedWorkstations
        {
            get { return _assignedWorkstations; }
            set
            {
                _assignedWorkstations = value;
                NotifyChanged("AssignedWorkstations");
            }
        }

        public ObservableCollection<AttachedScaleListDataViewModel> AttachedScaleList
        {
            get { return _attachedScaleList; }
            set
            {
                _attachedScaleList = value;
                NotifyChanged("AttachedScaleList");
            }
        }

        public ViewAction AttachedScalesCommand { get; set; }

        /// <summary>
        /// Each combo list of this kind calls ComboListRepository on every read instead of holding
        /// its own copy.
        /// </summary>
        public List<int> BaudList
        {
            get { return ComboListRepository.GetBaudRate(); }
        }

        public ObservableCollection<MenuDataViewModel> BuyMenuList
        {
            get { return _buymenulist; }
            set
            {
                _buymenulist = value;
                NotifyChanged("BuyMenuList");
            }
        }

        public ObservableCollection<CameraDataViewModel> CameraList
        {
            get { return _cameraList; }
            set
            {
                _cameraList = value;
                NotifyChanged("CameraList");
            }
        }

        public string CameraSpecs
        {
            get { return _cameraSpecs; }
            set
            {
                _cameraSpecs = value;
                NotifyChanged("CameraSpecs");
            }
        }

        public bool CanCalibrate
        {
            // True only when the scanner is present and its initialization reports that
            // calibration is possible. _scan is set to null after a failed calibrate or clean, and
            // from then on this stays false.
            get { return _scan != null && _scan.Initialized.CanCalibrate; }
        }

        public ViewAction CashierReceiptSearchCommand { get; set; }

        /// <summary>
        /// The setter raises no notification. SetCheckingAccountShortList clears and refills the
        /// existing list, so bindings to the same instance still see the accounts.
        /// </summary>
        public List<CheckAccountModel> CheckAccounts
        {
            get { return _checkAccounts; }
            set
            {
                _checkAccounts = value;
            }
        }

        /// <summary>
        /// Each enum list property builds its list from the enum on every read through
        /// EnumSupport.GetEnumForBinding.
        /// </summary>
        public List<EnumsForBinding<CoinChangerType>> CoinChangerTypeList
        {
            get { return EnumSupport.GetEnumForBinding<CoinChangerType>(); }
        }

        public ViewAction ContainerTagSearchCommand { get; set; }

        public ObservableCollection<string> CountryList
        {
            get { return _countrylist; }
            set { _countrylist = value; }
        }

        /// <summary>
        /// Formatted with the current culture. No property notification names DateDisplay, so
        /// bindings pick up a new date when LoadPrintData raises NotifyChanged for all properties.
        /// </summary>
        public string DateDisplay
        {
            get { return "Last Updated: " + ProfileData.LastUpdate.ToString(CultureInfo.CurrentCulture); }
        }

        /// <summary>
        /// Returns the bare enum values instead of the binding wrappers used by the other enum
        /// lists, so the combo box binds directly to DefaultCommodityWeight.
        /// </summary>
        public List<DefaultCommodityWeight> DefCommWeightList
        {
            get { return EnumSupport.GetEnumForBinding<DefaultCommodityWeight>().Select(items => items.ItemType).ToList(); }
        }

        public ViewAction DeliveryTicketSearchCommand { get; set; }
        public ViewAction DirectorySearchCommand { get; set; }
        public ViewAction DispatchAgreementSearchCommand { get; set; }
        public ViewAction DispatchTripTicketSearchCommand { get; set; }
        public ViewAction DispatchWorkOrderSearchCommand { get; set; }

        public List<int> EditDetailsList
        {
            get { return ComboListRepository.GetEditDetailsByDecimal(); }
        }

        public ViewAction EditScaleCommand { get; set; }

        /// <summary>
        /// The inverse of IsWorkstationProfile, which has no notification of its own. Bindings see
        /// a change when the load chain reaches the NotifyChanged call for all properties in
        /// LoadPrintData.
        /// </summary>
        public bool EnableWorkstationProfile
        {
            get { return !IsWorkstationProfile; }
        }

        public List<EnumsForBinding<EncodeTypes>> EncodeTypeList
        {
            get { return EnumSupport.GetEnumForBinding<EncodeTypes>(); }
        }

        public List<string> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

        public List<EnumsForBinding<FingerprintScannerType>> FingerprintScannerList
        {
            get { return EnumSupport.GetEnumForBinding<FingerprintScannerType>(); }
        }

        public ViewAction FormSearchCommand { get; set; }
        public FormType FormType { get; set; }

        public ViewAction HoldShipmentSearchCommand { get; set; }
        public ViewAction HoldTagSearchCommand { get; set; }

        public ObservableCollection<MenuDataViewModel> InventoryMenuList
        {
            get { return _inventorymenulist; }
            set
            {
                _inventorymenulist = value;
                NotifyChanged("InventoryMenuList");
            }
        }

        public ViewAction InventoryTagSearchCommand { get; set; }
        public ViewAction InvoiceSearchCommand { get; set; }

        /// <summary>
        /// Set by LoadDataImplementation when this machine's registry settings id equals the
        /// profile id. Save reads it to decide whether to send a workstation assignment and to
        /// point the registry and the app setting at this profile.
        /// </summary>
        public bool IsWorkstationProfile { get; set; }

        public LocalComputerSettingsDataViewModel LocalComputerSettingsData
        {
            get { return _localComputerSettingsData; }
            set
            {
                _localComputerSettingsData = value;
                NotifyChanged("LocalComputerSettingsData");
            }
        }

        public List<EnumsForBinding<CustomerSearchFilter>> CustomerSearchFilterList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<CustomerSearchFilter>();
                // PhoneNumber is taken out of the filter choices. First throws if the enum no
                // longer contains that value.
                var item = list.First(itm => itm.Value == (int) CustomerSearchFilter.PhoneNumber);
                list.Remove(item);
                return list;
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> ManualWeightList
        {
            get { return _manualweightlist; }
            set
            {
                _manualweightlist = value;
                NotifyChanged("ManualWeightList");
            }
        }

        public ViewAction MobileCamDirectorySearchCommand { get; set; }
        
        /// <summary>
        /// Each tab flag setter calls InvalidateAllActions so that actions whose can-execute reads
        /// a flag are re-checked. OnModuleTab enables Ticket View List and Shipping View List.
        /// </summary>
        public bool OnModuleTab
        {
            get { return _onModuleTab; }
            set
            {
                _onModuleTab = value;
                NotifyChanged("OnModuleTab");
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// OnPeripheralTab enables the Attach a Scale action.
        /// </summary>
        public bool OnPeripheralTab
        {
            get { return _onPeripheralTab; }
            set
            {
                _onPeripheralTab = value;
                NotifyChanged("OnPeripheralTab");
                InvalidateAllActions();
            }
        }

        public bool OnSellPrintingTab
        {
            get { return _onSellPrintingTab; }
            set
            {
                _onSellPrintingTab = value;
                NotifyChanged("OnSellPrintingTab");
                InvalidateAllActions();
            }
        }

        public ViewAction PackingListSearchCommand { get; set; }
        public string PathCaption
        {
            get { return "Click here to select a viewer program"; }
        }

        public ViewAction PathSearchCommand { get; set; }
        public ViewAction PoliceTicketSearchCommand { get; set; }

        public List<int> PopUpDecList
        {
            get { return ComboListRepository.GetPopUpPricingDecimal(); }
        }

        public List<int> PortList
        {
            get { return ComboListRepository.GetCommPorts; }
        }

        public ObservableCollection<int> PrintCopyList
        {
            // The number of copies is limited to 1 through 9.
            get { return new ObservableCollection<int> {1, 2, 3, 4, 5, 6, 7, 8, 9}; }
        }

        /// <summary>
        /// Replaced by LoadPrinters for this machine when the editor is built, and for the selected
        /// workstation after each change of workstation. LoadPrinters substitutes an empty list for
        /// null.
        /// </summary>
        public ObservableCollection<PrinterInformation> PrinterList
        {
            get { return _printerList; }
            set
            {
                _printerList = value;
                NotifyChanged("PrinterList");
            }
        }

        public ComputerProfileDataViewModel ProfileData
        {
            get { return _profileData; }
            set
            {
                _profileData = value;
                NotifyChanged("ProfileData");
            }
        }

        public List<EnumsForBinding<ReceiptDescription>> RecDescList
        {
            get { return EnumSupport.GetEnumForBinding<ReceiptDescription>(); }
        }

        public List<string> RegionList
        {
            get { return ComboListRepository.GetRegion(); }
        }

        public ViewAction RemittanceAdviceSearchCommand { get; set; }

        public string ReportCaption
        {
            get { return "Click here to select a report form"; }
        }

        public ViewAction SalesInvoiceSearchCommand { get; set; }
        public ViewAction SalesOrderSearchCommand { get; set; }

        public AttachedScaleListDataViewModel ScaleData
        {
            get { return _scaleData; }
            set
            {
                _scaleData = value;
                NotifyChanged("ScaleData");
            }
        }

        public List<int> ScaleNumList
        {
            get { return ComboListRepository.GetScaleNo(); }
        }

        public ViewAction ScalePurchaseTicketSearchCommand { get; set; }
        public ViewAction ScrapBuyViewCommand { get; set; }        

        /// <summary>
        /// Choosing a country reloads the state list before the value is stored in the settings.
        /// </summary>
        public string SelectedOcrScannerCountry
        {
            get { return _selectedOcrScannerCountry; }
            set
            {
                _selectedOcrScannerCountry = value;
                // Null clears the selection without querying the scanner.
                if (value != null)
                    LoadOcrStateList(value);

                // The value is written into the settings object so that Save sends the chosen
                // country. A null value is written as well.
                LocalComputerSettingsData.OcrScannerCountry = value;
                NotifyChanged("OcrScannerCountry");
            }
        }

        /// <summary>
        /// Choosing a region reloads the country list, and with it the choices for the country
        /// setter.
        /// </summary>
        public string SelectedOcrScannerRegion
        {
            get { return _selectedOcrScannerRegion; }
            set
            {
                _selectedOcrScannerRegion = value;
                if (value != null)
                    LoadOcrCountryList(value);

                LocalComputerSettingsData.OcrScannerRegion = value;
                NotifyChanged("OcrScannerRegion");
            }
        }

        /// <summary>
        /// The state setter only stores the value in the field and in the settings. It loads no
        /// list and raises no notification.
        /// </summary>
        public string SelectedOcrScannerState
        {
            get { return _selectedOcrScannerState; }
            set
            {
                _selectedOcrScannerState = value;
                LocalComputerSettingsData.OcrScannerState = value;
            }
        }

        /// <summary>
        /// Read by the Edit command. When it is null, Edit does nothing.
        /// </summary>
        public AttachedScaleListDataViewModel SelectedScale { get; set; }

        /// <summary>
        /// A new workstation reloads its printers and then the whole profile. Setting the same
        /// value again does nothing, which avoids that reload.
        /// </summary>
        public string SelectedWorkstation
        {
            get { return _selectedWorkstation; }
            set
            {
                if (_selectedWorkstation != value)
                {
                    _selectedWorkstation = value;
                    SelectedWorkstationChanged();
                    NotifyChanged("SelectedWorkstation");
                }
            }
        }

        public ViewAction SelectSignatureDirectoryCommand { get; set; }
        public ViewAction SelectUsbSignatureApplicationPathCommand { get; set; }
        public ViewAction ShippingViewCommand { get; set; }

        public ObservableCollection<string> StateList
        {
            get { return _statelist; }
            set { _statelist = value; }
        }

        public ViewAction UsbPathSearchCommand { get; set; }
        public ViewAction VinReportSearchCommand { get; set; }
        public ViewAction WeightOnlyTicketSearchCommand { get; set; }
        public ViewAction YardFormSearchCommand { get; set; }
        public ViewAction FormPdfDirectorySearchCommand { get; set; }

        #endregion

        #region NewPrintStuff

        public ObservableCollection<ReportViewModel> Reports
        {
            get { return _reports; }
            set { _reports = value; }
        }

        public ObservableCollection<FormCategoryParameterViewModel> FormCategoryParameterList
        {
            get { return _formCategoryParameterList; }
            set { _formCategoryParameterList = value; }
        }

        public ObservableCollection<FormCategoryParameterViewModel> PrintSettingsList
        {
            get { return _printSettingsList; }
            set { _printSettingsList = value; }
        }

        public CollectionViewSource ReportListView { get; set; }

        public CollectionViewSource FormListView { get; set; }

        private FormCategoryParameterViewModel _selectedPrinterSettings;

        /// <summary>
        /// A null selection is stored but raises no notification, so bindings keep showing the
        /// previous settings.
        /// </summary>
        public FormCategoryParameterViewModel SelectedPrinterSettings
        {
            get { return _selectedPrinterSettings; }
            set
            {
                _selectedPrinterSettings = value;
                if (_selectedPrinterSettings == null)
                    return;

                _selectedPrinterSettings.Notify();
                NotifyChanged("SelectedPrinterSettings");   
            }
        }

        private FormCategoryParameterViewModel _selectedFormCategory;

        /// <summary>
        /// Changing the category re-runs the form-type filter against the current _types list.
        /// </summary>
        public FormCategoryParameterViewModel SelectedFormCategory
        {
            get { return _selectedFormCategory; }
            set
            {
                _selectedFormCategory = value;
                FormListView.Filter += FormTypeFilter;
            }
        }

        private FormCategoryDataModel _selectedFormType2;

        /// <summary>
        /// Picking a form type selects that type's print setting and re-filters the report list to
        /// reports of the same type.
        /// </summary>
        public FormCategoryDataModel SelectedFormType2
        {
            get { return _selectedFormType2; }
            set
            {
                _selectedFormType2 = value;
                // FindPrintSetting runs before the report filter, so the printer settings switch
                // to the new type together with the report list.
                FindPrintSetting();
                ReportListView.Filter += ReportFormFilter;
            }
        }

        private FormCategoryDataModel _selectedCategory2;
        /// <summary>
        /// Changing the category updates _types, the visibility of the sales and seal panels, and
        /// the enabled state of actions.
        /// </summary>
        public FormCategoryDataModel SelectedCategory2
        {
            get { return _selectedCategory2; }
            set 
            { 
                _selectedCategory2 = value;
                // UpdateSelectedFormCategory reads SelectedCategory2, so the field has to be
                // assigned before the call.
                UpdateSelectedFormCategory();
                NotifyChanged("SelectedCategory2");
            }
        }

        /// <summary>
        /// The sales panel is shown only for the Sales category. With no category it is collapsed.
        /// </summary>
        public Visibility SalesVisibility
        {
            get { return SelectedCategory2 == null || (FormCategoryType) SelectedCategory2.ItemType != FormCategoryType.Sales ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// The seal panel is shown only for the Scrap and Weight categories.
        /// </summary>
        public Visibility UserSealVisibility
        {
            get { return SelectedCategory2 == null || ((FormCategoryType) SelectedCategory2.ItemType != FormCategoryType.Scrap && (FormCategoryType) SelectedCategory2.ItemType != FormCategoryType.Weight) ? Visibility.Collapsed : Visibility.Visible; }
        }

        /// <summary>
        /// LoadPrintData replaces this collection rather than refilling it, and reassigns
        /// FormListView.Source at the same time so the view follows the new list.
        /// </summary>
        public ObservableCollection<FormCategoryDataModel> FormTypeList2 { get; set; }

        /// <summary>
        /// Builds the selectable form types. Yard, scale-purchase, weight-only and police tickets
        /// are left out because they have their own report pickers in GetFormClosed. A type is
        /// marked for printing when any saved setting of that type has IsPrint set. Before the
        /// settings have loaded, every type is unmarked.
        /// </summary>
        private ObservableCollection<FormCategoryDataModel> GetFormTypeList()
        {
            var tmplist = new ObservableCollection<FormCategoryDataModel>();
            var list = EnumSupport.GetEnumForBinding<FormType>();
            // The matches are copied with ToList before removal, because the list can't be changed
            // while Where is still enumerating it.
            list.Where(itm => itm.ItemType == FormType.Yard_Ticket || itm.ItemType == FormType.Scale_Purchase_Ticket || itm.ItemType == FormType.Weight_Only_Ticket || itm.ItemType == FormType.Police_Ticket).ToList()
                .ForEach(itm => list.Remove(itm));
            foreach (var item in list)
            {
                FormCategoryDataModel m;
                // _settings is null until LoadPrintData has stored the saved form settings. That
                // is the case when the constructor builds the first list, so every type starts
                // unmarked.
                if (_settings != null && _settings.Any())
                {
                    m = _settings.Where(itm => (int) item.ItemType == itm.FormType).ToList().Any(itm => itm.IsPrint)
                            ? new FormCategoryDataModel(true) { ItemType = item.ItemType }
                            : new FormCategoryDataModel(false) { ItemType = item.ItemType };
                }
                else
                {
                    m = new FormCategoryDataModel(false) { ItemType = item.ItemType };
                }
                // Value is overwritten with the position in the filtered list, so the bound values
                // run 0..n-1 with no gaps from the removed types. For example, with four removed,
                // the fifth remaining type gets 4.
                var index = list.IndexOf(item);
                item.Value = index;
                // Mapping runs after Value has been renumbered, so the model receives the new
                // position rather than the enum's own number.
                Mapper.Map(item, m);
                tmplist.Add(m);
            }

            return tmplist;
        }

        /// <summary>
        /// Builds the category list without Yard and Police. Values are renumbered by position, as
        /// in GetFormTypeList.
        /// </summary>
        private ObservableCollection<FormCategoryDataModel> GetCategoryList()
        {
            var tmplist = new ObservableCollection<FormCategoryDataModel>();
            var list = EnumSupport.GetEnumForBinding<FormCategoryType>();
            // The matches are copied with ToList before removal, for the same reason as in
            // GetFormTypeList.
            list.Where(itm => itm.ItemType == FormCategoryType.Yard || itm.ItemType == FormCategoryType.Police).ToList()
                .ForEach(itm => list.Remove(itm));
            foreach (var item in list)
            {
                var m = new FormCategoryDataModel(false) { ItemType = item.ItemType };
                int index = list.IndexOf(item);
                item.Value = index;
                Mapper.Map(item, m);
                tmplist.Add(m);
            }

            return tmplist;
        }

        /// <summary>
        /// Built once in the constructor. LoadPrintData selects its first entry as the starting
        /// category.
        /// </summary>
        public ObservableCollection<FormCategoryDataModel> FormCategoryList2 { get; set; }

        /// <summary>
        /// Raises the change for FormTypeList2 and re-runs the filter and sort of FormListView on
        /// the current items, for code outside this class that changes the list's contents.
        /// </summary>
        public void NotifyFormList()
        {
            NotifyChanged("FormTypeList2");
            FormListView.View.Refresh();
        }

        /// <summary>
        /// Keeps the form-type selection and the filter in step with the chosen category. If the
        /// selected form category's type is not in the list, it falls back to the Unassigned type.
        /// </summary>
        private void UpdateSelectedFormCategory()
        {
            // Actions are re-checked first because Bill of Lading Setup is enabled only while the
            // Sales category is selected.
            InvalidateAllActions();
            NotifyChanged("SalesVisibility");
            NotifyChanged("UserSealVisibility");
            if (SelectedFormCategory != null)
            {
                // Assigning SelectedFormType2 goes through its setter, which picks the matching
                // print setting and filters the report list. The types removed by GetFormTypeList
                // are never found here.
                var formType = FormTypeList2.FirstOrDefault(itm => (FormType) itm.ItemType == SelectedFormCategory.FormCategory.FormType);
                SelectedFormType2 = formType == null ? FormTypeList2.FirstOrDefault(itm => (FormType) itm.ItemType == FormType.Not_A_Form) : FormTypeList2.FirstOrDefault(itm => (FormType) itm.ItemType == (FormType) formType.ItemType);
            }

            if (SelectedCategory2 != null)
            {
                // _types limits FormTypeFilter to form types that belong to the current category.
                // While it is null, the filter rejects every item.
                _types = FormCategoryParameterList.Where(it => it.FormCategory.Category == (FormCategoryType)SelectedCategory2.ItemType).ToList();    
            }
            // Refresh is needed because a new _types list alone does not make the collection view
            // run its filter again.
            FormListView.Filter += FormTypeFilter;
            FormListView.View.Refresh();
        }

        /// <summary>
        /// Each service wrapper in this class has the same shape. It calls the service through
        /// ServiceHelper, and when the cast to the response type gives null it uses
        /// PopulateNullResponse instead, so callbacks read Success without a null check.
        /// </summary>
        private static GetCategoryFormListResponse GetCategoryFormList(GetCategoryFormListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetCategoryFormList(request)) as GetCategoryFormListResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetCategoryFormListResponse>();

            return response;
        }

        /// <summary>
        /// Fetches every category and its parameter types, then prepares empty print settings and
        /// loads the reports. LoadForms goes on to LoadPrintData, which overlays the saved values.
        /// </summary>
        private void LoadCategoryFormParameterData()
        {
            // The service call runs through AsyncWorker, and the callback handles the result with
            // this model and ModelStatus.Loading passed along.
            AsyncWorker.Execute(() => GetCategoryFormList(new GetCategoryFormListRequest()),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var item in response.CategoryFormList)
                                        {
                                            // Each returned item becomes one
                                            // FormCategoryParameterViewModel, and its category is
                                            // mapped into a client model first.
                                            var cat = new CategoryFormModel();
                                            Mapper.Map(item.FormCategory, cat);

                                            var pars = new FormCategoryParameterViewModel(null)
                                            {
                                                FormCategory = cat
                                            };
                                            // A category with null parameter types keeps
                                            // ParameterTypes null, so no parameter rows are made
                                            // for it.
                                            if (item.ParameterTypes != null)
                                            {
                                                pars.ParameterTypes = new List<FormParameterModel>();
                                                item.ParameterTypes.ForEach(par =>
                                                                             {
                                                                                 var parameter = new FormParameterModel();
                                                                                 Mapper.Map(par, parameter);
                                                                                 pars.ParameterTypes.Add(parameter);
                                                                             });
                                            }
                                            FormCategoryParameterList.Add(pars);
                                        }
                                        // The order matters. UpdateSelectedFormCategory sets
                                        // _types from the new entries,
                                        // InitializeSettingForFormType builds PrintSettingsList
                                        // from them, and LoadForms comes last because its callback
                                        // goes on to LoadPrintData, which maps saved settings onto
                                        // those blank entries.
                                        UpdateSelectedFormCategory();
                                        InitializeSettingForFormType();
                                        LoadForms();
                                    }
                                    else
                                    {
                                        // On failure the chain stops here, so LoadForms and
                                        // LoadPrintData do not run for this load.
                                        MessageBoxHelper.ShowError(response.FailureInformation,"");
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Gives each form type that has category data one blank setting, tied to this profile and
        /// listing the category's parameters. Form types with no category data get no entry in
        /// PrintSettingsList.
        /// </summary>
        private void InitializeSettingForFormType()
        {
            // Cleared because this runs on every load, including the reload after a change of
            // workstation.
            PrintSettingsList.Clear();
            foreach (var formtype in FormTypeList2)
            {
                var currentFormType = formtype;
                // Only the first category entry for the form type is used, even when several
                // categories share that form type.
                var match = FormCategoryParameterList.FirstOrDefault(itm => itm.FormCategory.FormType == (FormType) currentFormType.ItemType);
                if (match == null)
                    continue;
                
                // The parameters built below take FormSettingsId from this setting's Id, so each
                // parameter points at the setting it was made for.
                var settingModel = new FormSettingsModel
                                   {
                                       LocalComputerSettingId = ProfileData.Id,
                                       Parent = this,
                                       FormType = (FormType) formtype.ItemType
                                   };
                if (match.ParameterTypes != null)
                {
                    settingModel.FormParameters = new ObservableCollection<FormSettingsParameterModel>();
                    match.ParameterTypes.ForEach(type =>
                    { 
                        var parModel = new FormSettingsParameterModel
                                           {
                                               FormSettingsId = settingModel.Id,
                                               FormParameterId = type.Id,
                                               ParameterValue = type
                                           };
                        settingModel.FormParameters.Add(parModel);
                    });
                }

                // The blank setting is stored on the category entry itself, so PrintSettingsList
                // and FormCategoryParameterList hold the same object for that form type.
                match.FormSettingData = settingModel;

                PrintSettingsList.Add(match);
            }
        }

        private static GetFormSettingsResponse GetFormSettings(GetFormSettingsRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetFormSettings(request)) as GetFormSettingsResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetFormSettingsResponse>();

            return response;
        }

        /// <summary>
        /// Loads the saved form settings and rebuilds the form-type list so print flags show. It
        /// then maps the saved values onto the blank settings and selects the first category.
        /// </summary>
        private void LoadPrintData()
        {
            // ProfileData.Id is read when the request is built. In copy mode
            // LoadDataImplementation has already replaced the profile by then, so this id is the
            // new profile's.
            AsyncWorker.Execute(() => GetFormSettings(new GetFormSettingsRequest {LocalComputerSettingsId = ProfileData.Id}),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // _settings must be assigned before GetFormTypeList and
                                        // MatchReportSettingsToCategorySetting run, because both
                                        // read it.
                                        _settings = response.FormSettings;
                                        FormTypeList2 = GetFormTypeList();
                                        // The view's Source has to be reassigned because
                                        // FormTypeList2 now refers to a new collection.
                                        FormListView.Source = FormTypeList2;

                                        // Matching runs before a category is selected, so that
                                        // FindPrintSetting, reached through the selection below,
                                        // can prefer settings that now have a report.
                                        MatchReportSettingsToCategorySetting();
                                        SelectedCategory2 = FormCategoryList2.FirstOrDefault();
                                        // Assumes the category list is not empty, because
                                        // SelectedCategory2 is dereferenced here.
                                        SelectedFormCategory = FormCategoryParameterList.FirstOrDefault(itm => itm.FormCategory.Category == (FormCategoryType) SelectedCategory2.ItemType);
                                        // Called again on purpose. SelectedCategory2's setter ran
                                        // it before SelectedFormCategory was assigned, so only
                                        // this call chooses the form type for the new form
                                        // category.
                                        UpdateSelectedFormCategory();
                                        // An empty property name tells bindings that every
                                        // property has changed.
                                        NotifyChanged("");
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation,"");
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Copies each saved setting onto the matching blank setting. A setting that has no report
        /// yet is preferred, so a second saved setting of the same type fills a different entry
        /// when there is one. Saved settings for types with no entry are skipped.
        /// </summary>
        private void MatchReportSettingsToCategorySetting()
        {
            foreach (var setting in _settings)
            {
                // Example: saved settings A and B are both of type Invoice, and there is one blank
                // Invoice entry. A fills the entry and sets its report. B then finds no Invoice
                // entry without a report, falls back to the same entry and overwrites it, unless
                // A's report id matched no report.
                var match = PrintSettingsList.FirstOrDefault(list => (int) list.FormCategory.FormType == setting.FormType && list.FormSettingData.SelectedReport == null) ??
                            PrintSettingsList.FirstOrDefault(list => (int) list.FormCategory.FormType == setting.FormType);

                if (match == null)
                    continue;

                // The saved values are mapped onto the existing setting object instead of
                // replacing it, so PrintSettingsList keeps the same instance.
                Mapper.Map(setting, match.FormSettingData);
                // Parameters are replaced only when the saved setting has any. Otherwise the blank
                // parameters from InitializeSettingForFormType stay.
                if (setting.FormParameters != null && setting.FormParameters.Any())
                {
                    if (match.FormSettingData.FormParameters == null)
                    {
                        match.FormSettingData.FormParameters = new ObservableCollection<FormSettingsParameterModel>();
                    }
                    else
                    {
                        match.FormSettingData.FormParameters.Clear();
                    }
                    setting.FormParameters.ForEach(par =>
                    {
                        // Each saved parameter and its nested parameter value are mapped into new
                        // client models. The nested value is mapped separately and attached
                        // afterwards.
                        var parameter = new FormSettingsParameterModel();
                        var fpm = new FormParameterModel();
                        Mapper.Map(par, parameter);
                        Mapper.Map(par.ParameterValue, fpm);
                        parameter.ParameterValue = fpm;
                        match.FormSettingData.FormParameters.Add(parameter);
                    });
                }

                // The report is looked up by id among the loaded reports. If no report matches,
                // the setting ends up with no selection, and then GetPrintSettingsForSave leaves
                // it out.
                match.FormSettingData.SelectedReport = Reports.FirstOrDefault(rep => rep.Id == match.FormSettingData.ReportId);
            }
        }

        private static GetReportFormByFormTypeResponse LoadReportFormByFormType(GetReportFormByFormTypeRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.LoadReportFormByFormType(request)) as GetReportFormByFormTypeResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetReportFormByFormTypeResponse>();

            return response;
        }

        /// <summary>
        /// Loads the reports available to this profile. A report with no form type is treated as
        /// Unassigned.
        /// </summary>
        private void LoadForms()
        {
            // Each report's parameter types are cast one by one to FormParameterType. A report
            // with null parameter types keeps ParameterTypes unset.
            AsyncWorker.Execute(() => LoadReportFormByFormType(new GetReportFormByFormTypeRequest {LocalComputerSettingsId = ProfileData.Id}),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // Cleared first so that a reload does not add the same
                                        // reports twice.
                                        Reports.Clear();
                                        foreach (var form in response.ReportFormItems)
                                        {
                                            var model = new ReportViewModel();
                                            Mapper.Map(form, model);
                                            if (form.ParameterTypes != null)
                                            {
                                                model.ParameterTypes = new List<FormParameterType>();
                                                form.ParameterTypes.ForEach(par => model.ParameterTypes.Add((FormParameterType) par));
                                            }
                                            model.FormType = !form.FormType.HasValue ? FormType.Not_A_Form : (FormType) form.FormType.Value;
                                            Reports.Add(model);
                                        }
                                        // The view is replaced with a list sorted by name without
                                        // regard to case. The filter handlers attached in the
                                        // constructor stay on the old view source.
                                        ReportListView = new CollectionViewSource {Source = Reports.OrderBy(report => report.Name.ToLower()).ToList()};
                                        // LoadPrintData starts only after Reports is filled,
                                        // because matching the saved settings looks reports up by
                                        // id.
                                        LoadPrintData();
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation,"");
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// Shows only the form types that belong to the selected category.
        /// </summary>
        private void FormTypeFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
                return;

            var filterItem = (FormCategoryDataModel) e.Item;
            if (_types == null)
            {
                e.Accepted = false;
                return;
            }

            // Example: with the Sales category selected, _types holds the entries whose Category
            // is Sales, and a form type is shown only when one of those entries has the same
            // FormType.
            e.Accepted = _types.Any(itm => itm.FormCategory.FormType == (FormType) filterItem.ItemType);

            NotifyChanged("FormListView");
        }

        /// <summary>
        /// Shows only the reports whose form type equals the selected form type. Reports without a
        /// type, or a missing selection, are hidden.
        /// </summary>
        private void ReportFormFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
                return;

            var filterItem = (ReportViewModel) e.Item;
            if (filterItem.FormType == null || SelectedFormType2 == null)
            {
                e.Accepted = false;
                return;
            }

            // Example: with Invoice selected, a report typed Invoice passes. A report that arrived
            // with no type was set to Not_A_Form by LoadForms, so it shows only while Not_A_Form
            // is selected.
            e.Accepted = filterItem.FormType.Value == (FormType) SelectedFormType2.ItemType;

            NotifyChanged("ReportListView");
        }

        /// <summary>
        /// Prefers the setting of the selected type that already has a report, and otherwise takes
        /// any setting of that type. The result is null when none exists.
        /// </summary>
        private void FindPrintSetting()
        {
            if (SelectedFormType2 == null)
                return;

            // Example: of two Invoice entries, only the second has a report, so the second is
            // chosen. If neither had a report, the first Invoice entry would be chosen.
            var setting = PrintSettingsList.Where(printSettings => printSettings.FormCategory.FormType == (FormType) SelectedFormType2.ItemType && printSettings.FormSettingData.SelectedReport != null).ToList();

            SelectedPrinterSettings = setting.FirstOrDefault() ?? PrintSettingsList.FirstOrDefault(printSettings => printSettings.FormCategory.FormType == (FormType) SelectedFormType2.ItemType);
        }

        /// <summary>
        /// Only settings that have a report are saved. Settings that share a report id are grouped,
        /// and only the first of each group is sent, so one report maps to one saved setting.
        /// </summary>
        private List<FormSettingsInformation> GetPrintSettingsForSave()
        {
            var list = new List<FormSettingsInformation>();
            // Example: three settings have reports and two of them share a report id. That
            // report's group sends only its first setting, so two records are saved.
            var grouped = PrintSettingsList.Where(lst => lst.FormSettingData.SelectedReport != null).GroupBy(itm => itm.FormSettingData.ReportId , lst => lst).ToList();
            foreach (var set in grouped)
            {
                var option = new FormSettingsInformation
                             {
                                 Id = set.First().FormSettingData.Id,
                                 ReportId = set.First().FormSettingData.ReportId,
                                 LocalComputerSettingsId = ProfileData.Id,
                                 Printer = set.First().FormSettingData.Printer,
                                 Copies = set.First().FormSettingData.Copies,
                                 IsPrint = set.First().FormSettingData.IsPrint,
                                 FormType = (int) set.First().FormSettingData.FormType
                             };
                var collection = set.First().FormSettingData.FormParameters;
                if (collection != null)
                {
                    // Parameters are converted with ConvertToType into the service's parameter
                    // type. A setting with null parameters leaves FormParameters unset in the
                    // request.
                    var settings = collection.Select(parameter => parameter.ConvertToType<FormSettingsParameterModel, FormSettingsParameterInformation>()).ToList();
                    option.FormParameters = settings;
                }

                list.Add(option);
            }
            return list;
        }
        #endregion

        #region Delete

        /// <summary>
        /// With a prompt, the profile is deleted only on Yes. Cancel and No leave it in place.
        /// </summary>
        public void Delete(bool isUserPromptRequired)
        {
            if (isUserPromptRequired)
            {
                MessageBoxHelper.Show("Are you sure you want to Delete this Profile?", "",
                                      MessageBoxButtons.YesNoCancel, MessageBoxImages.Question,
                                      r =>
                                      {
                                          if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                              Delete();
                                      });
            }
            else
            {
                Delete();
            }
        }

        private static DeleteScalesResponse DeleteScales(DeleteScalesRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.DeleteScales(request)) as DeleteScalesResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<DeleteScalesResponse>();

            return response;
        }

        /// <summary>
        /// Removes scales that were created for this profile and closes the view. It is used when
        /// the user discards an unsaved profile.
        /// </summary>
        public void DeleteOrphans()
        {
            // The view closes only when the delete succeeds. Otherwise it stays open and shows the
            // error.
            AsyncWorker.Execute(() => DeleteScales(new DeleteScalesRequest {SettingsId = ProfileData.Id}),
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation,"");
                    }
                }, this, ModelStatus.Loading);
        }

        #endregion

        #region Load

        private static GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetButtonMenuList(request)) as GetButtonMenuListResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetButtonMenuListResponse>();

            return response;
        }

        /// <summary>
        /// Four lookups run together, and each failure only shows a warning so that the rest still
        /// load. The profile itself loads only after all four, because it depends on the menus,
        /// accounts and cameras.
        /// </summary>
        public void LoadData()
        {
            // All four lookups are handed to one AsyncWorker.Execute, whose callback receives the
            // four responses together. The accounts use the yard id, and the cameras use the
            // yard's configured address and port, not values from the profile being edited.
            AsyncWorker.Execute(() => GetButtonMenuList(new GetButtonMenuListRequest {LoadAll = true}),
                () => GetAttachedScalesList(new GetAttachedScalesListRequest {SettingsId = ProfileData.Id}),
                                () => GetCheckingAccountShortList(new GetCheckingAccountShortListRequest { YardId = YardOptions.YardId }),
                                () => GetJpeggerCameraList(new GetJpeggerCameraListRequest {IpAddress = YardOptions.JpeggerIpAddress, IpPort = YardOptions.JpeggerIpPort }),
                                (r1,r2,r3,r4) =>
                                {
                                    if (r1.Success)
                                    {
                                        SetButtonMenuList(r1.Menus);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Warning);
                                    }
                                    if (r2.Success)
                                    {
                                        SetAttachedScalesList(r2.AttachedScalesList);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Warning);
                                    }
                                    if (r3.Success)
                                    {
                                        SetCheckingAccountShortList(r3.CheckingAccounts);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(r3.FailureInformation, ApplicationStatus.Warning);
                                    }
                                    if (r4.Success)
                                    {
                                        SetJpeggerCameraList(r4.Cameras);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(r4.FailureInformation, ApplicationStatus.Warning);
                                    }
                                    // This runs even when some lookups failed, so the profile
                                    // still loads with whatever lists did arrive.
                                    LoadLocalComputerSettings();
                                }, null);
        }

        private CheckPrintingViewModel _checkPrintingViewModel;

        public CheckPrintingViewModel CheckPrintingViewModel
        {
            get { return _checkPrintingViewModel; }
            set
            {
                _checkPrintingViewModel = value;
                NotifyChanged("CheckingAccountViewModel");
            }
        }

        /// <summary>
        /// Does nothing while OCR is off. Failures show a message only before the first load has
        /// finished.
        /// </summary>
        public void LoadOcrCountryList(string regionId)
        {
            if (!LocalComputerSettingsData.OcrScannerEnabled)
                return;

            var response = _scan.GetOcrCountryList(new ScannerUtility.GetOcrCountryListRequest {RegionId = regionId});

            // The country list is cleared only after a successful lookup, so a failed call keeps
            // the countries from before.
            if (response.Success)
            {
                CountryList.Clear();
                foreach (var result in response.CountryList)
                {
                    CountryList.Add(result);
                }
            }
            else if (!_dataLoaded)
                MessageBoxHelper.ShowError(response.FailureInformation, "");
        }

        /// <summary>
        /// Follows the same rules as LoadOcrCountryList. Nothing happens while OCR is off, the
        /// state list is replaced only on success, and errors show only before the first load has
        /// finished.
        /// </summary>
        public void LoadOcrStateList(string countryId)
        {
            if (!LocalComputerSettingsData.OcrScannerEnabled)
                return;

            ScannerUtility.GetOcrStateListResponse response = null;
            response = _scan.GetOcrStateList(new ScannerUtility.GetOcrStateListRequest {CountryId = countryId});

            if (response.Success)
            {
                StateList.Clear();
                foreach (var result in response.StateList)
                {
                    StateList.Add(result);
                }
            }
            else if (!_dataLoaded)
                MessageBoxHelper.ShowError(response.FailureInformation, "");
        }

        private static SaveLocalComputerSettingsResponse SaveLocalComputerSettings(SaveLocalComputerSettingsRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.SaveLocalComputerSettings(request)) as SaveLocalComputerSettingsResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<SaveLocalComputerSettingsResponse>();

            return response;
        }

        /// <summary>
        /// Validates, then saves. If a feature is enabled with no home menu available, the save is
        /// replaced by an offer to open the button-menu designer. After a successful save in copy
        /// mode, the copied scales, ticket views and bills of lading are saved against the new
        /// profile id.
        /// </summary>
        public void Save()
        {
            // Validation runs first. It fills Errors and sets _createMenu, which together decide
            // which of the three branches below runs.
            RunValidations();
            if (!Errors.Any() && !_createMenu)
            {
                AsyncWorker.Execute(() =>
                                    {
                                        var request = new SaveLocalComputerSettingsRequest();
                                        request.IsWorkstationProfile = IsWorkstationProfile;
                                        // A workstation profile is assigned to this machine by
                                        // name, along with the current user and time.
                                        if (IsWorkstationProfile)
                                        {
                                            // The assignment always names this machine, even when
                                            // a different workstation is selected in the list.
                                            request.WorkstationAssignment = new LocalComputerSettingAssignmentInformation
                                                                            {
                                                                                LocalComputerSettingNameId = ProfileData.Id,
                                                                                CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                                                                                WorkstationName = Environment.MachineName,
                                                                                CreatedDate = DateTime.Now
                                                                            };
                                        }

                                        // The print settings, the profile and the settings are all
                                        // sent in this one request.
                                        request.FormSettings = GetPrintSettingsForSave();
                                        Mapper.Map(ProfileData, request.LocalComputerSettingsProfile);
                                        Mapper.Map(LocalComputerSettingsData, request.LocalComputerSettings);
                                        return SaveLocalComputerSettings(request);
                                    },
                                    response =>
                                    {
                                        if (response.Success)
                                        {
                                            // Each kind of child is copied only in copy mode, and
                                            // only when the source profile had that kind of child.
                                            if (_copyProfile && AttachedScaleList.Any())
                                                SaveCopiedScales();
                                            if (_copyProfile && _buyTicketSettingsExist)
                                            {
                                                // A buying view carries closed, held and paid views.
                                                // Each gets a new id and the new profile's id before
                                                // Save.
                                                _buyTicketView.ViewClosed.Id = Guid.NewGuid();
                                                _buyTicketView.ViewClosed.SettingsId = ProfileData.Id;
                                                _buyTicketView.ViewHeld.Id = Guid.NewGuid();
                                                _buyTicketView.ViewHeld.SettingsId = ProfileData.Id;
                                                _buyTicketView.ViewPaid.Id = Guid.NewGuid();
                                                _buyTicketView.ViewPaid.SettingsId = ProfileData.Id;
                                                _buyTicketView.Save();
                                            }
                                            if (_copyProfile && _shipTicketSettingsExist)
                                            {
                                                // A shipping view has only closed and held views, so
                                                // only those two are re-pointed.
                                                _shipTicketView.ViewClosed.Id = Guid.NewGuid();
                                                _shipTicketView.ViewClosed.SettingsId = ProfileData.Id;
                                                _shipTicketView.ViewHeld.Id = Guid.NewGuid();
                                                _shipTicketView.ViewHeld.SettingsId = ProfileData.Id;
                                                _shipTicketView.Save();
                                            }
                                            if (_copyProfile && _bolEditViews.Any())
                                            {
                                                foreach (var bol in _bolEditViews)
                                                {
                                                    bol.Id = Guid.NewGuid();
                                                    bol.SettingsId = ProfileData.Id;
                                                    bol.Save();
                                                }
                                            }
                                            // Cleared so that a later save from this editor is an
                                            // ordinary save and does not copy the children again.
                                            _copyProfile = false;
                                            
                                            // When this profile becomes the workstation profile,
                                            // the registry and the app setting are both pointed at
                                            // it. That makes the check below true, so the settings
                                            // load locally.
                                            if (IsWorkstationProfile)
                                            {
                                                if (RegistryHelper.GetClientRegistrySettingsId() != ProfileData.Id)
                                                {
                                                    StatusMessageHelper.Show("Setting New Workstation Profile");
                                                    RegistryHelper.UpdateSettingsId(ProfileData.Id);
                                                    Settings.Default.SettingsId = ProfileData.Id;
                                                    Settings.Default.Save();
                                                }
                                            }
                                            IsSaved = true;
                                            // This is evaluated before the reload so the home
                                            // screen is rebuilt only when a feature flag changed.
                                            bool homeReload = CheckHomeReload();
                                            // The running application's computer settings are
                                            // reloaded only when this machine's registry points at
                                            // the saved profile, and homeReload is passed along.
                                            if (RegistryHelper.GetClientRegistrySettingsId() == ProfileData.Id)
                                            {
                                                ComputerSettings.LoadSettings(homeReload);
                                            }
                                            // The list of workstations assigned to this profile is
                                            // refreshed after each successful save.
                                            GetAssignedWorkstations();
                                            return;
                                        }
                                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                                    }, this, ModelStatus.Saving);
            }
            else if (_createMenu)
            {
                // Both texts come from TextOptions, and First throws if either entry is missing.
                // Choosing OK opens the button-menu designer. The profile is not saved in this
                // branch.
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreateMenuDescription).Text,
                                      TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CreateMenuDescription1).Text,
                                      MessageBoxButtons.OKCancel, MessageBoxImages.Question,
                                      r =>
                                      {
                                          if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                                              Controller.Action("ButtonMaker", "Design", null, null);
                                      });
            }
            else
            {
                // All errors are joined into one message, each followed by a carriage return and
                // line feed.
                MessageBoxHelper.Show(Errors.Aggregate(string.Empty, (current, err) => current + (err + "\r\n")));
            }
        }

        /// <summary>
        /// Only "Home screen" menus are offered, split into buy menus and inventory menus. Menus of
        /// other types are dropped.
        /// </summary>
        public void SetButtonMenuList(IEnumerable<ButtonMenuListInformation> buttonMenuListInformationList)
        {
            // The input is turned into a list once, so the two filters below don't enumerate it
            // twice.
            var menuInfoList = buttonMenuListInformationList.ToList();
            BuyMenuList.Clear();
            InventoryMenuList.Clear();
            foreach (var menu in menuInfoList.Where(m => m.Type == "Home screen" && m.MenuType == (int)MenuType.Commodity))
            {
                BuyMenuList.Add(new MenuDataViewModel {Id = menu.Id, Name = menu.Description});
            }
            foreach (var menu in menuInfoList.Where(m => m.Type == "Home screen" && m.MenuType == (int)MenuType.Inventory))
            {
                InventoryMenuList.Add(new MenuDataViewModel {Id = menu.Id, Name = menu.Description});
            }
        }

        #endregion

        #region Commands

        private bool _onModuleTab;

        private bool _onPeripheralTab;

        private bool _onSellPrintingTab;
        private ObservableCollection<PrinterInformation> _printerList;
        private string _selectedOcrScannerCountry;
        private string _selectedOcrScannerRegion;
        private string _selectedOcrScannerState;
        private string _selectedWorkstation;

        /// <summary>
        /// When the assignment view closes, the whole profile is reloaded, which repeats
        /// LoadDataImplementation and the rest of the load chain.
        /// </summary>
        private void AssignWorkstation()
        {
            Controller.Action("LocalComputerSettings", "AssignWorkstation", new aw<Guid>(ProfileData.Id), new ViewResultEventSinks {ViewClosed = (sender, args) => LoadLocalComputerSettings()});
        }

        /// <summary>
        /// The scale editor opens with an empty scale id and this profile's id. Two close handlers
        /// are attached: AttachScaleClosed through the event sinks, and a scale reload on the
        /// returned view result when one comes back.
        /// </summary>
        private void AttachScale(Guid id)
        {
            var res = new ViewResultEventSinks();
            res.ViewClosed += AttachScaleClosed;
            var result = Controller.Action("LocalComputerSettings", "AttachedScalesEditAdd", new fg<Guid, Guid>(Guid.Empty, ProfileData.Id), res).Result as ViewResult;
            if (result != null)
            {
                result.ViewClosed += (s, e) => LoadScales();
            }
        }

        /// <summary>
        /// A scale saved from the child view marks this profile, so that closing it unsaved prompts
        /// to delete that scale.
        /// </summary>
        private void AttachScaleClosed(object sender, ViewResultEventArgs args)
        {
            if (args.ViewResult.Model is AttachedScalesEditViewModel)
            {
                var model = (AttachedScalesEditViewModel) args.ViewResult.Model;
                if (model.IsSaved)
                    _promptOnClose = true;
            }
        }

        /// <summary>
        /// SelectedWorkstation can be null before a workstation is chosen, and an empty string is
        /// passed in that case.
        /// </summary>
        private void BillofLadingSetup()
        {
            Controller.Action("LocalComputerSettings", "BillOfLadingList", new ic<Guid, string>(ProfileData.Id, SelectedWorkstation ?? ""), null);
        }

        /// <summary>
        /// Calibration runs off the UI thread. If initialization failed, the scanner is dropped,
        /// which turns the OCR actions off.
        /// </summary>
        private void Calibrate()
        {
            if (!LocalComputerSettingsData.OcrScannerEnabled)
                return;

            // _scan.Initialized holds the result from when the scanner was created with this view
            // model. This method does not retry initialization.
            if (_scan.Initialized.Success)
            {
                AsyncWorker.Execute(() =>
                                    {
                                        var response = new ScannerUtility.ScannerCalibrationResponse();
                                        response = _scan.ScannerCalibration(new ScannerUtility.ScannerCalibrationRequest());
                                        return response;
                                    }, response =>
                                       {
                                           if (response.Success)
                                           {
                                               StatusMessageHelper.Show("Scanner successfully calibrated");
                                           }
                                           else
                                           {
                                               StatusMessageHelper.Show(response.FailureInformation);
                                           }
                                       }, null);
            }
            else
            {
                StatusMessageHelper.Show(_scan.Initialized.FailureInformation);
                _scan = null;
            }
        }

        private static GetBillOfLadingListResponse GetBillOfLadingList(GetBillOfLadingListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetBillOfLadingList(request)) as GetBillOfLadingListResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetBillOfLadingListResponse>();

            return response;
        }

        /// <summary>
        /// Used only in copy mode. A failed call is ignored and _bolSettings stays empty, so no
        /// bill-of-lading editors are built for the copy.
        /// </summary>
        private void CheckForBillOfLading()
        {
            AsyncWorker.Execute(() => GetBillOfLadingList(new GetBillOfLadingListRequest
                                                          {
                                                              SettingsId = ProfileData.Id
                                                          }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        _bolSettings = response.BillOfLadingList;
                                    }
                                }, this, ModelStatus.Loading);
        }

        private static DeleteOrphanScaleResponse DeleteOrphanScale(DeleteOrphanScaleRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.DeleteOrphanScale(request)) as DeleteOrphanScaleResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<DeleteOrphanScaleResponse>();

            return response;
        }

        /// <summary>
        /// Sends this profile's id to the orphan-scale delete. Success is silent, and only a
        /// failure is shown.
        /// </summary>
        private void CheckForOrphanScale()
        {
            AsyncWorker.Execute(() => DeleteOrphanScale(new DeleteOrphanScaleRequest
                                                        {
                                                            SettingsId = ProfileData.Id,
                                                        }),
                                response =>
                                {
                                    if (!response.Success)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                                    }
                                }, null);
        }

        private static DeleteOrphanTicketSettingsResponse DeleteOrphanTicketSettings(DeleteOrphanTicketSettingsRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.DeleteOrphanTicketSettings(request)) as DeleteOrphanTicketSettingsResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<DeleteOrphanTicketSettingsResponse>();

            return response;
        }

        /// <summary>
        /// Sends this profile's id to the orphan ticket-settings delete. Like the scale cleanup, it
        /// reports only failures.
        /// </summary>
        private void CheckForOrphanTicketViewSettings()
        {
            AsyncWorker.Execute(() => DeleteOrphanTicketSettings(new DeleteOrphanTicketSettingsRequest
                                                               {
                                                                   SettingsId = ProfileData.Id,
                                                               }),
                                response =>
                                {
                                    if (!response.Success)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                                    }
                                }, null);
        }

        private static GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetTicketViewList(request)) as GetTicketViewListResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetTicketViewListResponse>();

            return response;
        }

        /// <summary>
        /// Sets the buying flag only when the call succeeds and returns at least one buying ticket
        /// view. Nothing here sets the flag back to false.
        /// </summary>
        private void CheckForTicketViewData()
        {
            AsyncWorker.Execute(() => GetTicketViewList(new GetTicketViewListRequest
                                                        {
                                                            SettingsId = ProfileData.Id,
                                                            TicketView = TicketViewType.Buying
                                                        }),
                                response =>
                                {
                                    if (response.Success && response.SettingsTicketView.Any())
                                    {
                                        _buyTicketSettingsExist = true;
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// The shipping counterpart of CheckForTicketViewData, setting the shipping flag under the
        /// same conditions.
        /// </summary>
        private void CheckForTicketViewDataShip()
        {
            AsyncWorker.Execute(() => GetTicketViewList(new GetTicketViewListRequest
                                                        {
                                                            SettingsId = ProfileData.Id,
                                                            TicketView = TicketViewType.Shipping
                                                        }),
                                response =>
                                {
                                    if (response.Success && response.SettingsTicketView.Any())
                                    {
                                        _shipTicketSettingsExist = true;
                                    }
                                }, this, ModelStatus.Loading);
        }

        /// <summary>
        /// True when any of the four feature flags differs from its loaded value.
        /// </summary>
        private bool CheckHomeReload()
        {
            // Example: the profile loaded with scrap buying on and the user turned it off. The
            // first comparison fails, so the method returns true and the home screen is rebuilt.
            if ((LocalComputerSettingsData.LoadedEnableScrapBuy == LocalComputerSettingsData.EnableScrapBuyFeature) &&
                (LocalComputerSettingsData.LoadedEnableInventoryMenu == LocalComputerSettingsData.EnableInventoryFeature) &&
                (LocalComputerSettingsData.LoadedEnableShippingMenu == LocalComputerSettingsData.EnableShippingFeature) &&
                (LocalComputerSettingsData.LoadedEnableUserMenu == LocalComputerSettingsData.EnableUserMenuFeature))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prompts only when a scale was attached and the profile was never saved. Choosing OK
        /// deletes the orphaned scales.
        /// </summary>
        private void CheckSave()
        {
            if (_promptOnClose)
                if (!IsSaved)
                    MessageBoxHelper.Show("You have not saved this Profile and a corresponding scale has been created. Close without saving?", "Close Without Saving", MessageBoxButtons.OKCancel, MessageBoxImages.Warning, r =>
                                                                                                                                                                                                       {
                                                                                                                                                                                                           if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                                                                                                                                                                                                           {
                                                                                                                                                                                                               // OK starts the orphan scale and ticket-setting
                                                                                                                                                                                                               // cleanups and DeleteOrphans, all asynchronously.
                                                                                                                                                                                                               // DeleteOrphans closes the view once its delete
                                                                                                                                                                                                               // succeeds.
                                                                                                                                                                                                               CheckForOrphanScale();
                                                                                                                                                                                                               CheckForOrphanTicketViewSettings();
                                                                                                                                                                                                               DeleteOrphans();
                                                                                                                                                                                                           }
                                                                                                                                                                                                       });
        }

        /// <summary>
        /// Uses the same scanner checks as Calibrate, but cleaning runs directly on the calling
        /// thread and its result is not read.
        /// </summary>
        private void CleanOcr()
        {
            if (!LocalComputerSettingsData.OcrScannerEnabled)
                return;

            if (_scan.Initialized.Success)
            {
                _scan.CleanScanner();
            }
            else
            {
                StatusMessageHelper.Show(_scan.Initialized.FailureInformation);
                _scan = null;
            }
        }

        /// <summary>
        /// The orphan cleanups run asynchronously. The view is closed without waiting for them.
        /// When the prompt is needed, the view closes only after it is confirmed.
        /// </summary>
        private void Close()
        {
            if (_promptOnClose && !IsSaved)
            {
                CheckSave();
                return;
            }
            CheckForOrphanScale();
            CheckForOrphanTicketViewSettings();
            
            Controller.CloseViewForModel(this);
        }

        private static DeleteLocalComputerSettingsItemResponse DeleteLocalComputerSettingsItem(DeleteLocalComputerSettingsItemRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.DeleteLocalComputerSettingsItem(request)) as DeleteLocalComputerSettingsItemResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<DeleteLocalComputerSettingsItemResponse>();

            return response;
        }

        /// <summary>
        /// Deletes the profile by id. Success closes the view, and failure shows a warning and
        /// keeps the view open.
        /// </summary>
        private void Delete()
        {
            AsyncWorker.Execute(() => DeleteLocalComputerSettingsItem(new DeleteLocalComputerSettingsItemRequest
                                                                      {
                                                                          Id = ProfileData.Id,
                                                                      }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        Controller.CloseViewForModel(this);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                                    }
                                }, null);
        }

        /// <summary>
        /// Cancelling the dialog leaves the setting unchanged. The other folder and file pickers
        /// below follow the same pattern.
        /// </summary>
        private void DirectoryLookup()
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.FingerprintScannerUsbDirectory = dialog.SelectedPath;
        }

        private static GetBasicClientRegistryListBySettingsIdResponse GetBasicClientRegistryListBySettingsId(GetBasicClientRegistryListBySettingsIdRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetBasicClientRegistryListBySettingsId(request)) as GetBasicClientRegistryListBySettingsIdResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetBasicClientRegistryListBySettingsIdResponse>();

            return response;
        }

        /// <summary>
        /// Runs synchronously on the calling thread. The first assigned workstation is picked, with
        /// this machine preferred, only when none is selected yet. Selecting one reloads the
        /// profile.
        /// </summary>
        private void GetAssignedWorkstations()
        {
            // Called directly rather than through AsyncWorker, from LoadDataImplementation and
            // from Save's callback, so the caller waits for the service to answer.
            var response = GetBasicClientRegistryListBySettingsId(new GetBasicClientRegistryListBySettingsIdRequest {SettingsId = ProfileData.Id});

            if (response.Success)
            {
                if (response.BasicClientRegistryInformationList.Any())
                {
                    AssignedWorkstations = response.BasicClientRegistryInformationList.Select(b => b.Name).ToList();
                    // Only an empty selection is filled in. Setting SelectedWorkstation reloads
                    // printers and the profile, and when that reload comes back here a selection
                    // already exists, so no second reload starts.
                    if (string.IsNullOrEmpty(SelectedWorkstation))
                    {
                        if (AssignedWorkstations.Any(w => w == Environment.MachineName))
                            SelectedWorkstation = Environment.MachineName;
                        else
                            SelectedWorkstation = AssignedWorkstations.FirstOrDefault();
                    }
                }
            }
        }

        private static GetAttachedScalesListResponse GetAttachedScalesList(GetAttachedScalesListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetAttachedScalesList(request)) as GetAttachedScalesListResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetAttachedScalesListResponse>();

            return response;
        }

        private static GetCheckingAccountShortListResponse GetCheckingAccountShortList(GetCheckingAccountShortListRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetCheckingAccountShortList(request)) as GetCheckingAccountShortListResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetCheckingAccountShortListResponse>();

            return response;
        }

        /// <summary>
        /// Stores the chosen report's name and id in the field for the form that was picked.
        /// Cancel, no selection or no report leaves the fields unchanged.
        /// </summary>
        private void GetFormClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as SelectReportViewModel;
            if (model == null)
                return;

            if (model.IsCancel)
                return;

            var report = model.SelectedReport;
            if(report==null)
                return;

            // Each branch compares SelectedForm with a different FormIdentifier name and writes
            // both the display name and the id of the report.
            if (SelectedForm == FormIdentifier.YardTicket)
            {
                LocalComputerSettingsData.YardTicketReportName = report.Name;
                LocalComputerSettingsData.YardTicketReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.ScalePurchaseTicket)
            {
                LocalComputerSettingsData.ScalePurchaseReportName = report.Name;
                LocalComputerSettingsData.ScalePurchaseTicketReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.WeightOnlyTicket)
            {
                LocalComputerSettingsData.WeightOnlyTicketReportName = report.Name;
                LocalComputerSettingsData.WeightOnlyTicketReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.PoliceTicket)
            {
                LocalComputerSettingsData.PoliceTicketReportName = report.Name;
                LocalComputerSettingsData.PoliceTicketReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.CashierReceipt)
            {
                LocalComputerSettingsData.CashierReceiptReportName = report.Name;
                LocalComputerSettingsData.CashierReceiptReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.RemittanceAdvice)
            {
                LocalComputerSettingsData.RemittanceAdviceReportName = report.Name;
                LocalComputerSettingsData.RemittanceAdviceReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.AddRemove)
            {
                LocalComputerSettingsData.AddRemoveReportName = report.Name;
                LocalComputerSettingsData.AddRemoveCashReportId = report.Id;
            }

            if (SelectedForm == FormIdentifier.Invoice)
            {
                LocalComputerSettingsData.InvoiceSearchReportName = report.Name;
                LocalComputerSettingsData.InvoiceReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.SalesOrder)
            {
                LocalComputerSettingsData.SalesOrderReportName = report.Name;
                LocalComputerSettingsData.SalesOrderReportId = report.Id;
            }

            if (SelectedForm == FormIdentifier.HoldShipment)
            {
                LocalComputerSettingsData.HoldShipmentReportName = report.Name;
                LocalComputerSettingsData.HoldShipmentReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.DeliveryTicket)
            {
                LocalComputerSettingsData.DeliveryTicketReportName = report.Name;
                LocalComputerSettingsData.DeliveryTicketReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.PackingList)
            {
                LocalComputerSettingsData.PackingListReportName = report.Name;
                LocalComputerSettingsData.PackingListReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.SalesInvoice)
            {
                LocalComputerSettingsData.SalesInvoiceReportName = report.Name;
                LocalComputerSettingsData.SalesInvoiceReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.HoldTag)
            {
                LocalComputerSettingsData.HoldTagReportName = report.Name;
                LocalComputerSettingsData.HoldTagReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.InventoryTag)
            {
                LocalComputerSettingsData.InventoryTagReportName = report.Name;
                LocalComputerSettingsData.InventoryTagReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.DispatchTripTicket)
            {
                LocalComputerSettingsData.DispatchTripTicketReportName = report.Name;
                LocalComputerSettingsData.DispatchTripTicketReportId = report.Id;
            }

            if (SelectedForm == FormIdentifier.DispatchWorkOrder)
            {
                LocalComputerSettingsData.DispatchWorkOrderReportName = report.Name;
                LocalComputerSettingsData.DispatchWorkOrderTicketReportId = report.Id;
            }

            if (SelectedForm == FormIdentifier.DispatchAgreement)
            {
                LocalComputerSettingsData.DispatchAgreementReportName = report.Name;
                LocalComputerSettingsData.DispatchAgreementReportId = report.Id;
            }

            if (SelectedForm == FormIdentifier.VinReport)
            {
                LocalComputerSettingsData.VinFormReportName = report.Name;
                LocalComputerSettingsData.VinFormReportId = report.Id;
            }
            if (SelectedForm == FormIdentifier.ContainerTag)
            {
                LocalComputerSettingsData.ContainerTagReportName = report.Name;
                LocalComputerSettingsData.ContainerTagReportId = report.Id;
            }
        }

        /// <summary>
        /// Remembers which form is being picked so that GetFormClosed can store the report in the
        /// right field.
        /// </summary>
        private void GetForms(FormIdentifier formIdentifier, FormType formType)
        {
            SelectedForm = formIdentifier;
            FormType = formType;
            var view = new ViewResultEventSinks();
            view.ViewClosed += GetFormClosed;
            // The report picker is opened with FormType, and GetFormClosed is attached to its
            // close event before the call.
            Controller.Action("Report", "SelectReportSqlPopUp", new cf<FormType>(FormType), view);
        }

        /// <summary>
        /// Unlike the other lookups, this goes straight to Jpegger rather than through the
        /// ServiceHelper wrapper pattern.
        /// </summary>
        private GetJpeggerCameraListResponse GetJpeggerCameraList(GetJpeggerCameraListRequest request)
        {
            return Jpegger.GetJpeggerCameraList(request);
        }

        /// <summary>
        /// Both view-list actions open their editors for ProfileData.Id without close handlers, so
        /// nothing here reloads when those editors close.
        /// </summary>
        private void GetScrapBuyView(Guid id)
        {
            Controller.Action("LocalComputerSettings", "ScrapBuyEdit", new fe<Guid>(id), null);
        }

        private void GetShippingView(Guid id)
        {
            Controller.Action("LocalComputerSettings", "ShippingEdit", new fe<Guid>(id), null);
        }

        /// <summary>
        /// The OCR actions depend on CanCalibrate, and the tab actions depend on the tab flags. The
        /// tab setters call InvalidateAllActions so that these are re-evaluated.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction("Assign Workstation", false, (a, o) => AssignWorkstation()));
            // Calibrate and Clean both ask the user to place the card or pad first, and only OK
            // starts the operation. Both are enabled through CanCalibrate.
            Actions.Add(new ViewAction("Calibrate OCR", false, (a, o) => MessageBoxHelper.Show("Please place calibration card in tray to begin calibration.", "",
                                                                                               MessageBoxButtons.OKCancel, MessageBoxImages.Question,
                                                                                               r =>
                                                                                               {
                                                                                                   if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                                                                                                       Calibrate();
                                                                                               }), (a, o) => CanCalibrate, brushResourceKey: "CODE.Framework-Icon-Attach"));
            Actions.Add(new ViewAction("Clean OCR", false, (a, o) => MessageBoxHelper.Show("Please place cleaning pad in tray to begin clean operation.", "",
                                                                                           MessageBoxButtons.OKCancel, MessageBoxImages.Question,
                                                                                           r =>
                                                                                           {
                                                                                               if (r.ModelMessageBox.Result == MessageBoxResults.OK)
                                                                                                   CleanOcr();
                                                                                           }), (a, o) => CanCalibrate, brushResourceKey: "CODE.Framework-Icon-Attach"));
            // Bill of Lading Setup is enabled only while the Sales category is selected.
            // UpdateSelectedFormCategory re-checks actions whenever the category changes.
            Actions.Add(new ViewAction("Bill of Lading Setup", false, (a, o) => BillofLadingSetup(),
                (a, o) => SelectedCategory2 != null && (FormCategoryType) SelectedCategory2.ItemType == FormCategoryType.Sales, brushResourceKey: "CODE.Framework-Icon-List"));
            Actions.Add(new ViewAction("Ticket View List", false, (a, o) => GetScrapBuyView(ProfileData.Id), (a,o)=>OnModuleTab, brushResourceKey: "CODE.Framework-Icon-List"));
            Actions.Add(new ViewAction("Shipping View List", false, (a, o) => GetShippingView(ProfileData.Id), (a, o) => OnModuleTab, brushResourceKey: "CODE.Framework-Icon-List"));
            Actions.Add(new ViewAction("Attach a Scale", false, (a, o) => AttachScale(ProfileData.Id), (a,o)=>OnPeripheralTab, brushResourceKey: "CODE.Framework-Icon-Add"));
            // Save runs through PrinterCheck first.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => PrinterCheck(), brushResourceKey: "CODE.Framework-Icon-Save"));
            // The toolbar's Delete always passes true, so it prompts first.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Delete), false, (a, o) => Delete(true), brushResourceKey: "CODE.Framework-Icon-Discard"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Close(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Edit opens the scale editor for the selected scale and does nothing when no scale is
            // selected. The scale list is reloaded when the editor closes.
            EditScaleCommand = new ViewAction("Edit", false, (a, o) =>
                                                             {
                                                                 if (SelectedScale != null)
                                                                 {
                                                                     var result = Controller.Action("LocalComputerSettings", "AttachedScalesEditAdd", new fg<Guid, Guid>(SelectedScale.Id, ProfileData.Id)).Result as ViewResult;
                                                                     if (result != null)
                                                                     {
                                                                         result.ViewClosed += (s, e) => LoadScales();
                                                                     }
                                                                 }
                                                             }, brushResourceKey: "CODE.Framework-Icon-Attach");

            PathSearchCommand = new ViewAction("Path Lookup", false, (a, o) => PathLookup());
            UsbPathSearchCommand = new ViewAction("Path Lookup", false, (a, o) => UsbPathLookup());
            DirectorySearchCommand = new ViewAction("Directory Lookup", false, (a, o) => DirectoryLookup());
            MobileCamDirectorySearchCommand = new ViewAction("Mobile Camera Directory Lookup", false, (a, o) => MobileCamDirectoryLookup());
            // Both signature pickers take their caption from TextOptions, and First throws if the
            // DirectoryName text is missing.
            SelectSignatureDirectoryCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DirectoryName).Text, false, (a, o) => SelectSignatureDirectory());
            SelectUsbSignatureApplicationPathCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DirectoryName).Text, false, (a, o) => SelectUsbSignatureApplicationPath());
            // Opens a folder picker for the directory stored in FormPdfDirectory.
            FormPdfDirectorySearchCommand = new ViewAction("", false, (a, o) => GetFormPdfDirectory());
        }

        private void GetFormPdfDirectory()
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.FormPdfDirectory = dialog.SelectedPath;
        }

        /// <summary>
        /// Copies the loaded profile into this editor. The order matters: the profile and settings
        /// are mapped first, then the per-account printers, then the "Loaded…" feature flags, then
        /// OCR region, country and state, then cameras and path display names, and last the copy
        /// handling. The event at the end runs only after all of that is in place.
        /// </summary>
        private void LoadDataImplementation(GetLocalComputerSettingsResponse settings)
        {
            // Mapping into the existing objects keeps bindings on the same instances. Only copy
            // mode replaces ProfileData later in this method.
            Mapper.Map(settings.LocalComputerSettingsProfile, ProfileData);
            Mapper.Map(settings.LocalComputerSettings, LocalComputerSettingsData);

            // Each checking account takes its printer and the PDF-to-picture flag from the saved
            // account printers. An account with no saved entry gets an empty printer name and
            // false, which also clears values left from an earlier load. If no account printers
            // were saved at all, the accounts keep whatever values they already had.
            if (settings.AccountPrinters.Any())
            {
                foreach (var checkingAccount in CheckAccounts)
                {
                    var checkAcctPrinter = settings.AccountPrinters.FirstOrDefault(a => a.CheckAccountId == checkingAccount.CheckAccountId);
                    if (checkAcctPrinter == null)
                    {
                        checkingAccount.CheckReportPrinter = string.Empty;
                        checkingAccount.PdfToJpegger = false;
                    }
                    else
                    {
                        checkingAccount.CheckReportPrinter = checkAcctPrinter.CheckReportPrinter;
                        checkingAccount.PdfToJpegger = checkAcctPrinter.PdfToJpegger;
                    }
                }
            }

            // Snapshot of the four feature flags as they were loaded. After a save,
            // CheckHomeReload compares them with the edited values to decide whether the home
            // screen must be rebuilt.
            LocalComputerSettingsData.LoadedEnableScrapBuy = settings.LocalComputerSettings.EnableScrapBuyFeature;
            LocalComputerSettingsData.LoadedEnableInventoryMenu = settings.LocalComputerSettings.EnableInventoryFeature;
            LocalComputerSettingsData.LoadedEnableUserMenu = settings.LocalComputerSettings.EnableUserMenuFeature;
            LocalComputerSettingsData.LoadedEnableShippingMenu = settings.LocalComputerSettings.EnableShippingFeature;

            // Region is set before country, and country before state. Each OCR setter fills the
            // next list down, so setting them in another order would leave the country or state
            // list out of step with the selection.
            if (settings.LocalComputerSettings.OcrScannerRegion != string.Empty)
            {
                SelectedOcrScannerRegion = settings.LocalComputerSettings.OcrScannerRegion;
            }
            else
            {
                // With no stored region, the default is "United States". Its country list is
                // loaded explicitly as well, although the setter already requests it.
                SelectedOcrScannerRegion = "United States";
                LoadOcrCountryList(SelectedOcrScannerRegion);
            }
            
            // Country and state are applied only when a value is stored. With an empty value, the
            // previous selection and list stay as they were.
            if (settings.LocalComputerSettings.OcrScannerCountry != string.Empty)
            {
                SelectedOcrScannerCountry = settings.LocalComputerSettings.OcrScannerCountry;
            }

            if (settings.LocalComputerSettings.OcrScannerState != string.Empty)
            {
                SelectedOcrScannerState = settings.LocalComputerSettings.OcrScannerState;
            }

            // A camera setting stores only the camera name. It is matched against the camera
            // groups from LoadData by group name. A name that is not in the list, for example a
            // camera that is offline or renamed, leaves the current selection unchanged.
            if (settings.LocalComputerSettings.DocumentCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.DocumentCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedDocumentCamera = setting;
            }

            if (settings.LocalComputerSettings.CameraPdf != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.CameraPdf);
                if (setting != null)
                    LocalComputerSettingsData.SelectedPdfCamera = setting;
            }
            if (settings.LocalComputerSettings.PayTicketCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.PayTicketCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedPayTicketCamera = setting;
            }

            if (settings.LocalComputerSettings.CloseTicketCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.CloseTicketCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedCloseTicketCamera = setting;
            }

            if (settings.LocalComputerSettings.IdentificationCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.IdentificationCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedIdentificationCamera = setting;
            }

            if (settings.LocalComputerSettings.CustomerFaceImageCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.CustomerFaceImageCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedCustomerFaceImageCamera = setting;
            }

            if (settings.LocalComputerSettings.MobilePicturesCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.MobilePicturesCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedMobilePicturesCamera = setting;
            }

            // The fingerprint scanner is matched against the camera list like the cameras above.
            if (settings.LocalComputerSettings.FingerprintScanner != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.FingerprintScanner);
                if (setting != null)
                    LocalComputerSettingsData.SelectedFingerprintScannerCamera = setting;
            }

            if (settings.LocalComputerSettings.SignatureCamera != string.Empty)
            {
                var setting = CameraList.FirstOrDefault(item => item.CameraName == settings.LocalComputerSettings.SignatureCamera);
                if (setting != null)
                    LocalComputerSettingsData.SelectedSignatureCamera = setting;
            }

            if (settings.LocalComputerSettings.ViewerProgramPath != string.Empty)
            {
                // Only the file name is shown, while the full path stays in the setting itself.
                LocalComputerSettingsData.ViewerProgramPathDisplay = Path.GetFileName(settings.LocalComputerSettings.ViewerProgramPath);
            }

            if (settings.LocalComputerSettings.FingerprintScannerUsbCaptureProgramPath != string.Empty)
            {
                LocalComputerSettingsData.FingerprintScannerUsbCaptureProgramPathDisplay = Path.GetFileName(settings.LocalComputerSettings.FingerprintScannerUsbCaptureProgramPath);
            }
            if (settings.LocalComputerSettings.UsbSignatureApplicationPath != string.Empty)
            {
                LocalComputerSettingsData.UsbSignatureApplicationPathDisplay = Path.GetFileName(settings.LocalComputerSettings.UsbSignatureApplicationPath);
            }
            
            // Copy mode. The source ids are kept so that ticket views, bill-of-lading views and
            // scales can be read from the source before the profile takes a new id. The editors
            // are built while ProfileData.Id is still the source id, and Save later gives them new
            // ids and points them at the copy.
            if (_copyProfile)
            {
                _oldProfileDataId = ProfileData.Id;
                // The ticket-view and bill-of-lading flags come from separate async calls started
                // in the constructor. They count here only if those calls have completed before
                // this runs.
                if (_buyTicketSettingsExist)
                {
                    _buyTicketView = new ScrapBuyEditViewModel(ProfileData.Id);
                }
                if (_shipTicketSettingsExist)
                {
                    _shipTicketView = new ShippingEditViewModel(ProfileData.Id);
                }
                if (_bolSettings.Any())
                {
                    foreach (var info in _bolSettings)
                    {
                        _bolEditViews.Add(new BillOfLadingEditViewModel(info.Id, ProfileData.Id));
                    }
                }

                // The copy gets a fresh profile id and settings id, with " Copy" appended to the
                // name, for example "Front Scale" becomes "Front Scale Copy". It is saved at once
                // so that the copied children have a parent to attach to.
                ProfileData = new ComputerProfileDataViewModel
                              {
                                  Id = Guid.NewGuid(),
                                  Name = string.Format("{0} Copy", ProfileData.Name),
                                  Description = ProfileData.Description
                              };
                // The settings record gets a new id and is linked to the new profile id before
                // Save. If validation fails in Save, nothing is saved and no children are copied.
                LocalComputerSettingsData.Id = Guid.NewGuid();
                LocalComputerSettingsData.SettingsId = ProfileData.Id;
                Save();
            }
            else
            {
                // Outside copy mode, the workstation list is refreshed, which can select a
                // workstation and start another profile load.
                GetAssignedWorkstations();
            }

            // A profile is treated as the workstation profile when its id matches the settings id
            // stored in this machine's registry.
            if (RegistryHelper.GetClientRegistrySettingsId() == ProfileData.Id)
                IsWorkstationProfile = true;

            // From here on, OCR list failures no longer show message boxes, because they are
            // guarded by !_dataLoaded.
            _dataLoaded = true;
            // Subscribers set in the constructor load the form categories and the check-printing
            // model. They need SettingsId, which only exists at this point.
            OnLocalComputerSettingsLoaded(this, new EventArgs());
        }

        /// <summary>
        /// A public delegate field rather than an event. The constructor attaches its two handlers
        /// before LoadData starts, so the field is not null when LoadDataImplementation invokes it.
        /// </summary>
        public EventHandler OnLocalComputerSettingsLoaded;

        /// <summary>
        /// Guid.Empty loads defaults with IsSaved false. That skips LoadDataImplementation, so the
        /// loaded event does not fire.
        /// </summary>
        private void LoadLocalComputerSettings()
        {
            if (ProfileData.Id == Guid.Empty)
            {
                LoadDefaults();
                IsSaved = false;
                return;
            }
            AsyncWorker.Execute(() => GetLocalComputerSettings(new GetLocalComputerSettingsRequest
                                                               {
                                                                   Id = ProfileData.Id
                                                               }),
                                response =>
                                {
                                    // On success the profile is mapped and IsSaved is set. On
                                    // failure nothing is mapped and the load chain stops at this
                                    // point.
                                    if (response.Success)
                                    {
                                        SetLocalComputerSettings(response);
                                    }
                                    else
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                                    }
                                }, this);
        }

        private static GetLocalComputerSettingsResponse GetLocalComputerSettings(GetLocalComputerSettingsRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.GetLocalComputerSettings(request)) as GetLocalComputerSettingsResponse;

            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<GetLocalComputerSettingsResponse>();

            return response;
        }

        private void SetLocalComputerSettings(GetLocalComputerSettingsResponse response)
        {
            LoadDataImplementation(response);
            IsSaved = true;
        }

        /// <summary>
        /// The new settings record is tied to the new profile id.
        /// </summary>
        private void LoadDefaults()
        {
            ProfileData = new ComputerProfileDataViewModel();
            LocalComputerSettingsData = new LocalComputerSettingsDataViewModel {SettingsId = ProfileData.Id};
        }

        /// <summary>
        /// An empty list is used if no printers can be listed, so bindings never get null.
        /// </summary>
        private void LoadPrinters(string machineName)
        {
            PrinterList = Helper.LoadPrinters(machineName);
            if (PrinterList == null)
                PrinterList = new ObservableCollection<PrinterInformation>();
        }

        /// <summary>
        /// Refreshes only the scale list after a scale editor closes. A failure shows a warning and
        /// keeps the old list, because clearing happens only in SetAttachedScalesList.
        /// </summary>
        private void LoadScales()
        {
            AsyncWorker.Execute(() => GetAttachedScalesList(new GetAttachedScalesListRequest
                                                            {
                                                                SettingsId = ProfileData.Id
                                                            }),
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        SetAttachedScalesList(response.AttachedScalesList);
                                    }
                                    else
                                    {
                                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                                    }
                                }, null);
        }

        private void MobileCamDirectoryLookup()
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.MobilePicturesDirectory = dialog.SelectedPath;
        }

        private void PathLookup()
        {
            // Only .EXE files are offered. The full path is stored for use and the file name for
            // display.
            var dialog = new OpenFileDialog {Filter = "Executable Program(*.EXE)|*.EXE"};
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.ViewerProgramPath = dialog.FileName;
            LocalComputerSettingsData.ViewerProgramPathDisplay = dialog.SafeFileName;
        }

        /// <summary>
        /// Blocks the save when any public property whose name contains "Printer" is null, or when
        /// any checking account has a null printer. An empty string still passes. A message is
        /// shown and the save is skipped.
        /// </summary>
        private void PrinterCheck()
        {
            // Reflection reads every public instance property whose name contains "Printer", so a
            // newly added printer property joins this check without further changes.
            if (LocalComputerSettingsData.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.Name.Contains("Printer"))
                .Any(info => info.GetValue(LocalComputerSettingsData, null) == null))
            {
                MessageBoxHelper.Show("Printer configuration is invalid for this workstation. Please check printers", "",
                                      MessageBoxButtons.OK, MessageBoxImages.Question);
                return;
            }

            if (CheckAccounts.Any(c => c.CheckReportPrinter == null))
            {
                MessageBoxHelper.Show("Checking Account Printer configuration is invalid for this workstation.", "",
                                      MessageBoxButtons.OK, MessageBoxImages.Question);
                return;
            }
            Save();
        }

        /// <summary>
        /// An enabled feature without a menu is an error when menus exist. For buying, when no buy
        /// menus exist at all, _createMenu is set instead of an error. _createMenu is reset at the
        /// start of each run.
        /// </summary>
        private void RunValidations()
        {
            // Errors is cleared first so that messages from an earlier attempt don't block this
            // save.
            Errors.Clear();
            _createMenu = false;
            // Example: buying is enabled, no buy menu is chosen and two buy menus exist, so an
            // error is added. In the same case with no buy menus, no error is added, _createMenu
            // is set and Save offers the menu designer.
            if (LocalComputerSettingsData.EnableScrapBuyFeature)
            {
                if (!LocalComputerSettingsData.BuyMenuId.HasValue)
                {
                    if (BuyMenuList.Any())
                    {
                        Errors.Add(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BuyButtonMenuValidationDescription).Text);
                    }
                }
            }
            if (LocalComputerSettingsData.EnableScrapBuyFeature)
            {
                if (!LocalComputerSettingsData.BuyMenuId.HasValue)
                {
                    if (!BuyMenuList.Any())
                    {
                        _createMenu = true;
                    }
                }
            }
            // Inventory only produces an error. With no inventory menus at all, validation passes.
            if (LocalComputerSettingsData.EnableInventoryFeature)
            {
                if (!LocalComputerSettingsData.InventoryMenuId.HasValue)
                {
                    if (InventoryMenuList.Any())
                    {
                        Errors.Add(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryValidationDescription).Text);
                    }
                }
            }
            if (LocalComputerSettingsData.EnableScrapBuyFeature)
            {
                if (!LocalComputerSettingsData.BuyMenuId.HasValue)
                {
                    if (!BuyMenuList.Any())
                    {
                        _createMenu = true;
                    }
                }
            }
        }

        private static CopyAttachedScalesResponse CopyAttachedScales(CopyAttachedScalesRequest request)
        {
            var response = new Classes.ServiceHelper().Call(service => service.CopyAttachedScales(request)) as CopyAttachedScalesResponse;
            if (response == null)
                response = Classes.ServiceHelper.PopulateNullResponse<CopyAttachedScalesResponse>();

            return response;
        }

        /// <summary>
        /// The server copies the scales from the source profile to the new one. _oldProfileDataId
        /// is set only in copy mode.
        /// </summary>
        private void SaveCopiedScales()
        {
            // Started from Save's success callback, after the new profile has been saved.
            AsyncWorker.Execute(() => CopyAttachedScales(new CopyAttachedScalesRequest
                                                         {
                                                             OldSettingsId = _oldProfileDataId,
                                                             NewSettingsId = ProfileData.Id,
                                                             User = FenlaRaPrincipal.CurrentUserName
                                                         }),
                                response =>
                                {
                                    if (!response.Success)
                                    {
                                        MessageBoxHelper.ShowError(response.FailureInformation, "");
                                    }
                                }, this, ModelStatus.Saving);
        }

        /// <summary>
        /// Printers are loaded for the selected workstation before the profile reload, so the
        /// printer choices match that machine.
        /// </summary>
        private void SelectedWorkstationChanged()
        {
            LoadPrinters(SelectedWorkstation);
            LoadLocalComputerSettings();
        }

        private void SelectSignatureDirectory()
        {
            var dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.SignaturePath = dialog.SelectedPath;
        }

        private void SelectUsbSignatureApplicationPath()
        {
            var dialog = new OpenFileDialog { Filter = "Executable Program(*.EXE)|*.EXE" };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.UsbSignatureApplicationPath = dialog.FileName;
            LocalComputerSettingsData.UsbSignatureApplicationPathDisplay = dialog.SafeFileName;
        }

        /// <summary>
        /// Enabled scales come first, then ordered by number. Disabled scales are drawn at half
        /// opacity with the disabled brush.
        /// </summary>
        private void SetAttachedScalesList(IEnumerable<AttachedScalesListInformation> attachedScalesListInformationList)
        {
            AttachedScaleList.Clear();

            // Example: scales 3 (enabled), 1 (disabled) and 2 (enabled) are listed as 2, 3, 1,
            // because false sorts before true and number breaks the tie.
            foreach (var scale in attachedScalesListInformationList.OrderBy(scale => scale.IsDisabled).ThenBy(scale => scale.ScaleNumber))
            {
                AttachedScaleList.Add(new AttachedScaleListDataViewModel
                                      {
                                          Id = scale.Id,
                                          ScaleId = scale.ScaleCode,
                                          ScaleNumber = scale.ScaleNumber,
                                          Make = scale.Make,
                                          Model = scale.Model,
                                          CommPort = scale.CommPort,
                                          ScaleName = scale.ScaleName,
                                          SettingsId = scale.SettingsId,
                                          IsDisabled = scale.IsDisabled,
                                          Opacity = scale.IsDisabled ? 0.50 : 1,
                                          TileBackgroundBrush = scale.IsDisabled ? GetBrushFromResource("CODE.Framework-Application-DisabledBrush1") : GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush"),
                                          StyleResource = scale.IsDisabled ? (Style) Application.Current.FindResource("InActiveText") : null
                                      });
            }
            // Recomputed on every refill, so an empty list after a reload turns ScalesExist off.
            ScaleData.ScalesExist = AttachedScaleList.Count != 0;
        }

        private void SetCheckingAccountShortList(IEnumerable<UserDefinedListInformation> checkingAccountShortList)
        {
            CheckAccounts.Clear();

            foreach (var checkingAccount in checkingAccountShortList)
            {
                // Each account gets a fresh client-side Id, while CheckAccountId keeps the service
                // id that LoadDataImplementation uses to match saved account printers.
                CheckAccounts.Add(new CheckAccountModel {Id = Guid.NewGuid(), CheckAccountId = checkingAccount.Id, Name = checkingAccount.CodeMast});
            }
        }

        /// <summary>
        /// One entry per camera group, named after the group. The camera settings are matched
        /// against these group names.
        /// </summary>
        private void SetJpeggerCameraList(IEnumerable<JpeggerCameraInformation> jpeggerCameraInformationList)
        {
            CameraList.Clear();

            foreach (var camera in jpeggerCameraInformationList)
            {
                // Each group's cameras are mapped with their names, device names, addresses and
                // login fields into client detail models.
                List<CameraDetailDataViewModel> cameraDetailList = camera.Cameras.Select(camera1 => new CameraDetailDataViewModel
                                                                                                    {
                                                                                                        CameraName = camera1.CameraName,
                                                                                                        DeviceName = camera1.DeviceName,
                                                                                                        IpAddress = camera1.IpAddress,
                                                                                                        Password = camera1.Password,
                                                                                                        Username = camera1.Username
                                                                                                    }).ToList();

                CameraList.Add(new CameraDataViewModel {CameraName = camera.GroupName, Cameras = cameraDetailList});
            }
        }

        private void UsbPathLookup()
        {
            var dialog = new OpenFileDialog { Filter = "Executable Program(*.EXE)|*.EXE" };
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            LocalComputerSettingsData.FingerprintScannerUsbCaptureProgramPath = dialog.FileName;
            LocalComputerSettingsData.FingerprintScannerUsbCaptureProgramPathDisplay = dialog.SafeFileName;
        }

        #endregion

        #region Variable, List & Object Declarations

        /// <summary>
        /// Set by the constructor and cleared after the first successful save. While it is true,
        /// Save also copies the source profile's children.
        /// </summary>
        private bool _copyProfile;
        /// <summary>
        /// Set when a scale is saved from the attach view. Nothing here sets it back to false.
        /// </summary>
        private bool _promptOnClose;
        /// <summary>
        /// Set by GetForms before the report picker opens, and read by GetFormClosed to choose
        /// which settings field receives the report.
        /// </summary>
        public FormIdentifier SelectedForm;
        /// <summary>
        /// Set by the copy-mode lookups and read both in LoadDataImplementation and in Save. The
        /// shipping flag below works the same way.
        /// </summary>
        private bool _buyTicketSettingsExist;
        private ScrapBuyEditViewModel _buyTicketView;
        private string _cameraSpecs;
        /// <summary>
        /// Set by RunValidations when buying is enabled, no buy menu is chosen and none exist. Save
        /// then offers the menu designer instead of saving.
        /// </summary>
        private bool _createMenu;
        /// <summary>
        /// False until the first LoadDataImplementation finishes. OCR list errors show message
        /// boxes only while it is false.
        /// </summary>
        private bool _dataLoaded;
        /// <summary>
        /// The source profile id, kept in copy mode for SaveCopiedScales.
        /// </summary>
        private Guid _oldProfileDataId;
        private bool _shipTicketSettingsExist;
        private ShippingEditViewModel _shipTicketView;
        /// <summary>
        /// Category entries for the selected category. While it is null, FormTypeFilter hides every
        /// form type.
        /// </summary>
        private List<FormCategoryParameterViewModel> _types;
        /// <summary>
        /// Saved form settings from the last LoadPrintData, and null until then.
        /// </summary>
        private List<FormSettingsInformation> _settings;

        /// <summary>
        /// The scanner is initialized when the view model is built. Its result decides whether the
        /// OCR actions are available.
        /// </summary>
        private ScannerUtility.Scanner _scan = new ScannerUtility.Scanner(new ScannerUtility.ScannerInitializationRequest());

        #endregion
    }
}
