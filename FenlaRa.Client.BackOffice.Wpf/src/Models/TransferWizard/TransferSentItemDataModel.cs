/*
 * Models one material row in a transfer wizard, holding its inventory pick, unit of measure,
 * weights and costs, and raising change notifications so WPF bindings stay current. When the
 * constructor gets a parent, it copies the parent's inventory list into a CollectionViewSource
 * that only shows items from the parent's yard. Picking an inventory item fills in the id, the
 * unit, the description and the cost fields, then passes the row to a WeightConversionVisitor.
 * Setting AverageCost, NetWeight (directly or through OrderWeight) or MarginCost reruns
 * CalculateTotalCost. That method converts the net weight from ScaleUnitOfMeasure to pounds and
 * multiplies it by AverageCost.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Data;
    using System.Windows.Threading;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
    using FenlaRa.Service.Contracts.BackOffice;
    using Shared;
    using System.Windows;
    using Classes;
    using CODE.Framework.Wpf.Mvvm;
    using Helpers;

    /// <summary>
    ///     This class is meant to house the transfer items
    /// </summary>
    public class TransferSentItemDataModel : ViewModelLite, IWeightConvertable, IVisitable<IWeightConversionVisitor>
    {
        #region Fields (35)

        /// <summary>
        /// This is a public field, not a property, so it raises no change notification and WPF
        /// bindings cannot target it.
        /// </summary>
        public bool IsCopied;
        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();
        private ObservableCollection<InventoryQuickListDataModel> _inventoryList = new ObservableCollection<InventoryQuickListDataModel>();
        /// <summary>
        /// Starts as an empty view with no Source. The constructor replaces it only when the parent
        /// supplies an inventory list.
        /// </summary>
        private CollectionViewSource _inventoryView = new CollectionViewSource();
        private decimal _averageCost;
        private Visibility _costRowVisibility = Visibility.Collapsed;
        private Guid _marginUnitOfMeasureId;
        private Visibility _editInventoryVisibility;
        private decimal _expectedNetWeight;
        /// <summary>
        /// The ScaleUnitOfMeasureId getter substitutes YardOptions.DefaultUomId whenever this is
        /// null.
        /// </summary>
        private Nullable<Guid> _scaleUnitOFMeasureId;
        private string _averageCostDisplay;
        private decimal _cost;
        private decimal _grossWeight;
        private string _grossWeightDisplay;
        private string _internalPackNumber;
        private decimal _inventoryCost;
        private Guid _inventoryId;
        private decimal _marginCost;
        private string _marginCostDisplay;
        private decimal _netWeight;
        private string _netWeightDisplay;
        private decimal _orderWeight;
        private int _packListUnits;
        /// <summary>
        /// A nullable struct that carries the parent's inventory list, yard id and item collection.
        /// It is null when the row is built without a parent, and then yard filtering and row
        /// removal do nothing.
        /// </summary>
        private TransferSentHeadDataModel.TransferHeadToItemDataModel? _parentItems;
        private decimal _preFreightChargeCost;
        private string _scalePriceDisplay;
        private InventoryQuickListDataModel _selectedInventory;
        private UserDefinedComboListViewModel _selectedUnit;
        private decimal _tareWeight;
        private string _tareWeightDisplay;
        private decimal _totalOnHand;
        private decimal _totalPacked;
        private Guid _unitOfMeasureId;
        #endregion Fields

        #region Constructors (1)

        /// <summary>
        /// Assigns _parentItems first, because InventoryFilter reads it as soon as the view gets
        /// its Source below.
        /// </summary>
        public TransferSentItemDataModel(TransferSentHeadDataModel.TransferHeadToItemDataModel? parentItems = null)
        {
            _parentItems = parentItems;
            // With no parent or no inventory list, InventoryList stays empty and InventoryView
            // keeps its empty default.
            if (_parentItems != null && _parentItems.Value.InventoryList != null)
            {
                foreach (var invItem in _parentItems.Value.InventoryList)
                {
                    InventoryList.Add(invItem);
                }
                InventoryView = new CollectionViewSource();
                // The filter is attached before Source is set, so the first view built from the
                // list is already limited to the parent's yard.
                InventoryView.Filter += InventoryFilter;
                InventoryView.Source = InventoryList;
                InventoryView.View.Refresh();
            }

            Id = Guid.NewGuid();
            TransferSentHeadId = Guid.Empty;
            // An empty id skips the inventory lookup in the InventoryId setter, so nothing is
            // preselected here.
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            // At this point CommodityUnitList is still empty, so this assignment raises the unit
            // alert but cannot pick a SelectedUnit.
            UnitOfMeasureId = YardOptions.DefaultUomId;
            ItemStatus = TransferItemStatus.Default;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            AverageCost = 0;
            Cost = 0;
            DateCreated = DateTime.Now;
            IsSaved = false;
            Sequence = 0;
            GrossWeight = 0;
            TareWeight = 0;
            // Setting AverageCost and NetWeight runs CalculateTotalCost. ScaleUnitOfMeasure is only
            // assigned further down, so these first runs see it unset.
            NetWeight = 0;
            // Besides recalculating Cost, a zero margin leaves CostRowVisibility collapsed.
            MarginCost = 0;
            InternalPackNumber = string.Empty;
            PackId = Guid.Empty;
            ExpectedNetWeight = 0;
            ExpectedNumberOfPacks = 0;
            MarginUnitOfMeasureId = YardOptions.DefaultUomId;
            // The id and the code are set separately, and nothing here keeps ScaleUnitOfMeasure in
            // line with ScaleUnitOfMeasureId.
            ScaleUnitOfMeasureId = YardOptions.DefaultUomId;
            ScaleUnitOfMeasure = "LB";
            UseMarginCost = false;
            MarginUnitOfMeasure = string.Empty;
            // Enumerable.First throws InvalidOperationException if TextOptions.TextList holds no
            // RemoveMaterialRow entry, so constructing a row needs that text loaded.
            RemoveMaterialRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemoveMaterialRow).Text,
                execute: (action, o) => RemoveMaterialRow());
            // Overrides the field's default of Visible, which is the zero value of the enum.
            EditInventoryVisibility = Visibility.Hidden;
        }

        #endregion Constructors

        public Visibility EditInventoryVisibility
        {
            get { return _editInventoryVisibility; }
            set
            {
                _editInventoryVisibility = value;
                NotifyChanged("EditInventoryVisibility");
            }
        }

        /// <summary>
        /// A null stored value reads back as YardOptions.DefaultUomId. The setter raises no change
        /// notification.
        /// </summary>
        public Nullable<Guid> ScaleUnitOfMeasureId
        {
            get {
                return _scaleUnitOFMeasureId != null
                    ? _scaleUnitOFMeasureId
                    : YardOptions.DefaultUomId;
            }
            set { _scaleUnitOFMeasureId = value;
            }
        }

        public string ScaleUnitOfMeasure { get; set; }

        public ViewAction RemoveMaterialRowCommand { get; set; }

        public Nullable<Guid> PackTypeUdlvId { get; set; }


        public Visibility CostRowVisibility
        {
            get { return _costRowVisibility; }
            set
            {
                _costRowVisibility = value;
                NotifyChanged("CostRowVisibility");
            }
        }

        public Nullable<Int64> PackNumber { get; set; }

        #region Properties (32)

        public bool IsSaved { get; set; }

        public Guid Id { get; set; }

        public Guid PackId { get; set; }


        public Guid TransferSentHeadId { get; set; }


        /// <summary>
        /// Looks up the inventory only when the id is non-empty, the list has items and nothing is
        /// selected yet, so changing the id after a selection leaves SelectedInventory alone.
        /// </summary>
        public Guid InventoryId
        {
            get { return _inventoryId; }
            set
            {
                _inventoryId = value;
                // The SelectedInventory setter stores its value before it sets InventoryId, so
                // this null check stops the two setters from calling each other again.
                if (_inventoryId != Guid.Empty && InventoryList.Any() && SelectedInventory == null)
                {
                    SelectedInventory = InventoryList.FirstOrDefault(inv => inv.Id == _inventoryId);
                }
            }
        }

        /// <summary>
        /// Raises AlertType.UnitOfMeasureChanged on every assignment, including repeats of the same
        /// value and the constructor's default.
        /// </summary>
        public Guid UnitOfMeasureId
        {
            get { return _unitOfMeasureId; }
            set
            {
                _unitOfMeasureId = value;
                SendAlert(AlertType.UnitOfMeasureChanged);
                // Matches the guard in InventoryId. SelectedUnit stores its value before setting
                // UnitOfMeasureId, so there is no re-entry. An id with no match in
                // CommodityUnitList leaves SelectedUnit null.
                if (_unitOfMeasureId != Guid.Empty && CommodityUnitList.Any() && SelectedUnit == null)
                {
                    SelectedUnit = CommodityUnitList.FirstOrDefault(unit => unit.Id == _unitOfMeasureId);
                }
            }
        }

        public Guid ParentId { get; set; }

        public TransferItemStatus ItemStatus { get; set; }

        public string UnitOfMeasure { get; set; } //Commodity Code

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public DateTime DateCreated { get; set; }

        public int Sequence { get; set; }

        public decimal TotalOnHand
        {
            get { return _totalOnHand; }
            set
            {
                _totalOnHand = value;
                NotifyChanged("TotalOnHand");
                NotifyChanged("TotalOnHandDisplay");
            }
        }

        /// <summary>
        /// Math.Round on a decimal rounds midpoints to even, so 12.345 shows as "12.34" and 12.355
        /// as "12.36".
        /// </summary>
        public string TotalOnHandDisplay { get { return string.Format("{0:0.00}", Math.Round(TotalOnHand, 2)); } }

        public decimal TotalPacked
        {
            get { return _totalPacked; }
            set
            {
                _totalPacked = value;
                NotifyChanged("TotalPacked");
                NotifyChanged("TotalPackedDisplay");
            }
        }

        public string TotalPackedDisplay { get { return string.Format("{0:0.00}", Math.Round(TotalPacked, 2)); } }

        /// <summary>
        /// The display strings this notifies read ConvertedAverageCost, not this value. Cost is
        /// recalculated before the notifications go out.
        /// </summary>
        public decimal AverageCost
        {
            get { return _averageCost; }
            set
            {
                _averageCost = value;
                CalculateTotalCost();
                NotifyChanged("AverageCostDisplay");
                NotifyChanged("ScalePriceDisplay");
            }
        }

        /// <summary>
        ///     Inventory Gl Cost
        /// </summary>
        public decimal InventoryCost
        {
            get { return _inventoryCost; }
            set
            {
                _inventoryCost = value;
                NotifyChanged("InventoryCost");
                NotifyChanged("InventoryCostDisplay");
            }
        }

        /// <summary>
        /// In margin mode, MarginCost 0.25 and ExpectedNetWeight 1000 give "250.00". Otherwise the
        /// result is ConvertedAverageCost times ExpectedNetWeight, rounded to two places.
        /// </summary>
        public string InventoryCostDisplay
        {
            get
            {
                if (UseMarginCost)
                {
                    return string.Format("{0:0.00}", Math.Round(MarginCost*ExpectedNetWeight, 2));
                }
                return string.Format("{0:0.00}", Math.Round((ConvertedAverageCost * ExpectedNetWeight), 2));
            }
        }


        /// <summary>
        ///     Total Cost
        /// </summary>
        public decimal Cost
        {
            get { return _cost; }
            // Any value assigned here lasts only until AverageCost, NetWeight or MarginCost
            // changes, because CalculateTotalCost then overwrites it.
            set { _cost = value; NotifyChanged("Cost"); NotifyChanged("CostDisplay"); }
        }

        public string CostDisplay { get { return string.Format("{0:0.00}", Math.Round(Cost,2)); } }

        public decimal PreFreightChargeCost
        {
            get { return _preFreightChargeCost; }
            set { _preFreightChargeCost = value; NotifyChanged("PreFreightChargeCost"); }
        }

        public string GrossWeightDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(GrossWeight, 2)); }
            set { _grossWeightDisplay = value; NotifyChanged("GrossWeightDisplay"); }
        }
        public string TareWeightDisplay
        {
            get { return string.Format("{0:0.00}", Math.Round(TareWeight, 2)); }
            set { _tareWeightDisplay = value; NotifyChanged("TareWeightDisplay"); }
        }
        public string NetWeightDisplay
        {
            get { return string.Format("{0:0.00}",Math.Round(NetWeight,2)); }
            set { _netWeightDisplay = value; NotifyChanged("NetWeightDisplay"); }
        }


        public string ScalePriceDisplay
        {
            // Four decimals followed by the unit code, for example ConvertedAverageCost 0.12345
            // with unit LB shows "0.1234 /LB". AverageCostDisplay differs only in its spacing
            // around the slash.
            get { return string.Format("{0:0.0000}",Math.Round(ConvertedAverageCost,4)) + " /" + UnitOfMeasure; }
            set { _scalePriceDisplay = value; }
        }

        public string AverageCostDisplay
        {
            get { return string.Format("{0:0.0000}",Math.Round(ConvertedAverageCost,4)) + "  / " + UnitOfMeasure; }
            set { _averageCostDisplay = value; }
        }

        /// <summary>
        ///     used as a replacement to getting the inventory to display while editing Transfer Items
        ///     especially helpful when creating a transfer concurrently from a local message service
        /// </summary>
        public string InventoryCode { get; set; }

        /// <summary>
        /// Copies the order weight into NetWeight, which recalculates Cost. Setting NetWeight
        /// directly does not change OrderWeight.
        /// </summary>
        public decimal OrderWeight
        {
            get { return _orderWeight; }
            set
            {
                _orderWeight = value;
                NetWeight = _orderWeight;
            }
        }


        /// <summary>
        ///     Gross
        /// </summary>
        public decimal GrossWeight
        {
            get { return _grossWeight; }
            set { _grossWeight = value; NotifyChanged("GrossWeight"); NotifyChanged("GrossWeightDisplay"); }
        }


        /// <summary>
        ///     Tare
        /// </summary>
        public decimal TareWeight { get { return _tareWeight; } set { _tareWeight = value; NotifyChanged("TareWeight"); NotifyChanged("TareWeightDisplay"); } }

        /// <summary>
        ///     Temp Gross
        /// </summary>
        public decimal TempGrossWeight { get; set; }


        /// <summary>
        ///     Temp Tare
        /// </summary>
        public decimal TempTareWeight { get; set; }


        /// <summary>
        ///     Net
        /// </summary>
        public decimal NetWeight
        {
            get { return _netWeight; }
            set
            {
                _netWeight = value;
                // Cost is updated before the NetWeight notifications, so anything reacting to them
                // already sees the new cost.
                CalculateTotalCost(); 
                NotifyChanged("NetWeight");
                NotifyChanged("NetWeightDisplay");
            }
        }

        public decimal MarginCost
        {
            get
            {
                return _marginCost;
            }
            set
            {
                _marginCost = value;
                CalculateTotalCost();
                // Only a positive margin shows the cost row. Zero or negative values collapse it.
                CostRowVisibility = _marginCost > 0
                    ? Visibility.Visible
                    : Visibility.Collapsed;
                NotifyChanged("MarginCostDisplay");
                NotifyChanged("InventoryCostDisplay");
            }
        }

        public string ExpectedWeightUnitOfMeasure
        {
            get
            {
                // In margin mode the code comes from the CommodityUnitList entry whose id is
                // MarginUnitOfMeasureId, or an empty string if none matches. Otherwise it is the
                // row's current UnitOfMeasure code.
                if (UseMarginCost)
                {
                    var selectedUnitOfMeasure = CommodityUnitList.FirstOrDefault(x => x.Id == MarginUnitOfMeasureId);
                    
                    return selectedUnitOfMeasure != null ? selectedUnitOfMeasure.CodeValue : string.Empty;                    
                }
                else
                {
                    return UnitOfMeasure;
                }
                
            }
        }

        public string MarginCostDisplay { get { return string.Format("{0:0.00}", Math.Round(MarginCost, 2)); } set { _marginCostDisplay = value; } }

        /// <summary>
        ///     Needs to be Bound by View fro Combo
        /// </summary>
        public CollectionViewSource InventoryView
        {
            get { return _inventoryView; }
            set { _inventoryView = value; }
        }

        public ObservableCollection<InventoryQuickListDataModel> InventoryList
        {
            get { return _inventoryList; }
            set
            {
                _inventoryList = value;
                NotifyChanged("InventoryList");
            }
        }

        /// <summary>
        /// Assigning null stores null and returns without a notification, leaving every field that
        /// an earlier selection filled in as it was.
        /// </summary>
        public InventoryQuickListDataModel SelectedInventory
        {
            get { return _selectedInventory; }
            set
            {
                _selectedInventory = value;
                if (_selectedInventory == null)
                {
                    return;
                }

                InventoryId = _selectedInventory.Id;
                MaterialDisplay = _selectedInventory.Code;
                InventoryCode = _selectedInventory.Code;
                // An item with no DefaultUnitOfMeasure keeps the current UnitOfMeasureId;
                // otherwise the item's PriceUomId is used. If no list entry matches, SelectedUnit
                // becomes null, and UnitOfMeasureId and UnitOfMeasure keep their old values.
                SelectedUnit = _selectedInventory.DefaultUnitOfMeasure == null
                    ? CommodityUnitList.FirstOrDefault(unit => unit.Id == UnitOfMeasureId)
                    : CommodityUnitList.FirstOrDefault(unit => unit.Id == SelectedInventory.PriceUomId);
                Description = _selectedInventory.InventoryName;
                // Setting AverageCost here also recalculates Cost.
                AverageCost = _selectedInventory.AverageCost;
                TotalOnHand = _selectedInventory.TotalOnHand;
                TotalPacked = _selectedInventory.TotalPacked;
                InventoryCost = _selectedInventory.TotalCost;

                NotifyChanged("SelectedInventory");
                // Runs last, after the unit and costs are in place. The visitor gets the default
                // scale weight as one code and the selected unit's code as the other, or the
                // default scale weight again when no unit is selected.
                Accept(new Classes.Visitors.WeightConversionVisitor(YardOptions.DefaultScaleWeight.ToString(), SelectedUnit != null
                        ? SelectedUnit.CodeValue
                        : YardOptions.DefaultScaleWeight.ToString()));
            }
        }

        /// <summary>
        /// Has no change notification. Unit lookups in UnitOfMeasureId, SelectedInventory and
        /// ExpectedWeightUnitOfMeasure find nothing until this list is filled.
        /// </summary>
        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }

        public string MaterialDisplay { get; set; }

        /// <summary>
        ///     Selected unit of measure
        /// </summary>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get { return _selectedUnit; }
            set
            {                
                _selectedUnit = value;
                if (_selectedUnit == null)
                {
                    return;
                }                
                // Goes through the UnitOfMeasureId setter, so picking a unit also raises the
                // unit-of-measure alert. UnitOfMeasure is an auto-property and raises no
                // notification of its own.
                UnitOfMeasureId = _selectedUnit.Id;
                UnitOfMeasure = _selectedUnit.CodeValue;
                NotifyChanged("SelectedUnit");                
            }
        }

        public string InternalPackNumber
        {
            get { return _internalPackNumber; }
            set { _internalPackNumber = value; NotifyChanged("InternalPackNumber"); }
        }

        public int PackListUnits
        {
            get { return _packListUnits; }
            set { _packListUnits = value; NotifyChanged("PackListUnits"); }
        }

        private decimal _convertedGross;
        public decimal ConvertedGross
        {
            get { return _convertedGross; }
            set { _convertedGross = value; NotifyChanged("ConvertedGross"); }
        }
        private decimal _convertedTare;
        public decimal ConvertedTare
        {
            get { return _convertedTare; }
            set { _convertedTare = value; NotifyChanged("ConvertedTare"); }
        }
        private decimal _convertedNet;
        public decimal ConvertedNet
        {
            get { return _convertedNet; }
            set { _convertedNet = value; NotifyChanged("ConvertedNet"); }
        }
        private string _convertedUnitOfMeasure;
        public string ConvertedUnitOfMeasure
        {
            get { return _convertedUnitOfMeasure; }
            set { _convertedUnitOfMeasure = value; NotifyChanged("ConvertedUnitOfMeasure"); }
        }

        private string _packUnitOfMeasure;

        public string PackUnitOfMeasure
        {
            get { return _packUnitOfMeasure; }
            set { _packUnitOfMeasure = value; NotifyChanged("PackUnitOfMeasure"); }
        }

        private decimal _convertedAverageCost;
        public decimal ConvertedAverageCost
        {
            get { return _convertedAverageCost; }
            // Notifies all three display strings that read this value, because they have no other
            // trigger when a conversion changes it.
            set { _convertedAverageCost = value; NotifyChanged("ConvertedAverageCost"); NotifyChanged("AverageCostDisplay"); NotifyChanged("ScalePriceDisplay"); NotifyChanged("InventoryCostDisplay"); }
        }


        private string _description;



        #endregion Properties

        #region Methods (4)

        /// <summary>
        ///     Calculates the total cost from the net weight in the selected units of measure and
        ///     the average cost of that weight per that unit
        /// </summary>
        public void CalculateTotalCost()
        {
            //First convert the Net Weight to pounds
            ConversionWeight fromWeight = Classes.Helpers.UnitOfMeasureHelper.GetConversionWeightEnum(ScaleUnitOfMeasure);
            // Whatever ScaleUnitOfMeasure holds is converted to pounds before pricing, so
            // AverageCost is treated as a price per pound.
            ConversionWeight toWeight = Classes.Helpers.UnitOfMeasureHelper.GetConversionWeightEnum("LB");
            // The pound weight is rounded to four places before the multiplication and the product
            // is rounded again. With ScaleUnitOfMeasure "LB", NetWeight 100 and AverageCost 0.35,
            // Cost becomes 35.
            var poundEquivalent = Math.Round(UnitConverter.ConvertToUnit(NetWeight, fromWeight, toWeight, false),4);
            Cost =  Math.Round(AverageCost * poundEquivalent,4); 
        }

        public void DefaultItemValues()
        {
            // Setting NetWeight to zero also recalculates Cost from that zero weight.
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
        }

        private void RemoveMaterialRow()
        {
            // A row built without a parent cannot remove itself, so the command does nothing.
            // Otherwise the row takes itself out of the parent's Items collection.
            if (_parentItems == null)
            {
                return;
            }
            var parent = _parentItems ?? new TransferSentHeadDataModel.TransferHeadToItemDataModel();
            parent.Items.Remove(this);
        }

        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            if (_parentItems == null)
            {
                return;
            }
            if (e.Item == null)
            {
                return;
            }
            // The cast holds because the view's Source is InventoryList. A null item returns early
            // with Accepted left at its default.
            var item = (InventoryQuickListDataModel)e.Item;
            // If the parent has no yard id, every item is rejected and the inventory list shows
            // empty.
            if (_parentItems.Value.YardId == Guid.Empty)
            {
                e.Accepted = false; return;
            }
            e.Accepted = item.YardId == _parentItems.Value.YardId;
            // Raised once for each item the filter checks, not once per refresh.
            NotifyChanged("InventoryView");
        }

        private bool _useMarginCost;

        /// <summary>
        /// Hands this row to the visitor. SelectedInventory calls this after each non-null
        /// selection.
        /// </summary>
        public void Accept(IWeightConversionVisitor visitor)
        {
            visitor.Visit(this);
        }

        public bool UseMarginCost
        {
            get { return _useMarginCost; }
            // Switches InventoryCostDisplay and ExpectedWeightUnitOfMeasure between their margin
            // and average-cost branches, so it notifies both of them.
            set
            {
                _useMarginCost = value;
                NotifyChanged("InventoryCostDisplay");
                NotifyChanged("ExpectedWeightUnitOfMeasure");
            }
        }

        public Guid MarginUnitOfMeasureId
        {
            get { return _marginUnitOfMeasureId; }
            set
            {
                // Only ExpectedWeightUnitOfMeasure reads this id, through a CommodityUnitList
                // lookup.
                _marginUnitOfMeasureId = value;
                NotifyChanged("ExpectedWeightUnitOfMeasure");
            }
        }

        

        public int ExpectedNumberOfPacks { get; set; }

        public decimal ExpectedNetWeight
        {
            get { return _expectedNetWeight; }
            // Only InventoryCostDisplay is notified. Nothing else in the row reads the expected
            // net weight.
            set { _expectedNetWeight = value; NotifyChanged("InventoryCostDisplay"); }
        }

        private string _marginUnitOfMeasure;
        public string MarginUnitOfMeasure
        {
            // Reads back a stored null as an empty string, so callers never get null from this
            // property.
            get { return _marginUnitOfMeasure ?? string.Empty; }
            set { _marginUnitOfMeasure = value; }
        }
        #endregion Methods
    }
}
