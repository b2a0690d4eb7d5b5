/*
 * Exports commodity, tier and inventory pricing from the back-office service into Excel workbooks,
 * and reads edited workbooks back so they can be saved. An export action calls the service
 * synchronously and fills one of the three price lists. That list becomes a DataTable built from
 * its element type's public properties, and Excel writes the table through COM to a path picked in
 * a save dialog. An import reads the first worksheet of a chosen file with ExcelDataReader,
 * rebuilds the matching list by header name, and makes that list's grid visible. Grid visibility
 * enables the Save buttons, which ask for confirmation and then send the list back asynchronously.
 * The licence and role flags, read once during construction, decide which actions exist and
 * whether loads and imports are limited to the current yard.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Spreadsheet;
using ExcelDataReader;
using Microsoft.Office.Interop.Excel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using Application = Microsoft.Office.Interop.Excel.Application;
using Colors = System.Windows.Media.Colors;
using PropertyDescriptor = System.ComponentModel.PropertyDescriptor;
using YardListInformation = FenlaRa.Service.Contracts.BackOffice.YardListInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData
{
    /// <summary>
    /// One instance holds both pickers, all three price lists and every action. Each picker load
    /// and each import therefore collapses the panels and grids of the other areas before showing
    /// its own.
    /// </summary>
    public class PricingListExportImportViewModel : StandardViewModel
    {
        #region Private fields

        /// <summary>
        /// Set only by LoadModuleLicense. When false, each load request that takes a yard carries
        /// YardOptions.YardId, and imported rows whose YardId differs are dropped. When true, those
        /// requests carry a null yard id or an empty yard list instead.
        /// </summary>
        private bool _multiyardAccess;
        private bool _canExportImportCommodityPricing;
        /// <summary>
        /// Governs the inventory export, the inventory import and the inventory Save button
        /// together. The commodity flag above governs the commodity, scale and tier actions.
        /// Neither flag changes after the constructor.
        /// </summary>
        private bool _canExportInventoryPricing;
        /// <summary>
        /// Replaced by a new CollectionViewSource over PriceList after each successful price-list
        /// load, rather than refreshed.
        /// </summary>
        private CollectionViewSource _priceListView;
        /// <summary>
        /// Backing field for the picked price list. The public setter re-evaluates every action's
        /// enable check whenever it changes.
        /// </summary>
        private PriceListViewModel _selectedPriceList;
        private CollectionViewSource _commodityListView;
        /// <summary>
        /// Icon brush attached to parent commodities when the commodity list loads.
        /// </summary>
        public Brush ParentImageBrush;
        /// <summary>
        /// Backing field for the picked commodity, handled the same way as the price-list
        /// selection.
        /// </summary>
        private CommodityListDataViewModel _selectedCommodityList;
        /// <summary>
        /// These three lists are plain List&lt;T&gt;, which raises no collection-change
        /// notification. Exports clear and refill them in place, and the UI is not told about that.
        /// Imports assign a new list through the property, and that setter does notify.
        /// </summary>
        private List<ExportImportCommodityPriceDataViewModel> _commodityPriceList;
        private List<ExportImportInventoryPriceDataViewModel> _inventoryPriceList;
        private List<ExportImportCommodityTierPriceDataViewModel> _commodityTierPriceList;
        private Visibility _commodityPriceActionsVisible = Visibility.Collapsed;
        private Visibility _inventoryPriceActionsVisible = Visibility.Collapsed;
        /// <summary>
        /// Each of the five visibilities below shows one picker panel or one imported grid. Every
        /// path that makes one of them Visible first collapses the other four, so at most one is
        /// shown at a time.
        /// </summary>
        private Visibility _isCommodityForOnePriceVisible;
        private Visibility _isPriceListForOneCommodityVisible;
        /// <summary>
        /// Becomes Visible only after a commodity-price import succeeds. The commodity Save
        /// button's enable check compares this value with Visible.
        /// </summary>
        private Visibility _isCommodityPriceListVisible;
        private Visibility _isInventoryPriceListVisible;
        /// <summary>
        /// Becomes Visible only after a tier import succeeds. It enables the tier Save button,
        /// which calls Save with its tier flag set.
        /// </summary>
        private Visibility _isCommodityTierPriceListVisible;
        /// <summary>
        /// Holds the short file name of the last successful import. Nothing here clears it, so it
        /// keeps showing after a save, an export or a failed import.
        /// </summary>
        private string _importedFile;
        /// <summary>
        /// Exports and imports append messages here, and ErrorMessage only reads them. The log
        /// lives only as long as this view model.
        /// </summary>
        private List<string> _errorString = new List<string>();
        #endregion

        #region Constructor

        /// <summary>
        /// The licence and roles must be loaded before InitializeComponents and LoadActions,
        /// because both read the flags those calls set.
        /// </summary>
        public PricingListExportImportViewModel()
        {
            // Fetched once here and shared by reference with every parent commodity that
            // LoadCommodities builds.
            ParentImageBrush = GetBrushFromResource("ParentCommodity");

            LoadModuleLicense();
            LoadRolePermissions();

            // Creates the collections and lists that the action delegates later clear and fill,
            // and sets the action-group visibilities from the role flags.
            InitializeComponents();
            LoadActions();

            // Close is added for every role, after the permission-dependent actions.
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        #endregion

        #region Public Properties - Actions
        /// <summary>
        /// These are auto-properties and raise no change notification, so they hold their final
        /// values once the constructor returns. LoadActions assigns the menu actions among them
        /// according to the role flags.
        /// </summary>
        public ViewAction AllCommoditiesAndLists { get; set; }
        public ViewAction CommoditiesForOnePriceList { get; set; }
        public ViewAction PriceListForOneCommodityList { get; set; }
        public ViewAction CommodityByScalePriceList { get; set; }
        public ViewAction InventoryByPriceList { get; set; }
        public ViewAction CommodityByTierPriceList { get; set; }
        public ViewAction RunCommodityForOnePriceReport { get; set; }
        public ViewAction RunPriceListForOneCommodityReport { get; set; }
        public ViewAction ImportExcelSheetAction { get; set; }
        public ViewAction ImportInventoryExcelSheetAction { get; set; }
        public ViewAction ImportTierPricingExcelAction { get; set; }
        public ViewAction ViewImportExportLogAction { get; set; }
        public ViewAction ClearErrorLogAction { get; set; }
        #endregion

        #region Public Properties
        /// <summary>
        /// The setter notifies, so a bound picker picks up each newly created view.
        /// </summary>
        public CollectionViewSource PriceListView
        {
            get { return _priceListView; }
            set
            {
                _priceListView = value;
                NotifyChanged("PriceListView");
            }
        }
        /// <summary>
        /// Created once in InitializeComponents, then cleared and refilled in place. Each view
        /// built over it therefore wraps this same instance.
        /// </summary>
        public ObservableCollection<PriceListViewModel> PriceList { get; set; }
        /// <summary>
        /// Any assignment, including null from RefreshView, calls InvalidateAllActions before
        /// announcing the change. This lets the Run report button that needs a price list re-check
        /// its enable state.
        /// </summary>
        public PriceListViewModel SelectedPriceList
        {
            get { return _selectedPriceList; }
            set
            {
                _selectedPriceList = value;
                InvalidateAllActions();
                NotifyChanged("SelectedPriceList");
            }
        }
        /// <summary>
        /// Rebuilt after each successful commodity load, like PriceListView.
        /// </summary>
        public CollectionViewSource CommodityListView
        {
            get { return _commodityListView; }
            set
            {
                _commodityListView = value;
                NotifyChanged("CommodityListView");
            }
        }
        /// <summary>
        /// De-duplicated by Id while LoadCommodities fills it, so each commodity appears once in
        /// the picker.
        /// </summary>
        public ObservableCollection<CommodityListDataViewModel> CommodityList { get; set; }
        /// <summary>
        /// As with SelectedPriceList, a change re-evaluates all actions. The commodity Run report
        /// button needs a non-null value here.
        /// </summary>
        public CommodityListDataViewModel SelectedCommodityList
        {
            get { return _selectedCommodityList; }
            set
            {
                _selectedCommodityList = value;
                InvalidateAllActions();
                NotifyChanged("SelectedCommodityList");
            }
        }
        /// <summary>
        /// Filled in place by the all-lists, per-list, per-commodity and scale exports, and
        /// replaced as a whole by ImportExcel. SaveImport sends whatever it holds at that moment.
        /// </summary>
        public List<ExportImportCommodityPriceDataViewModel> CommodityPriceList
        {
            get { return _commodityPriceList; }
            set
            {
                _commodityPriceList = value;
                NotifyChanged("CommodityPriceList");
            }
        }
        /// <summary>
        /// Filled in place by GetInventoryByPrice, replaced by ImportExcelForInventory, and cleared
        /// in place by RefreshView.
        /// </summary>
        public List<ExportImportInventoryPriceDataViewModel> InventoryPriceList
        {
            get { return _inventoryPriceList; }
            set
            {
                _inventoryPriceList = value;
                NotifyChanged("InventoryPriceList");
            }
        }
        /// <summary>
        /// The tier export and the tier import both write this list. A tier export run after a tier
        /// import replaces the imported rows in place, and leaves the tier grid's visibility as it
        /// was.
        /// </summary>
        public List<ExportImportCommodityTierPriceDataViewModel> CommodityTierPriceList
        {
            get { return _commodityTierPriceList; }
            set
            {
                _commodityTierPriceList = value;
                NotifyChanged("CommodityTierPriceList");
            }
        }
        public Visibility CommodityPriceActionsVisible
        {
            get { return _commodityPriceActionsVisible; }
            set
            {
                _commodityPriceActionsVisible = value;
                NotifyChanged("CommodityPriceActionsVisible");
            }
        }
        public Visibility InventoryPriceActionsVisible
        {
            get { return _inventoryPriceActionsVisible; }
            set
            {
                _inventoryPriceActionsVisible = value;
                NotifyChanged("InventoryPriceActionsVisible");
            }
        }
        /// <summary>
        /// Shows the price-list picker. Only LoadPricesList makes it Visible.
        /// </summary>
        public Visibility IsCommodityForOnePriceVisible
        {
            get { return _isCommodityForOnePriceVisible; }
            set
            {
                _isCommodityForOnePriceVisible = value;
                NotifyChanged("IsCommodityForOnePriceVisible");
            }
        }
        /// <summary>
        /// Shows the commodity picker. Only LoadCommodities makes it Visible.
        /// </summary>
        public Visibility IsPriceListForOneCommodityVisible
        {
            get { return _isPriceListForOneCommodityVisible; }
            set
            {
                _isPriceListForOneCommodityVisible = value;
                NotifyChanged("IsPriceListForOneCommodityVisible");
            }
        }
        /// <summary>
        /// Unlike the two picker setters, the three grid setters call InvalidateAllActions, because
        /// the Save buttons' enable checks compare these values with Visible.
        /// </summary>
        public Visibility IsCommodityPriceListVisible
        {
            get { return _isCommodityPriceListVisible; }
            set
            {
                _isCommodityPriceListVisible = value;
                InvalidateAllActions();
                NotifyChanged("IsCommodityPriceListVisible");
            }
        }
        public Visibility IsInventoryPriceListVisible
        {
            get { return _isInventoryPriceListVisible; }
            set
            {
                _isInventoryPriceListVisible = value;
                InvalidateAllActions();
                NotifyChanged("IsInventoryPriceListVisible");
            }
        }
        public Visibility IsCommodityTierPriceListVisible
        {
            get { return _isCommodityTierPriceListVisible; }
            set
            {
                _isCommodityTierPriceListVisible = value;
                InvalidateAllActions();
                NotifyChanged("IsCommodityTierPriceListVisible");
            }
        }

        /// <summary>
        /// Label text is looked up through Helper each time it is read. None of these read-only
        /// label properties raises change notification.
        /// </summary>
        public string ImportedFileDisplay { get { return Helper.GetTextOptionsText(TextBindingName.ImportedFile); } }
        /// <summary>
        /// Assigned by each import just before its grid is switched on.
        /// </summary>
        public string ImportedFile
        {
            get { return _importedFile; }
            set
            {
                _importedFile = value;
                NotifyChanged("ImportedFile");
            }
        }

        #region displays columns

        /// <summary>
        /// The view title and column captions, each looked up by its TextBindingName when read.
        /// </summary>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.PricingListExportImport); } }
        public string CodeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Code); } }
        public string DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }
        public string PriceListDisplay { get { return Helper.GetTextOptionsText(TextBindingName.PriceList); } }
        public string PriceDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Price); } }
        public string UnitOfMeasureAbbreviationDisplay { get { return Helper.GetTextOptionsText(TextBindingName.UnitOfMeasureAbbreviation); } }
        public string StartDateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.StartDate); } }
        public string EndDateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.EndDate); } }
        public string MaxPriceDisplay { get { return Helper.GetTextOptionsText(TextBindingName.MaxPrice); } }
        public string MinPriceDisplay { get { return Helper.GetTextOptionsText(TextBindingName.MinPrice); } }
        public string YardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Yard); } }
        public string ThresholdWeightDisplay { get { return Helper.GetTextOptionsText(TextBindingName.ThresholdWeight); } }
        #endregion

        #region Disclaimer display
        /// <summary>
        /// Set once to white in InitializeComponents. Because it is an auto-property, a later
        /// assignment would not notify the view.
        /// </summary>
        public SolidColorBrush DisclaimerBrush { get; set; }
        public string ImportPricesDisclaimer { get { return Helper.GetTextOptionsText(TextBindingName.ImportPricesDisclaimer); } }
        #endregion
        #endregion

        #region Private Methods

        private void LoadModuleLicense()
        {
            // Without a licensed multi-yard module, every load and import is limited to
            // YardOptions.YardId.
            LicenseModuleInformation moduleLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultipleYardsManagement);
            // An entry that exists but has HasLicense false counts the same as having no entry for
            // the module.
            if (moduleLicense == null || !moduleLicense.HasLicense)
            {
                _multiyardAccess = false;
                return;
            }

            _multiyardAccess = true;
        }
        /// <summary>
        /// A role that is missing from the results leaves its flag false, so the related actions
        /// are never created.
        /// </summary>
        private void LoadRolePermissions()
        {
            // Only these two roles are requested, and the switch below handles exactly these two.
            var roleIds = new List<int>
            {
                (int) RoleType.Export_And_Import_Purchase_Price,
                (int) RoleType.Export_And_Import_Inventory_Price
            };

            IEnumerable<RolePermissionInformation> results = Helper.LoadRolesPermissions(roleIds);
            foreach (RolePermissionInformation result in results)
            {
                // If the results carry the same role twice, the later entry wins, because each
                // case overwrites its flag. Role ids other than these two fall through with no
                // effect.
                switch ((RoleType)result.RoleIdentifier)
                {
                    case RoleType.Export_And_Import_Purchase_Price:
                        _canExportImportCommodityPricing = result.RolePermission;
                        break;
                    case RoleType.Export_And_Import_Inventory_Price:
                        _canExportInventoryPricing = result.RolePermission;
                        break;
                }
            }
        }
        
        private void InitializeComponents()
        {
            DisclaimerBrush = new SolidColorBrush(Colors.White);
            CommodityList = new ObservableCollection<CommodityListDataViewModel>();
            PriceList = new ObservableCollection<PriceListViewModel>();
            // Creating the lists here means the Clear calls that start each export never meet a
            // null list.
            CommodityPriceList = new List<ExportImportCommodityPriceDataViewModel>();
            InventoryPriceList = new List<ExportImportInventoryPriceDataViewModel>();
            CommodityTierPriceList = new List<ExportImportCommodityTierPriceDataViewModel>();
            // Both action groups start collapsed and are shown only for roles that were granted.
            if(_canExportImportCommodityPricing)CommodityPriceActionsVisible = Visibility.Visible;
            if(_canExportInventoryPricing)InventoryPriceActionsVisible = Visibility.Visible;
            // Each grid setter calls InvalidateAllActions here, before LoadActions has added any
            // action.
            IsCommodityForOnePriceVisible = Visibility.Collapsed;
            IsPriceListForOneCommodityVisible = Visibility.Collapsed;
            IsCommodityPriceListVisible = Visibility.Collapsed;
            IsCommodityTierPriceListVisible = Visibility.Collapsed;
            IsInventoryPriceListVisible = Visibility.Collapsed;
        }
        private void LoadActions()
        {
            // The two Run report buttons share a label and icon. They differ only in their
            // delegates and enable checks: one needs a selected price list, the other a selected
            // commodity.
            if (_canExportImportCommodityPricing)
            {
                // The enable checks read the selections and grid visibilities. Their setters call
                // InvalidateAllActions so these buttons re-evaluate.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.RunReport), false, (a, o) => GetCommoditiesForOnePriceList(), (a, o) => SelectedPriceList != null, brushResourceKey: "CODE.Framework-Icon-Save"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.RunReport), false, (a, o) => GetPriceListByCommodity(), (a, o) => SelectedCommodityList != null, brushResourceKey: "CODE.Framework-Icon-Save"));
                // All three Save buttons call the same Save method. Only the tier button passes
                // true, and Save checks inventory-grid visibility before it looks at that flag.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => { Save(); }, (a, o) => IsCommodityPriceListVisible == Visibility.Visible, brushResourceKey: "CODE.Framework-Icon-Save"));
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(true), (a, o) => IsCommodityTierPriceListVisible == Visibility.Visible, brushResourceKey: "CODE.Framework-Icon-Save"));
                // These menu actions stay null when the role is missing, so bindings to them must
                // tolerate null.
                AllCommoditiesAndLists = new ViewAction("All existing lists and commodities - price lists only", false, (a, o) => GetAllCommoditiesAndLists());
                CommoditiesForOnePriceList = new ViewAction("All Commodities for one Price List", false, (a, o) => LoadPricesList());
                PriceListForOneCommodityList = new ViewAction("All Price Lists for one Commodity", false, (a, o) => LoadCommodities());
                CommodityByScalePriceList = new ViewAction("All Commodities - Scale Prices only", false, (a, o) => GetCommoditiesByScalePriceList());
                CommodityByTierPriceList = new ViewAction("Commodities - Tier Pricing only", false, (a, o) => GetCommoditiesByTierPriceList());
                // Both commodity imports go through FileLookup, which calls the tier reader when
                // its flag is true.
                ImportExcelSheetAction = new ViewAction("Import a CommodityExcel Sheet", false, (a, o) => FileLookup());
                ImportTierPricingExcelAction = new ViewAction("Import a Tier Pricing Excel Sheet", false, (a, o) => FileLookup(true));
            }
            if (_canExportInventoryPricing)
            {
                // The inventory save is enabled only while the imported inventory grid is visible.
                Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => { Save(); }, (a, o) => IsInventoryPriceListVisible == Visibility.Visible, brushResourceKey: "CODE.Framework-Icon-Save"));
                InventoryByPriceList = new ViewAction("All Inventory - Prices only", false, (a, o) => GetInventoryByPrice());
                ImportInventoryExcelSheetAction = new ViewAction("Import an Inventory Excel Sheet", false, (a, o) => FileLookupInventory());
            }
            // Both log actions are created for every role, with no permission check.
            ViewImportExportLogAction = new ViewAction("View Import/Export Error Log", false, (a, o) => ErrorMessage());
            ClearErrorLogAction = new ViewAction("Clear Error Log", false, (a, o) => MessageBoxHelper.Show("Clear Error Log in progress"));
        }
        private void ErrorMessage()
        {
            // Joins the entries with CRLF. An empty log shows an empty message box.
            string messages = _errorString.Aggregate(string.Empty, (current, err) => current + err + "\r\n");
            // For a log holding a and b, the message reads a, CRLF, b, CRLF, so the last entry is
            // followed by a line break too.
            MessageBoxHelper.Show(messages);
        }
        
        // Populate price list
        private static GetSpecialPriceListResponse GetSpecialPriceList(GetSpecialPriceListRequest request)
        {
            // Each service wrapper in this class builds a new ServiceHelper per call and keeps no
            // state between calls.
            var serviceHelper = new ServiceHelper();
            // A null or mistyped service result is replaced by a populated failure response, so
            // callers can always test Success.
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetSpecialPriceList(request)) as GetSpecialPriceListResponse ?? ServiceHelper.PopulateNullResponse<GetSpecialPriceListResponse>();
            return response;
        }
        /// <summary>
        /// Opens the price-list picker. It clears both picker collections and switches the panels
        /// before the request goes out, so the picker shows empty until the response fills it.
        /// </summary>
        private void LoadPricesList()
        {
            PriceList.Clear();
            CommodityList.Clear();
            IsPriceListForOneCommodityVisible = Visibility.Collapsed;
            IsCommodityPriceListVisible = Visibility.Collapsed;
            IsCommodityTierPriceListVisible = Visibility.Collapsed;
            IsInventoryPriceListVisible = Visibility.Collapsed;
            IsCommodityForOnePriceVisible = Visibility.Visible;
            // This load runs in the background, unlike the export loads, which call the service on
            // the UI thread.
            AsyncWorker.Execute(() =>
                {
                    // With the multi-yard licence the yard id is left null. Otherwise the request
                    // names the current yard.
                    var request = new GetSpecialPriceListRequest
                        {
                            YardId = _multiyardAccess ? null : YardOptions.YardId,
                        }; return GetSpecialPriceList(request);
                },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        // PriceList is refilled only on success. On failure it
                                        // stays empty after the Clear above.
                                        foreach (var info in response.PriceList)
                                        {
                                            var priceList = new PriceListViewModel();
                                            Mapper.Map(info, priceList);
                                            PriceList.Add(priceList);
                                        }
                                        // A new view source is assigned after the loop, and its
                                        // setter notifies so the picker binds to the filled
                                        // collection.
                                        PriceListView = new CollectionViewSource { Source = PriceList };
                                    }
                                    else
                                        MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this);
        }

        // Populate Commodities
        private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();
            return response;
        }
        /// <summary>
        /// Opens the commodity picker. It mirrors LoadPricesList but clears and shows the other
        /// picker.
        /// </summary>
        private void LoadCommodities()
        {
            CommodityList.Clear();
            PriceList.Clear();
            IsInventoryPriceListVisible = Visibility.Collapsed;
            IsCommodityPriceListVisible = Visibility.Collapsed;
            IsCommodityTierPriceListVisible = Visibility.Collapsed;
            IsCommodityForOnePriceVisible = Visibility.Collapsed;
            IsPriceListForOneCommodityVisible = Visibility.Visible;
            AsyncWorker.Execute(() =>
            {
                // Here the yard filter is a list: empty with the multi-yard licence, otherwise a
                // single entry for the current yard.
                var request = new GetCommodityListRequest
                {
                    YardList = _multiyardAccess ? new List<YardListInformation>() : new List<YardListInformation> { new YardListInformation { Id = YardOptions.YardId } }
                }; return GetCommodityList(request);
            },
                                response =>
                                {
                                    if (response.Success)
                                    {
                                        foreach (var info in response.CommodityList)
                                        {
                                            var commodity = new CommodityListDataViewModel();
                                            // Entries that fail to map are skipped.
                                            if (!Mapper.Map(info, commodity)) continue;

                                            // The yard shown on the tile comes from the entry's
                                            // Name.
                                            commodity.Yard = info.Name;
                                            // BrushConverter throws on a colour string it cannot
                                            // parse, and nothing here catches that.
                                            commodity.Foreground = (SolidColorBrush)new BrushConverter().ConvertFromString(info.ForegroundColor);
                                            // Both brush conversions run before the duplicate
                                            // check. An entry that is later dropped as a duplicate
                                            // still needs parseable colour strings.
                                            commodity.TileBackgroundBrush = (SolidColorBrush)new BrushConverter().ConvertFromString(info.BackgroundColor);
                                            // Only parent items get the shared ParentImageBrush.
                                            // Other entries keep whatever ParentImage the mapping
                                            // gave them.
                                            if (info.IsParentItem) commodity.ParentImage = ParentImageBrush;
                                            // A commodity can appear more than once in the
                                            // response; only the first entry with a given Id is
                                            // kept.
                                            var match = CommodityList.FirstOrDefault(c => c.Id == commodity.Id);
                                            // The lookup scans the whole collection for each
                                            // entry. For entries with Ids A, B, A, the collection
                                            // ends up holding A and B, and A is the one built from
                                            // the first entry.
                                            if (match == null) CommodityList.Add(commodity);
                                        }
                                        CommodityListView = new CollectionViewSource { Source = CommodityList };
                                    }
                                    else MessageBoxHelper.ShowError(response.FailureInformation);
                                }, this);
        }

        // Load prices and commodities
        private static GetAllCommoditiesAndPriceResponse GetAllCommoditiesAndPrice(GetAllCommoditiesAndPriceRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetAllCommoditiesAndPrice(request)) as GetAllCommoditiesAndPriceResponse ?? ServiceHelper.PopulateNullResponse<GetAllCommoditiesAndPriceResponse>();
            return response;
        }
        /// <summary>
        /// Runs on the calling thread: the service call, the list fill and the save dialog all
        /// happen before the action returns.
        /// </summary>
        private void GetAllCommoditiesAndLists()
        {
            // The list is cleared in place first, so a failed call leaves it empty and no file is
            // written.
            CommodityPriceList.Clear();
            var request = new GetAllCommoditiesAndPriceRequest {YardId = _multiyardAccess ? null : YardOptions.YardId};
            var response = GetAllCommoditiesAndPrice(request);
            if (response.Success)
            {
                foreach (var info in response.AllCommoditiesAndPrice)
                {
                    var exportImportCommodity = new ExportImportCommodityPriceDataViewModel();
                    Mapper.Map(info, exportImportCommodity);
                    // A commodity without a price list is exported as "Scale" with an empty Guid.
                    // The importer turns that Guid back into null.
                    if (exportImportCommodity.PriceList == null || !exportImportCommodity.PriceListValueId.HasValue)
                    {
                        exportImportCommodity.PriceList = "Scale";
                        exportImportCommodity.PriceListValueId = Guid.Empty;
                    }
                    CommodityPriceList.Add(exportImportCommodity);
                }
                // The save dialog opens only after a successful call. Unlike the per-list and
                // per-commodity exports, this one leaves the selections and grids as they were.
                SavePricingListToCsvFile();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        // Get commodities with price
        private static GetCommoditiesForOnePriceListResponse GetCommoditiesForOnePriceList(GetCommoditiesForOnePriceListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCommoditiesForOnePriceList(request)) as GetCommoditiesForOnePriceListResponse ?? ServiceHelper.PopulateNullResponse<GetCommoditiesForOnePriceListResponse>();
            return response;
        }
        /// <summary>
        /// This parameterless overload is the one the Run report action calls. The static method of
        /// the same name wraps the service.
        /// </summary>
        private void GetCommoditiesForOnePriceList()
        {
            CommodityPriceList.Clear();
            if (SelectedPriceList != null)
            {
                // The request carries only the price list id, with no yard filter.
                var request = new GetCommoditiesForOnePriceListRequest { PriceListId = SelectedPriceList.Id };
                var response = GetCommoditiesForOnePriceList(request);
                if (response.Success)
                {
                    foreach (var info in response.CommoditiesForOnePriceList)
                    {
                        var exportImportCommodity = new ExportImportCommodityPriceDataViewModel();
                        Mapper.Map(info, exportImportCommodity);
                        CommodityPriceList.Add(exportImportCommodity);
                    }
                    SavePricingListToCsvFile();
                    // RefreshView then clears CommodityPriceList and both selections, which
                    // disables the Run buttons again. The workbook has already been written from
                    // the DataTable by then.
                    RefreshView();
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }
            else
            {
                // Reached only if the selection is cleared after the enable check has passed.
                MessageBoxHelper.Show("Please a select a Price List before running the report", "No Price List Selected", MessageBoxButtons.OK, MessageBoxImages.Stop);
            }
        }

        // Get price list by commodity
        private static GetPriceListForOneCommodityResponse GetPriceListForOneCommodity(GetPriceListForOneCommodityRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetPriceListForOneCommodity(request)) as GetPriceListForOneCommodityResponse ?? ServiceHelper.PopulateNullResponse<GetPriceListForOneCommodityResponse>();
            return response;
        }
        /// <summary>
        /// Exports the price entries returned for the selected commodity, then resets the view the
        /// same way the per-list export does.
        /// </summary>
        private void GetPriceListByCommodity()
        {
            CommodityPriceList.Clear();
            // Assumes a selected commodity, which the action's enable check requires.
            var request = new GetPriceListForOneCommodityRequest { CommodityId = SelectedCommodityList.Id };
            var response = GetPriceListForOneCommodity(request);
            if (response.Success)
            {
                foreach (var info in response.PriceListForOneCommodity)
                {
                    var exportImportCommodity = new ExportImportCommodityPriceDataViewModel();
                    Mapper.Map(info, exportImportCommodity);
                    if (exportImportCommodity.PriceList == null || !exportImportCommodity.PriceListValueId.HasValue)
                    {
                        // Same fallback as the all-lists export, but labelled with the localized
                        // default-price text instead of "Scale".
                        exportImportCommodity.PriceList = Helper.GetTextOptionsText(TextBindingName.DefaultPrice);
                        exportImportCommodity.PriceListValueId = Guid.Empty;
                    }
                    CommodityPriceList.Add(exportImportCommodity);
                }
                SavePricingListToCsvFile();
                RefreshView();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        //Get commodities with scale price
        private static GetCommoditiesForScalePriceOnlyResponse GetCommoditiesForScalePriceOnly(GetCommoditiesForScalePriceOnlyRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCommoditiesForScalePriceOnly(request)) as GetCommoditiesForScalePriceOnlyResponse ?? ServiceHelper.PopulateNullResponse<GetCommoditiesForScalePriceOnlyResponse>();
            return response;
        }
        /// <summary>
        /// Exports scale prices only. Rows are written as mapped, with no fallback label and no
        /// view reset.
        /// </summary>
        private void GetCommoditiesByScalePriceList()
        {
            CommodityPriceList.Clear();
            var request = new GetCommoditiesForScalePriceOnlyRequest { YardId = _multiyardAccess ? null : YardOptions.YardId };
            var response = GetCommoditiesForScalePriceOnly(request);
            if (response.Success)
            {
                foreach (var info in response.CommoditiesForScalePrice)
                {
                    var exportImportCommodity = new ExportImportCommodityPriceDataViewModel();
                    Mapper.Map(info, exportImportCommodity);
                    CommodityPriceList.Add(exportImportCommodity);
                }
                SavePricingListToCsvFile();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        // Get commodities with tier pricing
        private static GetCommoditiesForTierPriceResponse GetCommoditiesForTierPrice(GetCommoditiesForTierPriceRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetCommoditiesForTierPrice(request)) as GetCommoditiesForTierPriceResponse ?? ServiceHelper.PopulateNullResponse<GetCommoditiesForTierPriceResponse>();
            return response;
        }
        /// <summary>
        /// Tier rows use their own list and export overload, so CommodityPriceList is untouched.
        /// </summary>
        private void GetCommoditiesByTierPriceList()
        {
            CommodityTierPriceList.Clear();
            var request = new GetCommoditiesForTierPriceRequest { YardId = _multiyardAccess ? null : YardOptions.YardId };
            var response = GetCommoditiesForTierPrice(request);
            if (response.Success)
            {
                foreach (var info in response.CommoditiesForTierPrice)
                {
                    var exportImportCommodity = new ExportImportCommodityTierPriceDataViewModel();
                    Mapper.Map(info, exportImportCommodity);
                    CommodityTierPriceList.Add(exportImportCommodity);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            // Runs even when the service call failed, and in that case exports a sheet holding
            // only the header row.
            SavePricingListToCsvFile(CommodityTierPriceList);
        }

        // Get Inventory Prices
        private static GetInventoryForPriceOnlyResponse GetInventoryForPriceOnly(GetInventoryForPriceOnlyRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.GetInventoryForPriceOnly(request)) as GetInventoryForPriceOnlyResponse ?? ServiceHelper.PopulateNullResponse<GetInventoryForPriceOnlyResponse>();
            return response;
        }
        /// <summary>
        /// Inventory export. It writes InventoryPriceList and passes the inventory flag so the save
        /// dialog gets its own title.
        /// </summary>
        private void GetInventoryByPrice()
        {
            InventoryPriceList.Clear();
            var request = new GetInventoryForPriceOnlyRequest { YardId = _multiyardAccess ? null : YardOptions.YardId };
            var response = GetInventoryForPriceOnly(request);
            if (response.Success)
            {
                foreach (var info in response.InventoryPriceList)
                {
                    var exportImportInventoryPrice = new ExportImportInventoryPriceDataViewModel();
                    Mapper.Map(info, exportImportInventoryPrice);
                    InventoryPriceList.Add(exportImportInventoryPrice);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            // As with the tier export, a failed call still produces a header-only inventory sheet.
            SaveInventoryPricingToCsvFile();
        }

        // Create Excel sheet
        private void SavePricingListToCsvFile(object commodityTierPriceList)
        {
            // The "as" cast yields null for any other list type. ToDataTable then throws on the
            // null list, and the catch logs the error.
            var tierPriceList = commodityTierPriceList as List<ExportImportCommodityTierPriceDataViewModel>;
            // ToDataTable reads the tier view model's properties, so the tier sheet headers are
            // those property names, which ImportExcelForTier later looks up. This overload reports
            // success with Controller.Notification, while the other two exports use
            // StatusMessageHelper.
            try
            {
                var table = ToDataTable(tierPriceList);

                // The table is built before the dialog opens. A cancelled dialog returns without
                // writing a file and without any message.
                var dialog = LoadSaveFileDialogForReport();
                if (dialog == null)
                {
                    return;
                }
                ExportToExcel(table, dialog.FileName);
                // The localized success text has its <br> tag replaced by a line break and its
                // <filename> tag replaced by the chosen path. A template of Saved<br><filename>
                // with a path ending in prices.xls shows two lines, the second being that path.
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ReportCreationSuccess).Replace("<br>", Environment.NewLine)
                                                                                         .Replace("<filename>", dialog.FileName));
            }
            catch (Exception ex)
            {
                // Only the exception message is logged, without its type or stack trace. The user
                // sees just the generic failure notice.
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ReportCreationFailed));
            }
        }
        /// <summary>
        /// Exports CommodityPriceList, the one list shared by the all-lists, per-list,
        /// per-commodity and scale exports.
        /// </summary>
        private void SavePricingListToCsvFile()
        {
            try
            {
                var table = ToDataTable(CommodityPriceList);

                var dialog = LoadSaveFileDialogForReport();
                if (dialog == null)
                {
                    return;
                }
                ExportToExcel(table, dialog.FileName);
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ReportCreationSuccess).Replace("<br>", Environment.NewLine)
                                                                                          .Replace("<filename>", dialog.FileName));
            }
            catch (Exception ex)
            {
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ReportCreationFailed));
            }
        }
        private void SaveInventoryPricingToCsvFile()
        {
            try
            {
                var table = ToDataTable(InventoryPriceList);

                // The inventory flag changes only the dialog title. The filter, folder and default
                // extension stay the same.
                var dialog = LoadSaveFileDialogForReport(true);
                if (dialog == null)
                {
                    return;
                }
                ExportToExcel(table, dialog.FileName);
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ReportCreationSuccess).Replace("<br>", Environment.NewLine)
                                                                                          .Replace("<filename>", dialog.FileName));
            }
            catch (Exception ex)
            {
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ReportCreationFailed));
            }
        }
        /// <summary>
        /// Shows the WinForms save dialog modally. Its filter offers .xls and .xlsx, and it starts
        /// in the user's temp folder.
        /// </summary>
        private static System.Windows.Forms.SaveFileDialog LoadSaveFileDialogForReport(bool inventory = false)
        {
            // With DefaultExt set, a name typed without an extension gets .xls added by the
            // dialog. Create then saves such a file in the binary Excel format.
            var dialog = new System.Windows.Forms.SaveFileDialog
            {
                Filter = "Excel Worksheets(*.xls;*.xlsx)|*.xls;*.xlsx",
                Title = inventory ? "Save Inventory Pricing Report:" : "Save Commodity Pricing Report:",
                InitialDirectory = Path.GetTempPath(),
                DefaultExt = "xls"
            };

            // Returns null on any result other than OK, and callers treat that as cancelled.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return null;
            return dialog;
        }

        // Save updated prices
        private void Save(bool tierOn = false)
        {
            // The save runs inside the message-box callback, and only on Yes.
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.AreYouSureYouWantToSaveAllPricingChanges), Helper.GetTextOptionsText(TextBindingName.SaveChanges),
                                                                 MessageBoxButtons.YesNo, MessageBoxImages.Question, x =>
            {
                // Save changes
                if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    // The inventory save runs only while the imported inventory grid is shown.
                    // RefreshView clears InventoryPriceList after a save.
                    if (IsInventoryPriceListVisible == Visibility.Visible)
                    {
                        SaveInventoryImport();
                        return;
                    }
                    // The inventory check comes first, so the inventory button is routed by grid
                    // visibility alone. The commodity and tier buttons are told apart by tierOn.
                    if (!tierOn)
                    {
                        SaveImport();
                        return;
                    }
                    SaveImportTier();
                }
            });
        }

        // Save Inventory Prices
        private static SaveInventoryPricesResponse SaveInventoryPrices(SaveInventoryPricesRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveInventoryPrices(request)) as SaveInventoryPricesResponse ?? ServiceHelper.PopulateNullResponse<SaveInventoryPricesResponse>();
            return response;
        }
        /// <summary>
        /// Unlike the two commodity saves, this one has no empty-list check, so an empty
        /// InventoryPriceList still results in a service call.
        /// </summary>
        private void SaveInventoryImport()
        {
            var request = new SaveInventoryPricesRequest();
            // Every imported row is sent, so the service receives the whole sheet and not only
            // changed prices.
            InventoryPriceList.ForEach(pl =>
            {
                var commodityPrice = new InventoryPriceInformation();
                Mapper.Map(pl, commodityPrice);
                request.InventoryPriceList.Add(commodityPrice);
            });

            // The request is built before the worker starts, and only the service call runs inside
            // the worker.
            AsyncWorker.Execute(() => SaveInventoryPrices(request),
                response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PricesImported));
                        // On success the grids hide and the lists clear. On failure the grid and
                        // its rows stay in place, so Save can be pressed again.
                        RefreshView();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        // Save Commodity Pricing
        private static SaveCommodityListPricingResponse SaveCommodityListPricingImport(SaveCommodityListPricingRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveCommodityListPricingImport(request)) as SaveCommodityListPricingResponse ?? ServiceHelper.PopulateNullResponse<SaveCommodityListPricingResponse>();
            return response;
        }
        private void SaveImport()
        {
            // An empty import gives a notice and makes no service call.
            if (!CommodityPriceList.Any())
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.NoCommodityPricingItemsFound));
                return;
            }
            var request = new SaveCommodityListPricingRequest();
            // Each imported row becomes one entry in the request's PricingList, in list order.
            CommodityPriceList.ForEach(pl =>
            {
                var commodityPrice = new ExportImportCommodityPriceInformation();
                Mapper.Map(pl, commodityPrice);
                request.PricingList.Add(commodityPrice);
            });

            AsyncWorker.Execute(() => SaveCommodityListPricingImport(request),
                response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PricesImported));
                        RefreshView();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        // Save Commodity Tier Pricing
        private static SaveCommodityTierPricingResponse SaveCommodityTierPricing(SaveCommodityTierPricingRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<IBackOfficeService>(service => service.SaveCommodityTierPricingImport(request)) as SaveCommodityTierPricingResponse ?? ServiceHelper.PopulateNullResponse<SaveCommodityTierPricingResponse>();
            return response;
        }
        private void SaveImportTier()
        {
            // As with commodity prices, an empty tier list sends nothing.
            if (!CommodityTierPriceList.Any())
            {
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.NoCommodityPricingItemsFound));
                return;
            }
            // Built the same way as the commodity request, but from the tier list and into
            // TierPricing.
            var request = new SaveCommodityTierPricingRequest();
            CommodityTierPriceList.ForEach(pl =>
            {
                var commodityPrice = new ExportImportCommodityTierPriceInformation();
                Mapper.Map(pl, commodityPrice);
                request.TierPricing.Add(commodityPrice);
            });

            AsyncWorker.Execute(() => SaveCommodityTierPricing(request),
                response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.PricesImported));
                        RefreshView();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }, this);
        }

        // Import File
        private void FileLookup(bool tierOn = false)
        {
            // Both commodity import actions open this same dialog. Only the reader called
            // afterwards differs.
            var openFileDialog = new System.Windows.Forms.OpenFileDialog { Filter = "Excel Worksheets(*.xls;*.xlsx)|*.xls;*.xlsx" };
            // Cancelling the dialog leaves the current lists, grids and ImportedFile unchanged.
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            var file = openFileDialog.FileName;
            // SafeFileName, the name without its folder, is what ImportedFile displays; the full
            // path is used for reading.
            if (!tierOn) ImportExcel(file, openFileDialog.SafeFileName);
            else ImportExcelForTier(file, openFileDialog.SafeFileName);
        }

        // Import Inventory Prices
        private void FileLookupInventory()
        {
            var openFileDialog = new System.Windows.Forms.OpenFileDialog { Filter = "Excel Worksheets(*.xls;*.xlsx)|*.xls;*.xlsx" };
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            var file = openFileDialog.FileName;
            // Same dialog as FileLookup, but it hands the file to the inventory reader.
            ImportExcelForInventory(file, openFileDialog.SafeFileName);
        }

        // Create data table
        public System.Data.DataTable ToDataTable<T>(IList<T> data)
        {
            // Columns come from the public properties of T in descriptor order. The property names
            // become the sheet headers that the import methods look up by name, such as
            // "CommodityId" and "YardId". Renaming a view-model property therefore breaks
            // re-import of sheets exported before the rename.
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            // System.Data.DataTable is written out in full because the Excel interop namespace,
            // also imported, declares its own DataTable type. The table name is prices.
            var table = new System.Data.DataTable("prices");
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // DataTable columns cannot be typed as Nullable<T>, so the underlying type is
                // used. A null value on a row is stored as DBNull.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            // One buffer is reused for every row; this works because DataRowCollection.Add copies
            // the values into the new row.
            var values = new object[props.Count];
            // An empty list gives a table with columns only, which Create writes as a single
            // header row.
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = props[i].GetValue(item);
                }
                table.Rows.Add(values);
            }
            return table;
        }
        /// <summary>
        /// Both callers pass a table freshly built by ToDataTable, so it belongs to no other
        /// DataSet when it is added here. Create then receives the table and the chosen path.
        /// </summary>
        private void ExportToExcel(System.Data.DataTable table, string name)
        {
            // A DataTable can belong to only one DataSet, so a table that is already in another
            // set makes Add throw.
            var ds = new DataSet("CommodityPriceSet");
            ds.Tables.Add(table);
            Create(name, table);
        }

        /// <summary>
        /// Tier import: fills CommodityTierPriceList from the sheet and shows the tier grid, which
        /// enables the tier Save button.
        /// </summary>
        private void ImportExcelForTier(string file, string filename)
        {
            string fileExtension = Path.GetExtension(file);
            // Path.GetExtension returns null only for a null path. A file with no extension gives
            // an empty string and falls through to the OpenXml reader.
            if (fileExtension == null)
            {
                StatusMessageHelper.Show("No extension found on the given file.", ApplicationStatus.Warning);
                return;
            }
            // Every parse failure inside this try ends in the catch. For example, a MinWeight cell
            // holding 1500 reads as 1500, but one holding 1500.5 makes Convert.ToInt32 throw a
            // FormatException, and the whole file is rejected.
            try
            {
                // The file is opened with ReadWrite sharing so a workbook that is still open in
                // Excel can be read.
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    // Only ".xls" uses the binary reader, compared case-insensitively; every other
                    // extension is read as OpenXml.
                    using (IExcelDataReader reader = fileExtension.ToLowerInvariant() == ".xls" ? ExcelReaderFactory.CreateBinaryReader(stream) : ExcelReaderFactory.CreateOpenXmlReader(stream))
                    {
                        // The first sheet row has to hold the column names, because every row
                        // lookup below is by header name.
                        DataSet result = reader.AsDataSet(new ExcelDataSetConfiguration { ConfigureDataTable = r => new ExcelDataTableConfiguration { UseHeaderRow = true } });
                        if (result == null)
                        {
                            _errorString.Add(string.Format("Unable to read in the file, {0}, as an excel file", file));
                            Controller.Notification("Unable to read in the file as an excel file.");
                            return;
                        }
                        // Only the first worksheet is read; any other sheets are ignored.
                        if (result.Tables.Count == 0)
                        {
                            _errorString.Add(string.Format("There are no tables in the excel file, {0}", file));
                            Controller.Notification("There are no tables in the excel file.");
                            return;
                        }
                        // Rows from other yards are silently skipped unless the multi-yard licence
                        // is held. YardId must still parse for every non-blank row, even rows that
                        // the filter then drops.
                        var rows = (from DataRow row in result.Tables[0].Rows.Cast<DataRow>().Where(row => !row.ItemArray.All(field => field is DBNull || string.IsNullOrEmpty(field as string)))
                                    let yardId = new Guid(row["YardId"].ToString())
                                    where _multiyardAccess || yardId == YardOptions.YardId
                                    select new ExportImportCommodityTierPriceDataViewModel
                                               {
                                                   CommodityPriceId = new Guid(row["CommodityPriceId"].ToString()),
                                                   CommodityId = new Guid(row["CommodityId"].ToString()),
                                                   CommodityCode = row["CommodityCode"].ToString(),
                                                   TicketDescription = row["TicketDescription"].ToString(),
                                                   MinWeight = Convert.ToInt32(row["MinWeight"].ToString()),
                                                   Price = Convert.ToDecimal(row["Price"].ToString()),
                                                   Plus = Convert.ToDecimal(row["Plus"].ToString()),
                                                   YardId = yardId
                                               });
                        // The query is deferred, so any Guid or number parse failure surfaces at
                        // ToList, still inside the try. When the try fails, no rows are kept and
                        // the previous list stays in place.
                        CommodityTierPriceList = rows.ToList();
                    }
                }
                // The grid visibility switches only after a successful parse. When the parse
                // fails, the previous grid stays shown.
                ImportedFile = filename;
                IsCommodityForOnePriceVisible = Visibility.Collapsed;
                IsPriceListForOneCommodityVisible = Visibility.Collapsed;
                IsCommodityPriceListVisible = Visibility.Collapsed;
                IsInventoryPriceListVisible = Visibility.Collapsed;
                // Showing the tier grid enables the tier Save button through its enable check.
                IsCommodityTierPriceListVisible = Visibility.Visible;
            }
            catch (Exception ex)
            {
                // The message goes to the log, and the user gets a localized notice with its
                // line-break tag replaced.
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.PricingImportError).Replace("<br>", Environment.NewLine));
            }
        }
        /// <summary>
        /// Commodity price import: fills CommodityPriceList from the sheet and shows the commodity
        /// grid for saving.
        /// </summary>
        private void ImportExcel(string file, string filename)
        {
            string fileExtension = Path.GetExtension(file);
            if (fileExtension == null)
            {
                StatusMessageHelper.Show("No extension found on the given file.", ApplicationStatus.Warning);
                return;
            }

            // As an example of the row rules below, an IsPerpetual cell of true, Yes or 1 reads as
            // perpetual, while y or 0 does not. A row whose BeginDate and EndDate cells hold the
            // same value is saved with neither date.
            try
            {
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (IExcelDataReader reader = fileExtension.ToLowerInvariant() == ".xls" ? ExcelReaderFactory.CreateBinaryReader(stream) : ExcelReaderFactory.CreateOpenXmlReader(stream))
                    {
                        DataSet result = reader.AsDataSet(new ExcelDataSetConfiguration { ConfigureDataTable = r => new ExcelDataTableConfiguration { UseHeaderRow = true } });
                        if (result == null)
                        {
                            _errorString.Add(string.Format("Unable to read in the file, {0}, as an excel file", file));
                            Controller.Notification("Unable to read in the file as an excel file.");
                            return;
                        }
                        if (result.Tables.Count == 0)
                        {
                            _errorString.Add(string.Format("There are no tables in the excel file, {0}", file));
                            Controller.Notification("There are no tables in the excel file.");
                            return;
                        }
                        // Blank rows are dropped first. A row counts as blank when every cell is
                        // DBNull or an empty string. Each kept row must carry parseable
                        // CommodityId and YardId Guids, BeginDate, EndDate, Price and MaxPrice, or
                        // the exception aborts the whole import through the catch below.
                        var rows = from DataRow row in result.Tables[0].Rows.Cast<DataRow>().Where(row => !row.ItemArray.All(field => field is DBNull || string.IsNullOrEmpty(field as string)))
                                   let priceListValueId = new Guid(!string.IsNullOrEmpty(row["PriceListValueId"].ToString()) ? row["PriceListValueId"].ToString() : Guid.Empty.ToString())
                                   let commId = new Guid(row["CommodityId"].ToString())
                                   let yardId = new Guid(row["YardId"].ToString())
                                   let bdate = Convert.ToDateTime(DataHelper.ToDateTimeSafe(row["BeginDate"]))
                                   let edate = Convert.ToDateTime(DataHelper.ToDateTimeSafe(row["EndDate"]))
                                   where _multiyardAccess || yardId == YardOptions.YardId
                                   select new ExportImportCommodityPriceDataViewModel
                                              {
                                                  // The export writes Guid.Empty for rows without a
                                                  // price list, and an empty cell is read as
                                                  // Guid.Empty too. Both go back to null here, so a
                                                  // "Scale" or default row saves as having no price
                                                  // list value.
                                                  PriceListValueId = priceListValueId == Guid.Empty ? null : priceListValueId,
                                                  CommodityId = commId,
                                                  CommodityCode = row["CommodityCode"].ToString(),
                                                  TicketDescription = row["TicketDescription"].ToString(),
                                                  PriceList = row["PriceList"].ToString(),
                                                  Price = Convert.ToDecimal(row["Price"].ToString()),
                                                  UnitOfMeasure = row["UnitOfMeasure"].ToString(),
                                                  BeginDate = bdate == edate ? null : bdate,
                                                  EndDate = bdate == edate ? null : edate,
                                                  MaxPrice = Convert.ToDecimal(row["MaxPrice"].ToString()),
                                                  MaxUnitOfMeasure = row["MaxUnitOfMeasure"].ToString(),
                                                  YardId = yardId,
                                                  YardName = row["YardName"].ToString(),
                                                  IsPerpetual = row["IsPerpetual"].ToString().ToUpper() == "TRUE"
                                                                || row["IsPerpetual"].ToString().ToUpper() == "YES"
                                                                || row["IsPerpetual"].ToString() == "1"
                                              };
                        // The let clauses for PriceListValueId, CommodityId, YardId and both dates
                        // run before the yard filter. A row from another yard must still parse up
                        // to those columns, or it aborts the import.
                        CommodityPriceList = rows.ToList();
                    }
                }
                // Reached only when ToList succeeded. The grid then switches to the imported
                // commodity rows.
                ImportedFile = filename;
                IsCommodityForOnePriceVisible = Visibility.Collapsed;
                IsPriceListForOneCommodityVisible = Visibility.Collapsed;
                IsCommodityTierPriceListVisible = Visibility.Collapsed;
                IsInventoryPriceListVisible = Visibility.Collapsed;
                IsCommodityPriceListVisible = Visibility.Visible;
            }
            catch (Exception ex)
            {
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.PricingImportError).Replace("<br>", Environment.NewLine));
            }
        }
        /// <summary>
        /// Inventory import. It follows the same read, validate and switch sequence as the
        /// commodity import, but with inventory columns and no date or perpetual handling.
        /// </summary>
        private void ImportExcelForInventory(string file, string filename)
        {
            string fileExtension = Path.GetExtension(file);
            if (fileExtension == null)
            {
                StatusMessageHelper.Show("No extension found on the given file.", ApplicationStatus.Warning);
                return;
            }
            // A blank required cell reads as DBNull, whose text is empty. For instance, a blank
            // MinPrice makes Convert.ToDecimal throw a FormatException, and a blank InventoryId
            // makes new Guid throw, so the whole file fails.
            try
            {
                using (var stream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (IExcelDataReader reader = fileExtension.ToLowerInvariant() == ".xls" ? ExcelReaderFactory.CreateBinaryReader(stream) : ExcelReaderFactory.CreateOpenXmlReader(stream))
                    {
                        DataSet result = reader.AsDataSet(new ExcelDataSetConfiguration { ConfigureDataTable = r => new ExcelDataTableConfiguration { UseHeaderRow = true } });
                        if (result == null)
                        {
                            _errorString.Add(string.Format("Unable to read in the file, {0}, as an excel file", file));
                            Controller.Notification("Unable to read in the file as an excel file.");
                            return;
                        }
                        if (result.Tables.Count == 0)
                        {
                            _errorString.Add(string.Format("There are no tables in the excel file, {0}", file));
                            Controller.Notification("There are no tables in the excel file.");
                            return;
                        }
                        // The inventory sheet must carry InventoryId and YardId Guids and numeric
                        // Price and MinPrice columns. The header names must match the property
                        // names that the inventory export wrote.
                        var rows = (from DataRow row in result.Tables[0].Rows.Cast<DataRow>().Where(row => !row.ItemArray.All(field => field is DBNull || string.IsNullOrEmpty(field as string)))
                                    let commId = new Guid(row["InventoryId"].ToString())
                                    let yardId = new Guid(row["YardId"].ToString())
                                    where _multiyardAccess || yardId == YardOptions.YardId
                                    select new ExportImportInventoryPriceDataViewModel
                                               {
                                                   InventoryId = commId,
                                                   InventoryCode = row["InventoryCode"].ToString(),
                                                   PrintDescription = row["PrintDescription"].ToString(),
                                                   Price = Convert.ToDecimal(row["Price"].ToString()),
                                                   PriceUnitOfMeasure = row["PriceUnitOfMeasure"].ToString(),
                                                   MinPrice = Convert.ToDecimal(row["MinPrice"].ToString()),
                                                   MinPriceUnitOfMeasure = row["MinPriceUnitOfMeasure"].ToString(),
                                                   YardId = yardId,
                                                   YardName = row["YardName"].ToString()
                                               });

                        // Replaces the list reference. Save sends this list while the inventory
                        // grid is shown.
                        InventoryPriceList = rows.ToList();
                    }
                }
                // As in the other imports, this runs only after the new list is in place. Showing
                // the inventory grid is what routes the next Save to SaveInventoryImport.
                ImportedFile = filename;
                IsCommodityForOnePriceVisible = Visibility.Collapsed;
                IsPriceListForOneCommodityVisible = Visibility.Collapsed;
                IsCommodityTierPriceListVisible = Visibility.Collapsed;
                IsCommodityPriceListVisible = Visibility.Collapsed;
                IsInventoryPriceListVisible = Visibility.Visible;
            }
            catch (Exception ex)
            {
                _errorString.Add(ex.Message);
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.PricingImportError).Replace("<br>", Environment.NewLine));
            }
        }

        /// <summary>
        /// Resets selections and hides every grid. CommodityTierPriceList is left as it is, so a
        /// tier save after this call still sends the last imported tier rows.
        /// </summary>
        private void RefreshView()
        {
            // Clearing both selections re-evaluates every action through the setters, which
            // disables both Run report buttons.
            SelectedCommodityList = null;
            SelectedPriceList = null;
            // Both lists are cleared in place, so views bound to them get no change notification.
            // The grids are hidden instead.
            CommodityPriceList.Clear();
            InventoryPriceList.Clear();
            IsCommodityForOnePriceVisible = Visibility.Collapsed;
            IsPriceListForOneCommodityVisible = Visibility.Collapsed;
            IsCommodityTierPriceListVisible = Visibility.Collapsed;
            IsCommodityPriceListVisible = Visibility.Collapsed;
            IsInventoryPriceListVisible = Visibility.Collapsed;
        }

        /// <summary>
        /// Drives an Excel instance through COM, so Excel must be installed on the client. The
        /// finally block quits Excel and releases the COM objects even when writing fails. Without
        /// it, a hidden EXCEL.EXE process would stay running.
        /// </summary>
        private static void Create(string path, System.Data.DataTable table)
        {
            Application excel = new Application();
            // The added workbook's first sheet becomes ActiveSheet, which is the sheet written
            // below. The worksheet is held as dynamic, so calls on it bind at run time.
            excel.Workbooks.Add();
            dynamic workSheet = excel.ActiveSheet;
            try
            {
                for (int i = 0; i < table.Columns.Count; i++)
                {
                    // Excel cells are 1-based, so row 1 holds the headers and data starts at row
                    // 2. For example, table row 0, column 0 goes to Cells[2, 1].
                    workSheet.Cells[1, i + 1] = table.Columns[i].ColumnName;
                }

                // Each cell assignment is a separate COM call into Excel, so the cost grows with
                // the cell count: 1,000 rows of 10 columns make 10,000 calls.
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    for (int j = 0; j < table.Columns.Count; j++)
                    {
                        // Every value is written as text, and DBNull becomes an empty string. The
                        // importers parse these strings back with Convert and new Guid.
                        workSheet.Cells[i + 2, j + 1] = table.Rows[i][j].ToString();
                    }
                }
                // The import reads the first sheet by position and never looks at this name.
                workSheet.Name = "Prices";
                // Applies a built-in Excel table format starting from cell A1.
                workSheet.Range["A1"].AutoFormat(XlRangeAutoFormat.xlRangeAutoFormatClassic1);
                // Activating the sheet makes its window the ActiveWindow whose split and freeze
                // settings are changed next.
                workSheet.Activate();
                // Freezing after row 1 keeps the header visible while scrolling.
                workSheet.Application.ActiveWindow.SplitRow = 1;
                workSheet.Application.ActiveWindow.FreezePanes = true;

                // Excel's Rows[1] is the header row; the cast is needed because the worksheet is
                // accessed through dynamic.
                var titleRange = (Range)workSheet.Rows[1];
                titleRange.Activate();
                titleRange.Select();
                // Adds filter drop-downs to the header row.
                titleRange.AutoFilter(1, Type.Missing, XlAutoFilterOperator.xlAnd, Type.Missing, true);

                ((Range)workSheet.Rows[2].Columns[1]).Select();
                // SaveAs uses the path from the save dialog. That dialog defaults to the .xls
                // extension in the temp folder.
                if (string.Equals(Path.GetExtension(path), ".xls", StringComparison.OrdinalIgnoreCase)) workSheet.SaveAs(path, XlFileFormat.xlExcel8);
                else workSheet.SaveAs(path);
            }
            finally
            {
                if (excel != null)
                {
                    excel.Quit();
                    Marshal.ReleaseComObject(excel);
                }
                // The worksheet is released after Excel has quit. The forced collection then frees
                // any runtime-callable wrappers still alive.
                if (workSheet != null)
                {
                    Marshal.ReleaseComObject(workSheet);
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Builds one OpenXML row list per table, keyed by table name. The header row comes first,
        /// then the data rows, and every cell is stored as a string. Two tables with the same name
        /// would make ToDictionary throw.
        /// </summary>
        private static Dictionary<string, List<OpenXmlElement>> ToSheets(DataSet ds)
        {
            // Each DataTable gives one dictionary entry keyed by its TableName. For a set holding
            // only a table from ToDataTable, the single key is prices, and its rows are the header
            // row followed by one row per DataRow.
            return ds
                .Tables
                .OfType<System.Data.DataTable>()
                .Select(dt => new { dt.TableName, Rows = (new List<OpenXmlElement>{new Row(dt.Columns.OfType<DataColumn>().Select(d => new Cell { CellValue = new CellValue(d.ColumnName), DataType = CellValues.String })),
                }).Union(dt.Rows.OfType<DataRow>().Select(dr => new Row(dr.ItemArray.Select(dc => new Cell { CellValue = new CellValue(dc.ToString()), DataType = CellValues.String } as OpenXmlElement)))).ToList()
                }
                )
                .ToDictionary(p => p.TableName, p => p.Rows);
        }
        #endregion
    }
}
