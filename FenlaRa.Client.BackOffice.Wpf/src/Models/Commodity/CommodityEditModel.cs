/*
 * A WPF view model that holds one commodity's editable fields and the lookup lists that feed its
 * pickers. Each setter stores its value and raises a change notice through NotifyChanged from
 * ViewModelLite. Some setters also keep paired fields in step (IsActive with IsDisabled,
 * ShrinkDisplay with Shrink, each color string with its cached brush) or call SendAlert to tell
 * listeners about status, parent-item or yard changes. InventoryList must be assigned before
 * YardId is set to a non-empty value, because the yard setter filters the list last given to
 * InventoryList. Setting ScalePrice pushes the value into every PricingModel already in
 * PricingCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing;
using FenlaRa.Service.Contracts.BackOffice;
using Xceed.Wpf.Toolkit;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
  /// <summary>
  /// Change notices and SendAlert come from ViewModelLite; listeners receive property names as
  /// plain strings, so a renamed property must also have its string updated.
  /// </summary>
  public class CommodityEditModel : Classes.ViewModelLite
  {
    /// <summary>
    /// Runs Initialize so the collections exist before any binding or caller reads them.
    /// </summary>
    public CommodityEditModel()
    {
      Initialize();
    }

    /// <summary>
    /// Each assignment goes through the public setter, so every list raises its change notice
    /// during construction. RewardsUnitList is not set here and stays null until assigned.
    /// </summary>
    private void Initialize()
    {
      CommodityTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
      // ColorItem is the Xceed toolkit color entry type, used for the color pickers.
      ColorList = new ObservableCollection<ColorItem>();
      CommodityGroupList = new ObservableCollection<UserDefinedComboListViewModel>();
      CommodityFormPrintList = new ObservableCollection<UserDefinedComboListViewModel>();
      CommodityGovernmentMetalList = new ObservableCollection<UserDefinedComboListViewModel>();
      CommodityGovernmentMetalFormList = new ObservableCollection<UserDefinedComboListViewModel>();
      PaymentMethodList = new ObservableCollection<UserDefinedComboListViewModel>();
      CommodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
      CommodityInventoryList = new ObservableCollection<InventoryCommodityDataModel>();
      // Going through the setter also seeds the full inventory list, so a later YardId change
      // filters an empty list instead of a null one.
      InventoryList = new List<InventoryQuickListDataModel>();
      CommodityQuantityList = new ObservableCollection<UserDefinedComboListViewModel>();

      PricingCollection = new ObservableCollection<PricingModel>();
      RewardsCollection = new ObservableCollection<RewardModel>();

      YardList = new ObservableCollection<YardListDataViewModel>();
      PriceListCollection = new ObservableCollection<SpecialPriceListValueDataViewModel>();
    }

    /// <summary>
    /// Both color strings start as hex values that BrushConverter can parse, so the brush getters
    /// work before any color is assigned.
    /// </summary>
    private string _backgroundColor = "#000000";
    /// <summary>
    /// A null brush means it has to be rebuilt from the color string on its next read.
    /// </summary>
    private Brush _backgroundBrush;
    private string _code;
    private ObservableCollection<ColorItem> _colorList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityFormPrintList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityGovernmentMetalFormList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityGovernmentMetalList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityGroupList;
    private Guid? _commodityGroupUdlvId;
    private ObservableCollection<InventoryCommodityDataModel> _commodityInventoryList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityQuantityList;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityTypeList;
    private Guid _commodityTypeUdlvId;
    private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList;
    private Guid? _conditionalFormPrintUdlvId;
    private int _defaultPayment;
    private bool _deleteEnabled;
    private string _foregroundColor = "#FFFFFF";
    private Brush _foregroundBrush;
    private string _govDescription;
    private Guid? _govMetalFormUdlvId;
    private Guid? _govMetalUdlvId;
    private int _govValue;
    private Guid _id;
    private bool _initialIsParentItem;
    /// <summary>
    /// Holds the yard-filtered view that bindings read; it is replaced each time YardId is set to a
    /// non-empty value.
    /// </summary>
    private List<InventoryQuickListDataModel> _inventoryList;
    /// <summary>
    /// Holds the unfiltered list last given to InventoryList, which is the source for every yard
    /// filter.
    /// </summary>
    private List<InventoryQuickListDataModel> _fullInventoryList;
    private bool _isActive;
    private bool _isAutoAdd;
    private bool _isCommodity;
    private bool _isDisabled;
    private bool _isFreight;
    private bool _isGovExempt;
    private bool _isParentItem;
    private bool _isReward;
    private DateTime _lastModifiedDate;
    private decimal _maxPrice;
    private Guid? _maxPriceUomId;
    private string _menuText;
    private bool _needsVehicleIdentificationNumber;
    private CommodityInformation _parentCommodityInfo;
    private string _parentCommodityName;
    private string _parentCommodityPrice;
    private Guid _parentId;
    private ObservableCollection<UserDefinedComboListViewModel> _paymentMethodList;
    private ObservableCollection<PricingModel> _pricingCollection;
    private string _printDescription;
    private ObservableCollection<RewardModel> _rewardCollection;
    private ObservableCollection<UserDefinedComboListViewModel> _rewardsUnitList;
    private int? _rewardTier;
    private decimal _scalePrice;
    private Guid? _scaleUomId;
    private SpecialPriceListValueDataViewModel _selectedPriceList;
    /// <summary>
    /// Holds shrink as a fraction, while the display field holds the same value as a percentage.
    /// </summary>
    private decimal _shrink;
    private decimal _shrinkDisplay;
    private bool _taxable;

    /// <summary>
    /// Default font size in effect until TextSize is set.
    /// </summary>
    private int _textSize = 12;
    private Guid _yardId;
    private ObservableCollection<YardListDataViewModel> _yardList;
    private ObservableCollection<SpecialPriceListValueDataViewModel> _priceListCollection;
    private int _activeYardCount;
    private decimal _wipCost;
    private Guid? _wipUomId;

    /// <summary>
    /// Built lazily: the brush is created on first read after the color changes and is then reused
    /// until BackgroundColor is set again.
    /// </summary>
    public Brush BackgroundBrush
    {
      get
      {
        if (_backgroundBrush == null)
        {
          var brushConverter = new BrushConverter();
          // BrushConverter parses hex or named color strings. Because of the "as" cast, a result
          // that is not a SolidColorBrush is stored as null, so the next read tries to convert
          // again.
          _backgroundBrush = brushConverter.ConvertFrom(BackgroundColor) as SolidColorBrush;
        }
        return _backgroundBrush;
      }
    }

    public string BackgroundColor
    {
      get { return _backgroundColor; }
      // A null or empty value is ignored and the previous color is kept. Only BackgroundBrush is
      // announced; there is no notice for BackgroundColor itself.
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

    /// <summary>
    /// Derived from IsGovExempt, whose setter raises this name so bound controls update.
    /// </summary>
    public bool CanEditGov
    {
      get { return !_isGovExempt; }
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

    public ObservableCollection<ColorItem> ColorList
    {
      get { return _colorList; }
      set
      {
        _colorList = value;
        NotifyChanged("ColorList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityFormPrintList
    {
      get { return _commodityFormPrintList; }
      set
      {
        _commodityFormPrintList = value;
        NotifyChanged("CommodityFormPrintList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityGovernmentMetalFormList
    {
      get { return _commodityGovernmentMetalFormList; }
      set
      {
        _commodityGovernmentMetalFormList = value;
        NotifyChanged("CommodityGovernmentMetalFormList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityGovernmentMetalList
    {
      get { return _commodityGovernmentMetalList; }
      set
      {
        _commodityGovernmentMetalList = value;
        NotifyChanged("CommodityGovernmentMetalList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityGroupList
    {
      get { return _commodityGroupList; }
      set
      {
        _commodityGroupList = value;
        NotifyChanged("CommodityGroupList");
      }
    }

    public Guid? CommodityGroupUdlvId
    {
      get { return _commodityGroupUdlvId; }
      set
      {
        _commodityGroupUdlvId = value;
        NotifyChanged("CommodityGroupUdlvId");
      }
    }

    public ObservableCollection<InventoryCommodityDataModel> CommodityInventoryList
    {
      get { return _commodityInventoryList; }
      set
      {
        _commodityInventoryList = value;
        NotifyChanged("CommodityInventoryList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityQuantityList
    {
      get { return _commodityQuantityList; }
      set
      {
        _commodityQuantityList = value;
        NotifyChanged("CommodityQuantityList");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityTypeList
    {
      get { return _commodityTypeList; }
      set
      {
        _commodityTypeList = value;
        NotifyChanged("CommodityTypeList");
      }
    }

    public Guid CommodityTypeUdlvId
    {
      get { return _commodityTypeUdlvId; }
      set
      {
        _commodityTypeUdlvId = value;
        NotifyChanged("CommodityTypeUdlvId");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
    {
      get { return _commodityUnitList; }
      set
      {
        _commodityUnitList = value;
        NotifyChanged("CommodityUnitList");
      }
    }

    public Guid? ConditionalFormPrintUdlvId
    {
      get { return _conditionalFormPrintUdlvId; }
      set
      {
        _conditionalFormPrintUdlvId = value;
        NotifyChanged("ConditionalFormPrintUdlvId");
      }
    }

    /// <summary>
    /// Auto-property with no change notice, so the view does not see changes made after binding.
    /// </summary>
    public decimal DefaultItemValue { get; set; }

    public int DefaultPayment
    {
      get { return _defaultPayment; }
      set
      {
        _defaultPayment = value;
        NotifyChanged("DefaultPayment");
      }
    }

    public bool DeleteEnabled
    {
      get { return _deleteEnabled; }
      set
      {
        _deleteEnabled = value;
        NotifyChanged("DeleteEnabled");
      }
    }

    /// <summary>
    /// Works the same way as BackgroundBrush, but uses the foreground color string.
    /// </summary>
    public Brush ForegroundBrush
    {
      get
      {
        if (_foregroundBrush == null)
        {
          var brushConverter = new BrushConverter();
          _foregroundBrush = brushConverter.ConvertFrom(ForegroundColor) as SolidColorBrush;
        }
        return _foregroundBrush;
      }
    }

    public string ForegroundColor
    {
      get { return _foregroundColor; }
      // As with the background, a null or empty value is ignored, and only ForegroundBrush is
      // announced.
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

    public string GovDescription
    {
      get { return _govDescription; }
      set
      {
        _govDescription = value;
        NotifyChanged("GovDescription");
      }
    }

    public Guid? GovMetalFormUdlvId
    {
      get { return _govMetalFormUdlvId; }
      set
      {
        _govMetalFormUdlvId = value;
        NotifyChanged("GovMetalFormUdlvId");
      }
    }

    public Guid? GovMetalUdlvId
    {
      get { return _govMetalUdlvId; }
      set
      {
        _govMetalUdlvId = value;
        NotifyChanged("GovMetalUdlvId");
      }
    }

    public int GovValue
    {
      get { return _govValue; }
      set
      {
        _govValue = value;
        NotifyChanged("GovValue");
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
    /// Both fields get the same list reference. A later YardId change replaces only the filtered
    /// field, so the full list stays available for the next yard.
    /// </summary>
    public List<InventoryQuickListDataModel> InventoryList
    {
      get { return _inventoryList; }
      set
      {
        _inventoryList = value;
        _fullInventoryList = value;
        NotifyChanged("InventoryList");
      }
    }

    /// <summary>
    /// Writes the disabled field directly, so no IsDisabled notice is raised. The StatusChange
    /// alert fires on every set, even when the value does not change.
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

    public bool IsAdvance { get; set; }

    public bool IsAutoAdd
    {
      get { return _isAutoAdd; }
      set
      {
        _isAutoAdd = value;
        NotifyChanged("IsAutoAdd");
      }
    }

    public bool IsCommodity
    {
      get { return _isCommodity; }
      set
      {
        _isCommodity = value;
        NotifyChanged("IsCommodity");
      }
    }

    /// <summary>
    /// Mirrors IsActive the other way round, but raises neither an IsActive notice nor a status
    /// alert.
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

    public bool IsFreight
    {
      get { return _isFreight; }
      set
      {
        _isFreight = value;
        NotifyChanged("IsFreight");
      }
    }

    /// <summary>
    /// Raises CanEditGov as well, because that value is computed from this flag.
    /// </summary>
    public bool IsGovExempt
    {
      get { return _isGovExempt; }
      set
      {
        _isGovExempt = value;
        NotifyChanged("IsGovExempt");
        NotifyChanged("CanEditGov");
      }
    }

    /// <summary>
    /// The alerts go out after the property notice, in a fixed order: actions are invalidated
    /// first, then the parent change is announced.
    /// </summary>
    public bool IsParentItem
    {
      get { return _isParentItem; }
      set
      {
        _isParentItem = value;
        NotifyChanged("IsParentItem");
        SendAlert(AlertType.InvalidateActionsRequired);
        SendAlert(AlertType.IsParentChanged);
      }
    }

    public bool IsReward
    {
      get { return _isReward; }
      set
      {
        _isReward = value;
        NotifyChanged("IsReward");
      }
    }

    public DateTime LastModifiedDate
    {
      get { return _lastModifiedDate; }
      set
      {
        _lastModifiedDate = value;
        NotifyChanged("LastModifiedDate");
      }
    }

    /// <summary>
    /// Formats the date with the current culture's default DateTime format. LastModifiedDate's
    /// setter does not raise this name, so the text refreshes only when the view reads it again.
    /// </summary>
    public string LastUpdateText
    {
      get { return string.Format("Last Updated: {0}", LastModifiedDate); }
    }

    public decimal MaxPrice
    {
      get { return _maxPrice; }
      set
      {
        _maxPrice = value;
        NotifyChanged("MaxPrice");
      }
    }

    public Guid? MaxPriceUomId
    {
      get { return _maxPriceUomId; }
      set
      {
        _maxPriceUomId = value;
        NotifyChanged("MaxPriceUomId");
      }
    }

    public string MenuText
    {
      get { return _menuText; }
      set
      {
        _menuText = value;
        NotifyChanged("MenuText");
      }
    }

    public bool NeedsVehicleIdentificationNumber
    {
      get { return _needsVehicleIdentificationNumber; }
      set
      {
        _needsVehicleIdentificationNumber = value;
        NotifyChanged("NeedsVehicleIdentificationNumber");
      }
    }

    /// <summary>
    /// Calls ComboListRepository.GetOperator on every read instead of caching the result.
    /// </summary>
    public List<string> OperatorList
    {
      get { return ComboListRepository.GetOperator(); }
    }
    public CommodityInformation ParentCommodityInfo
    {
      get { return _parentCommodityInfo; }
      set
      {
        _parentCommodityInfo = value;
        NotifyChanged("ParentCommodityInfo");
      }
    }

    public string ParentCommodityName
    {
      get { return _parentCommodityName; }
      set
      {
        _parentCommodityName = value;
        NotifyChanged("ParentCommodityName");
      }
    }

    public string ParentCommodityPrice
    {
      get { return _parentCommodityPrice; }
      set
      {
        _parentCommodityPrice = value;
        NotifyChanged("ParentCommodityPrice");
      }
    }

    public Guid ParentId
    {
      get { return _parentId; }
      set
      {
        _parentId = value;
        NotifyChanged("ParentId");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> PaymentMethodList
    {
      get { return _paymentMethodList; }
      set
      {
        _paymentMethodList = value;
        NotifyChanged("PaymentMethodList");
      }
    }

    public ObservableCollection<SpecialPriceListValueDataViewModel> PriceListCollection
    {
      get { return _priceListCollection; }
      set
      {
        _priceListCollection = value;
        NotifyChanged("PriceListCollection");
      }
    }

    public ObservableCollection<PricingModel> PricingCollection
    {
      get { return _pricingCollection; }
      set
      {
        _pricingCollection = value;
        NotifyChanged("PricingCollection");
      }
    }

    /// <summary>
    /// Fills MenuText only while it is null or empty. For example, setting "Copper" first also sets
    /// MenuText to "Copper"; setting "Brass" afterwards leaves MenuText as "Copper". The MenuText
    /// notice is raised before the PrintDescription notice.
    /// </summary>
    public string PrintDescription
    {
      get { return _printDescription; }
      set
      {
        _printDescription = value;
        if (string.IsNullOrEmpty(MenuText))
        {
          MenuText = value;
        }
        NotifyChanged("PrintDescription");
      }
    }

    public bool RequireVerifyImage { get; set; }

    public ObservableCollection<RewardModel> RewardsCollection
    {
      get { return _rewardCollection; }
      set
      {
        _rewardCollection = value;
        NotifyChanged("RewardsCollection");
      }
    }

    public ObservableCollection<UserDefinedComboListViewModel> RewardsUnitList
    {
      get { return _rewardsUnitList; }
      set
      {
        _rewardsUnitList = value;
        NotifyChanged("RewardsUnitList");
      }
    }

    public int? RewardTier
    {
      get { return _rewardTier; }
      set
      {
        _rewardTier = value;
        NotifyChanged("RewardTier");
      }
    }

    /// <summary>
    /// No notice is raised for ScalePrice itself. Each PricingModel present at the time of the set
    /// is updated; models added later keep their own value. PricingCollection must be non-null
    /// here.
    /// </summary>
    public decimal ScalePrice
    {
      get { return _scalePrice; }
      set
      {
        _scalePrice = value;
        foreach (var price in PricingCollection)
        {
          price.ScalePrice = value;
        }
      }
    }

    public Guid? ScaleUomId
    {
      get { return _scaleUomId; }
      set
      {
        _scaleUomId = value;
        NotifyChanged("ScaleUomId");
      }
    }

    public SpecialPriceListValueDataViewModel SelectedPriceList
    {
      get { return _selectedPriceList; }
      set
      {
        _selectedPriceList = value;
        NotifyChanged("SelectedPriceList");
      }
    }

    public decimal Shrink
    {
      get { return _shrink; }
      set
      {
        _shrink = value;
        NotifyChanged("Shrink");
      }
    }

    /// <summary>
    /// The value is a percentage, and Shrink stores it divided by 100.
    /// </summary>
    public decimal ShrinkDisplay
    {
      get { return _shrinkDisplay; }
      set
      {
        _shrinkDisplay = value;
        // Decimal division keeps the result exact: 2.5 becomes 0.025 and 100 becomes 1.
        Shrink = value/100;
        // Zero returns early after Shrink is set, so no ShrinkDisplay notice is raised for it.
        if (value == 0)
          return;
        NotifyChanged("ShrinkDisplay");
      }
    }

    /// <summary>
    /// Auto-properties here raise no change notices.
    /// </summary>
    public Guid? SmallestPurchaseQuantityUdlvId { get; set; }

    public decimal StandardWeight { get; set; }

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
      get { return _textSize; }
      set
      {
        _textSize = value;
        NotifyChanged("TextSize");
      }
    }

    public Guid YardId
    {
      get { return _yardId; }
      set
      {
        _yardId = value;
        // An empty id is stored, but InventoryList is left as it was and no notices or alerts are
        // raised.
        if (_yardId == Guid.Empty)
          return;
        // The list is filtered from the full list last assigned to InventoryList, so each yard
        // change sees entries for every yard. InventoryList must not be null.
        _inventoryList = _fullInventoryList.Where(list => list.YardId == _yardId).ToList();
        // Notices go out in order: the filtered list first, then the yard alert, then YardId. This
        // means alert handlers already see the new InventoryList.
        NotifyChanged("InventoryList");
        SendAlert(AlertType.SelectedYardChanged);
        NotifyChanged("YardId");
      }
    }

    public ObservableCollection<YardListDataViewModel> YardList
    {
      get { return _yardList; }
      set
      {
        _yardList = value;
        NotifyChanged("YardList");
      }
    }

    /// <summary>
    /// Plain notifying property; nothing in this class sets or reads it.
    /// </summary>
    public int ActiveYardCount
    {
      get { return _activeYardCount; }
      set
      {
        _activeYardCount = value;
        NotifyChanged("ActiveYardCount");
      }
    }

    public decimal WIPCost
    {
      get { return _wipCost; }
      set
      {
        _wipCost = value;
        NotifyChanged("WIPCost");
      }
    }

    public Guid? WIPUomId
    {
      get { return _wipUomId; }
      set
      {
        _wipUomId = value;
        NotifyChanged("WIPUomId");
      }
    }
  }
}
