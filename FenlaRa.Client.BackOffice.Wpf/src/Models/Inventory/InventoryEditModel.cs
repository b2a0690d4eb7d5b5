/*
 * Holds the editable state of one inventory item for a WPF edit form, plus a separate class that
 * supplies the form's label texts. Each setter stores its field and calls NotifyChanged with the
 * property name. A few setters also derive related state: YardsEnabled from DeleteEnabled,
 * CanClone from IsParentItem, the complementary IsActive/IsDisabled pair, and the fractional
 * ShippingTolerance from a percentage. Some setters call SendAlert as well as, or instead of,
 * NotifyChanged. Brushes are built lazily from hex color strings and cached until the color
 * changes, while each label is looked up afresh on every read.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// Most properties can be set in any order, but a few setters read state that must already be
    /// in place: DeleteEnabled reads _isNewItem, IsParentItem reads _isSavedItem, and YardId reads
    /// DefaultUomId. Setting them in a different order changes which derived values and alerts
    /// result.
    /// </summary>
    public class InventoryEditModel : ViewModelLite
    {
        /// <summary>
        /// Backing fields are normally reached through their properties. The exceptions are
        /// _isActive and _isDisabled, which each setter of the pair writes for the other;
        /// _isNewItem and _isSavedItem, which are read only inside other setters; and
        /// _relatedInventoryListOn, which is written only by the visibility setter.
        /// </summary>
        private string _accountClass;
        private bool _assignedCommoditiesExist;
        /// <summary>
        /// A null value here means the brush is rebuilt from _backgroundColor on the next read of
        /// BackgroundBrush.
        /// </summary>
        private Brush _backgroundBrush;
        private string _backgroundColor;
        private bool _canClone;
        private string _code;
        private ObservableCollection<CommodityListDataViewModel> _commodities;
        private Guid _commodityTypeUdlvId;
        private string _defaultLocation;
        private Guid? _defaultLocationId;
        private Guid? _defaultLocationRowId;
        private string _defaultRow;
        private Guid? _defaultUomId;
        private bool _deleteEnabled;
        private Brush _foregroundBrush;
        private string _foregroundColor;
        private string _generalLedgerIdCode;
        private Guid? _glCogsRelatedCompanyUdlvId;
        private Guid? _glCogsThirdPartyUdlvId;
        private Guid? _glPurchasesRelatedCompanyUdlvId;
        private Guid? _glPurchasesThirdPartyUdlvId;
        private Guid? _glSalesRelatedCompanyUdlvId;
        private Guid? _glSalesThirdPartyUdlvId;
        private Guid _id;
        private bool _initialIsParentItem;
        private bool _inventoryProcessingDisabled;
        private bool _isActive;
        private bool _isDisabled;
        private bool _isNewItem;
        private bool _isParentItem;
        private bool _isSavedItem;
        private DateTime _lastModifiedDate;
        private string _menuText;
        private decimal _minPrice;
        private Guid? _minPriceUomId;
        private Guid? _packTypeUdlvId;
        private Guid _parentId;
        private Brush _parentImageBrush;
        private InventoryInformation _parentInventoryInfo;
        private string _parentInventoryName;
        private string _parentInventoryPrice;
        private decimal _price;
        private Guid? _priceUomId;
        private string _printDescription;
        private bool _quantityRequired;
        private ObservableCollection<InventoryListDataViewModel> _relatedInventoryList;
        private bool _relatedInventoryListOn;
        private Visibility _relatedInventoryListVisibility;
        private Guid? _reportGroupTypeUdlvId;
        private decimal _salesShrinkage;
        private InventoryListDataViewModel _selectedRelatedInventory;
        private decimal _shippingTolerance;
        /// <summary>
        /// Holds the user-facing percentage (0 to 100); _shippingTolerance holds the same value as
        /// a fraction (0 to 1).
        /// </summary>
        private decimal _shippingToleranceDisplay;
        private bool _taxable;
        private int _textSize;
        private string _unitInventory;
        private Guid _yardId;
        private bool _yardsEnabled;

        /// <summary>
        /// The colors go through their setters, so both brush caches start null and are first built
        /// from white and black when read. Both collections are created here so bindings never see
        /// null.
        /// </summary>
        public InventoryEditModel()
        {
            BackgroundColor = "#ffffff";
            Commodities = new ObservableCollection<CommodityListDataViewModel>();
            ForegroundColor = "#000000";
            RelatedInventoryList = new ObservableCollection<InventoryListDataViewModel>();
            // This goes through the visibility setter, so constructing the model already sets
            // _relatedInventoryListOn to false and raises an InvalidateActionsRequired alert.
            RelatedInventoryListVisibility = Visibility.Collapsed;
            // Default font size for the item's display text; no range is enforced here or in the
            // setter.
            TextSize = 16;
        }

        public string AccountClass
        {
            get { return _accountClass; }
            set
            {
                _accountClass = value;
                NotifyChanged("AccountClass");
            }
        }

        public bool AssignedCommoditiesExist
        {
            get { return _assignedCommoditiesExist; }
            set
            {
                _assignedCommoditiesExist = value;
                NotifyChanged("AssignedCommoditiesExist");

            }
        }

        /// <summary>
        /// Read-only and lazy: converts BackgroundColor once and caches the result until
        /// BackgroundColor is set to a non-empty value again. For example, "#ffffff" yields a white
        /// SolidColorBrush.
        /// </summary>
        public Brush BackgroundBrush
        {
            get
            {
                if (_backgroundBrush == null)
                {
                    var converter = new BrushConverter();
                    // The as cast gives null if the converter returns anything other than a
                    // SolidColorBrush, so null can reach the binding and the conversion is retried
                    // on the next read.
                    _backgroundBrush = converter.ConvertFrom(BackgroundColor) as SolidColorBrush;

                }

                return _backgroundBrush;
            }
        }

        /// <summary>
        /// A null or empty value is ignored and the previous color and brush are kept. The setter
        /// notifies under "BackgroundBrush", not under its own name, so bindings to the brush
        /// re-read it and rebuild the cache.
        /// </summary>
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _backgroundColor = value;
                    _backgroundBrush = null;
                    NotifyChanged("BackgroundBrush");
                }

            }
        }

        public bool CanClone
        {
            get { return _canClone; }
            set
            {
                _canClone = value;
                NotifyChanged("CanClone");
            }
        }

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                NotifyChanged("Code");

            }
        }

        /// <summary>
        /// Replacing the whole collection raises a notification; adding or removing items relies on
        /// the ObservableCollection's own change events.
        /// </summary>
        public ObservableCollection<CommodityListDataViewModel> Commodities
        {
            get { return _commodities; }
            set
            {
                _commodities = value;
                NotifyChanged("Commodities");
            }
        }

        /// <summary>
        /// Non-nullable, so an unset value is Guid.Empty rather than null, unlike the optional
        /// list-value ids below.
        /// </summary>
        public Guid CommodityTypeUdlvId
        {
            get { return _commodityTypeUdlvId; }
            set
            {
                _commodityTypeUdlvId = value;
                NotifyChanged("CommodityTypeUdlvId");

            }
        }

        public string DefaultLocation
        {
            get { return _defaultLocation; }
            set
            {
                _defaultLocation = value;
                NotifyChanged("DefaultLocation");
            }
        }

        public Guid? DefaultLocationId
        {
            get { return _defaultLocationId; }
            set
            {
                _defaultLocationId = value;
                NotifyChanged("DefaultLocationId");

            }
        }

        public Guid? DefaultLocationRowId
        {
            get { return _defaultLocationRowId; }
            set
            {
                _defaultLocationRowId = value;
                NotifyChanged("DefaultLocationRowId");

            }
        }

        public string DefaultRow
        {
            get { return _defaultRow; }
            set
            {
                _defaultRow = value;
                NotifyChanged("DefaultRow");

            }
        }

        /// <summary>
        /// YardId's setter checks this value, so assign it before YardId when loading an item; a
        /// non-null value stops YardId from notifying or alerting.
        /// </summary>
        public Guid? DefaultUomId
        {
            get { return _defaultUomId; }
            set
            {
                _defaultUomId = value;
                NotifyChanged("DefaultUomId");

            }
        }

        /// <summary>
        /// Setting this also sets YardsEnabled, and that notification is raised before the one for
        /// DeleteEnabled.
        /// </summary>
        public bool DeleteEnabled
        {
            get { return _deleteEnabled; }
            set
            {
                _deleteEnabled = value;
                // YardsEnabled is true only for (true, existing item). Setting DeleteEnabled
                // false, or setting it while _isNewItem is true, forces YardsEnabled to false and
                // overwrites any value set directly.
                if (_deleteEnabled && !_isNewItem)
                {
                    YardsEnabled = true;
                }
                else
                {
                    YardsEnabled = false;
                }
                NotifyChanged("DeleteEnabled");
            }
        }

        /// <summary>
        /// Works like BackgroundBrush: built on first read from ForegroundColor and cached until
        /// ForegroundColor changes.
        /// </summary>
        public Brush ForegroundBrush
        {
            get
            {
                if (_foregroundBrush == null)
                {
                    var converter = new BrushConverter();
                    _foregroundBrush = converter.ConvertFrom(ForegroundColor) as SolidColorBrush;

                }

                return _foregroundBrush;
            }
        }

        /// <summary>
        /// Same rule as BackgroundColor: null or empty input is ignored, and only "ForegroundBrush"
        /// is notified.
        /// </summary>
        public string ForegroundColor
        {
            get { return _foregroundColor; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _foregroundColor = value;
                    _foregroundBrush = null;
                    NotifyChanged("ForegroundBrush");
                }

            }
        }

        public string GeneralLedgerIdCode
        {
            get { return _generalLedgerIdCode; }
            set
            {
                _generalLedgerIdCode = value;
                NotifyChanged("GeneralLedgerIdCode");
            }
        }

        /// <summary>
        /// The six general ledger list-value ids below are optional, are stored as given without
        /// validation, and each notifies only its own name.
        /// </summary>
        public Guid? GlCogsRelatedCompanyUdlvId
        {
            get { return _glCogsRelatedCompanyUdlvId; }
            set
            {
                _glCogsRelatedCompanyUdlvId = value;
                NotifyChanged("GlCogsRelatedCompanyUdlvId");
            }
        }

        public Guid? GlCogsThirdPartyUdlvId
        {
            get { return _glCogsThirdPartyUdlvId; }
            set
            {
                _glCogsThirdPartyUdlvId = value;
                NotifyChanged("GlCogsThirdPartyUdlvId");
            }
        }

        public Guid? GlPurchasesRelatedCompanyUdlvId
        {
            get { return _glPurchasesRelatedCompanyUdlvId; }
            set
            {
                _glPurchasesRelatedCompanyUdlvId = value;
                NotifyChanged("GlPurchasesRelatedCompanyUdlvId");
            }
        }

        public Guid? GlPurchasesThirdPartyUdlvId
        {
            get { return _glPurchasesThirdPartyUdlvId; }
            set
            {
                _glPurchasesThirdPartyUdlvId = value;
                NotifyChanged("GlPurchasesThirdPartyUdlvId");
            }
        }

        public Guid? GlSalesRelatedCompanyUdlvId
        {
            get { return _glSalesRelatedCompanyUdlvId; }
            set
            {
                _glSalesRelatedCompanyUdlvId = value;
                NotifyChanged("GlSalesRelatedCompanyUdlvId");
            }
        }

        public Guid? GlSalesThirdPartyUdlvId
        {
            get { return _glSalesThirdPartyUdlvId; }
            set
            {
                _glSalesThirdPartyUdlvId = value;
                NotifyChanged("GlSalesThirdPartyUdlvId");
            }
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");

            }
        }

        /// <summary>
        /// Stored independently of IsParentItem; nothing in this class copies one into the other or
        /// compares them.
        /// </summary>
        public bool InitialIsParentItem
        {
            get { return _initialIsParentItem; }
            set
            {
                _initialIsParentItem = value;
                NotifyChanged("InitialIsParentItem");
            }
        }

        /// <summary>
        /// No NotifyChanged is raised for this property. Only an InvalidateActionsRequired alert is
        /// sent, so anything bound directly to it is not refreshed by this setter.
        /// </summary>
        public bool InventoryProcessingDisabled
        {
            get { return _inventoryProcessingDisabled; }
            set
            {
                _inventoryProcessingDisabled = value;
                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }

        /// <summary>
        /// Writes both fields of the pair so that IsActive and IsDisabled stay opposite, but
        /// notifies only "IsActive". It also sends a StatusChange alert.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                SendAlert(AlertType.StatusChange);
            }
        }

        /// <summary>
        /// Keeps the pair opposite like IsActive, but notifies only "IsDisabled" and sends no
        /// StatusChange alert, so the two setters are not interchangeable for listeners.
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

        /// <summary>
        /// CanClone is recomputed on every set. Its notification comes first, then "IsParentItem",
        /// then an InvalidateActionsRequired alert.
        /// </summary>
        public bool IsParentItem
        {
            get { return _isParentItem; }
            set
            {
                _isParentItem = value;

                // Cloning is allowed only for a parent item that is already saved. For example,
                // IsParentItem = true with _isSavedItem false still leaves CanClone false.
                if (value && _isSavedItem)
                {
                    CanClone = true;
                }
                else
                {
                    CanClone = false;
                }
                NotifyChanged("IsParentItem");
                SendAlert(AlertType.InvalidateActionsRequired);
            }

        }

        public DateTime LastModifiedDate
        {
            get
            {
                return _lastModifiedDate;
            }
            set
            {
                _lastModifiedDate = value;
                NotifyChanged("LastModifiedDate");
            }
        }

        /// <summary>
        /// Computed on each read from LastModifiedDate and has no backing field. Setting
        /// LastModifiedDate notifies only "LastModifiedDate", not this property.
        /// </summary>
        public string LastUpdateText
        {
            get
            {
                // The date is formatted with DateTime's default string conversion for the current
                // culture.
                return string.Format("Last Updated: {0}", LastModifiedDate);
            }
        }

        public string MenuText
        {
            get
            {
                return _menuText;
            }
            set
            {
                _menuText = value;
                NotifyChanged("MenuText");
            }
        }

        /// <summary>
        /// Stored as given; nothing here checks it against Price or requires it to be non-negative.
        /// </summary>
        public decimal MinPrice
        {
            get
            {
                return _minPrice;
            }
            set
            {
                _minPrice = value;
                NotifyChanged("MinPrice");
            }
        }

        public Guid? MinPriceUomId
        {
            get
            {
                return _minPriceUomId;
            }
            set
            {
                _minPriceUomId = value;
                NotifyChanged("MinPriceUomId");

            }
        }

        public Guid? PackTypeUdlvId
        {
            get
            {
                return _packTypeUdlvId;
            }
            set
            {
                _packTypeUdlvId = value;
                NotifyChanged("PackTypeUdlvId");
            }
        }

        public Guid ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                _parentId = value;
                NotifyChanged("ParentId");

            }
        }

        public Brush ParentImageBrush
        {
            get { return _parentImageBrush; }
            set
            {
                _parentImageBrush = value;
                NotifyChanged("ParentImageBrush");

            }
        }

        /// <summary>
        /// Independent of ParentInventoryName and ParentInventoryPrice, so setting this object does
        /// not update those display strings.
        /// </summary>
        public InventoryInformation ParentInventoryInfo
        {
            get
            {
                return _parentInventoryInfo;
            }
            set
            {
                _parentInventoryInfo = value;
                NotifyChanged("ParentInventoryInfo");

            }
        }

        public string ParentInventoryName
        {
            get
            {
                return _parentInventoryName;
            }
            set
            {
                _parentInventoryName = value;
                NotifyChanged("ParentInventoryName");
            }
        }

        /// <summary>
        /// Kept as preformatted text for display, unlike the decimal Price of this item.
        /// </summary>
        public string ParentInventoryPrice
        {
            get { return _parentInventoryPrice; }
            set
            {
                _parentInventoryPrice = value;
                NotifyChanged("ParentInventoryPrice");
            }
        }

        public decimal Price
        {
            get
            {
                return _price;
            }
            set
            {
                _price = value;
                NotifyChanged("Price");

            }
        }

        public Guid? PriceUomId
        {
            get
            {
                return _priceUomId;
            }
            set
            {
                _priceUomId = value;
                NotifyChanged("PriceUomId");
            }
        }

        public string PrintDescription
        {
            get
            {
                return _printDescription;
            }
            set
            {
                _printDescription = value;
                NotifyChanged("PrintDescription");
            }
        }

        /// <summary>
        /// Read straight from YardOptions.InventoryUpdate on each access, with no change
        /// notification, so a binding only sees a new value when it re-reads.
        /// </summary>
        public bool ProcessingButtonEnabled
        {
            get
            {
                return YardOptions.InventoryUpdate;
            }
        }

        public bool QuantityRequired
        {
            get
            {
                return _quantityRequired;
            }
            set
            {
                _quantityRequired = value;
                NotifyChanged("QuantityRequired");

            }
        }

        /// <summary>
        /// Created empty by the constructor. Replacing it notifies, and item changes use the
        /// collection's own events.
        /// </summary>
        public ObservableCollection<InventoryListDataViewModel> RelatedInventoryList
        {
            get { return _relatedInventoryList; }
            set
            {
                _relatedInventoryList = value;
                NotifyChanged("RelatedInventoryList");
            }
        }

        /// <summary>
        /// Setting it updates the _relatedInventoryListOn flag, notifies, and sends an
        /// InvalidateActionsRequired alert.
        /// </summary>
        public Visibility RelatedInventoryListVisibility
        {
            get { return _relatedInventoryListVisibility; }
            set
            {
                _relatedInventoryListVisibility = value;
                // Only Visible counts as on; both Hidden and Collapsed set the flag to false.
                if (_relatedInventoryListVisibility == Visibility.Visible)
                {
                    _relatedInventoryListOn = true;
                }
                else
                {
                    _relatedInventoryListOn = false;
                }
                NotifyChanged("RelatedInventoryListVisibility");
                SendAlert(AlertType.InvalidateActionsRequired);
            }
        }

        public Guid? ReportGroupTypeUdlvId
        {
            get { return _reportGroupTypeUdlvId; }
            set
            {
                _reportGroupTypeUdlvId = value;
                NotifyChanged("ReportGroupTypeUdlvId");
            }
        }

        public decimal SalesShrinkage
        {
            get { return _salesShrinkage; }
            set
            {
                _salesShrinkage = value;
                NotifyChanged("SalesShrinkage");
            }
        }

        /// <summary>
        /// Not checked against RelatedInventoryList; any item or null is stored and notified.
        /// </summary>
        public InventoryListDataViewModel SelectedRelatedInventory
        {
            get { return _selectedRelatedInventory; }
            set
            {
                _selectedRelatedInventory = value;
                NotifyChanged("SelectedRelatedInventory");
            }
        }

        /// <summary>
        /// Fraction form of the tolerance. Setting it directly does not update
        /// ShippingToleranceDisplay, so the two stay in step only when the display setter is used.
        /// </summary>
        public decimal ShippingTolerance
        {
            get
            {
                return _shippingTolerance;
            }
            set
            {
                _shippingTolerance = value;
                NotifyChanged("ShippingTolerance");

            }
        }

        /// <summary>
        /// Accepts a percentage and derives ShippingTolerance from it. Out-of-range input is
        /// rejected with a status message.
        /// </summary>
        public decimal ShippingToleranceDisplay
        {
            get
            {
                return _shippingToleranceDisplay;
            }
            set
            {
                _shippingToleranceDisplay = value;
                // The bounds are inclusive, so 0 and 100 are accepted. For example, 100.5 or -1 is
                // rejected.
                if (_shippingToleranceDisplay > 100 || _shippingToleranceDisplay < 0) //percentage
                {
                    StatusMessageHelper.Show("Must enter valid percentage.");
                    // The field is reset to 0 and the method returns before notifying, so
                    // ShippingTolerance keeps its previous fraction and bindings are not told
                    // about the reset.
                    _shippingToleranceDisplay = 0;
                    return;
                }
                // For example, 5 becomes 0.05 and 100 becomes 1. The ShippingTolerance
                // notification comes before this property's own.
                ShippingTolerance = _shippingToleranceDisplay / 100;
                NotifyChanged("ShippingToleranceDisplay");
            }
        }

        public bool Taxable
        {
            get { return _taxable; }
            set
            {
                _taxable = value;
                NotifyChanged("Taxable");

            }
        }

        public int TextSize
        {
            get
            {
                return _textSize;
            }
            set
            {
                _textSize = value;
                NotifyChanged("TextSize");

            }
        }

        public string UnitInventory
        {
            get
            {
                return _unitInventory;
            }
            set
            {
                _unitInventory = value;
                NotifyChanged("UnitInventory");
            }
        }

        /// <summary>
        /// The new id is always stored, but the notification and SelectedYardChanged alert are
        /// raised only when DefaultUomId is still null and the id is not Guid.Empty.
        /// </summary>
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                // For example, on an item already loaded with a unit of measure, changing the yard
                // updates the field silently.
                if (DefaultUomId != null || _yardId == Guid.Empty)
                {
                    return;
                }
                NotifyChanged("YardId");
                SendAlert(AlertType.SelectedYardChanged);
            }
        }

        /// <summary>
        /// Can be set directly, but the next DeleteEnabled assignment overwrites it.
        /// </summary>
        public bool YardsEnabled
        {
            get { return _yardsEnabled; }
            set
            {
                _yardsEnabled = value;
                NotifyChanged("YardsEnabled");
            }
        }

    }


    /// <summary>
    /// Supplies display texts for the edit form. Each property looks up its text through
    /// Helper.GetTextOptionsText on every read, with no caching. The class raises no change
    /// notifications, so a binding shows a changed text only when it reads again.
    /// </summary>
    public class InventoryEditLabels
    {
        public string AccountClassLabel
        {
            get
            {
                // The TextBindingName member passed in selects the text; the returned string is
                // whatever the helper yields for that key.
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.AccountClass);
            }
        }

        public string AssignedCommoditiesLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelAssigned);
            }
        }

        public string BackgroundColorLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelBackground);
            }
        }

        public string CodeLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelCode);
            }
        }

        public string DefaultMenuButtonLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelDefaultMenu);
            }
        }

        public string DefaultPackLocationLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelDefaultLocation);
            }
        }

        public string DefaultPackUnitLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelDefaultUnit);
            }
        }

        public string DefaultUnitOfMeasureLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelUnitSubjectWeight);
            }
        }

        public string DisableInventoryProcessingLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelDisableInventoryProcessing);
            }
        }

        public string FerrousNonFerrousLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.FerrousNonFerrous);
            }
        }

        public string GeneralDisplay
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGeneral);
            }
        }

        public string GeneralLedgerCogsLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlCogs);
            }
        }

        public string GeneralLedgerDisplay
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGeneralLedger);
            }
        }

        public string GeneralLedgerIdDisplay
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlId);
            }
        }

        public string GeneralLedgerPurchasesLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlPurchases);
            }
        }

        public string GeneralLedgerRelatedCompanyTransactionsDisplay
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlRelatedCompanyTransactions);
            }
        }

        public string GeneralLedgerSalesLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlSales);
            }
        }

        /// <summary>
        /// Pairs with the related-company heading above as the two column headings for the GL id
        /// sets held by InventoryEditModel.
        /// </summary>
        public string GeneralLedgerThirdPartyTransactionsDisplay
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelGlThirdPartyTransactions);
            }
        }

        public string IsQuantityLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelIsQuantity);
            }
        }

        public string MinimumPriceLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelMimimumPrice);
            }
        }

        /// <summary>
        /// Uses LabelLocation, while DefaultPackLocationLabel uses LabelDefaultLocation, so the two
        /// location captions can differ.
        /// </summary>
        public string PackLocationLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelLocation);
            }
        }

        public string PackRequiresCountLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelRequiresBinCount);
            }
        }

        public string PackRowLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelRow);
            }
        }

        public string ParentInventoryItemLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelParentInventory);
            }
        }

        /// <summary>
        /// This label reads the LabelParentPrice key, while ParentInventoryItemLabel reads
        /// LabelParentInventory.
        /// </summary>
        public string ParentInventoryLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelParentPrice);
            }
        }

        /// <summary>
        /// Reads the same LabelPrice key as PriceLabel, so both captions always show the same text.
        /// </summary>
        public string ParentInventoryPriceLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelPrice);
            }
        }

        public string PriceLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelPrice);
            }
        }

        public string PrintDescriptionLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelPrintDescription);
            }
        }

        public string RelatedInventoryLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelRelatedInventory);
            }
        }

        /// <summary>
        /// Reads the TemplateIdentifierRequirement key rather than a reporting-group key, so
        /// changing that text also changes this caption.
        /// </summary>
        public string ReportingGroupLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.TemplateIdentifierRequirement);
            }
        }

        public string SalesPriceLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelSalesPrice);
            }
        }

        /// <summary>
        /// The key is used under its spelling LableSalesShrinkage in TextBindingName.
        /// </summary>
        public string SalesShrinkageLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LableSalesShrinkage);
            }
        }

        public string ShippingLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelShipping);
            }
        }

        public string ShippingToleranceLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelShippingTolerance);
            }
        }

        public string TaxableLabel
        {
            get {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelTaxable); }
        }

        public string TextColorLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelText);
            }
        }

        public string TextLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelTextOptions);
            }
        }

        public string TextSizeLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelTextSize);
            }
        }

        public string UnitInventoryLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelUnitInventory);
            }
        }

        /// <summary>
        /// Title of the edit view, taken from the LabelView key.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelView);
            }
        }

        /// <summary>
        /// Reads the LabelLabelYard key as it is named in TextBindingName.
        /// </summary>
        public string YardLabel
        {
            get
            {
                return Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LabelLabelYard);
            }
        }
    }



}
