/*
 * Holds one material line of a contract in the back-office WPF client. At construction it copies
 * the yard, inventory and unit lists from its parent contract head and filters the inventory
 * choices by yard. Setting Price or OrderWeight recalculates the extended amount, and choosing an
 * inventory item fills in unit, description and price. CalculateDefaults converts the ordered,
 * shipped, held and mill weights into the parent's unit of measure and formats them as two-decimal
 * strings, and BalanceWeightDefault is derived from those strings. Inventory can also be picked
 * through a lookup popup, and the line can be voided through the back-office service when no
 * non-void shipment references it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Shipping;
using ShipmentStatus = FenlaRa.Service.Contracts.BackOffice.ShipmentStatus;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Bindable contract line that depends on its ContractHeadDataModel parent for lists, unit of
    /// measure and shipments, so most members beyond plain properties need Parent to be set.
    /// </summary>
    public class ContractItemDataModel : ViewModel
    {
        private string _description;

        private decimal _extendedAmount;

        private string _extendedAmountDisplay;

        private bool _isMaterialPartialEditOn;

        private string _manifestWeightDefault;

        private bool _materialEditOn;

        private string _millWeightDefault;

        /// <summary>
        /// Set only by LoadMultiYardLicense in the constructor. It decides whether yards are copied
        /// from the parent and how InventoryFilter matches items to a yard.
        /// </summary>
        private bool _multiYardOn;

        private decimal _orderWeight;

        private string _orderWeightDefault;

        private decimal _price;

        private decimal _recoveryPercentage;

        private InventoryQuickListDataModel _selectedInventory;

        private UserDefinedComboListViewModel _selectedUnit;

        private string _shipWeightDefault;

        private Guid _yardId;

        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList =
            new ObservableCollection<UserDefinedComboListViewModel>();

        private ObservableCollection<InventoryQuickListDataModel> _inventoryList =
            new ObservableCollection<InventoryQuickListDataModel>();

        /// <summary>
        /// Starts with no Source, so its View is null until the constructor replaces it. The YardId
        /// setter checks for that null View before refreshing.
        /// </summary>
        private CollectionViewSource _inventoryView = new CollectionViewSource();

        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();

        public ContractItemDataModel(ContractHeadDataModel parent)
        {
            // The license must be read before the parent lists are copied, because the yard branch
            // below depends on _multiYardOn.
            this.LoadMultiYardLicense();
            this.Parent = parent;
            if (this.Parent != null)
            {
                if (this._multiYardOn)
                {
                    foreach (var it in this.Parent.YardList)
                    {
                        this.YardList.Add(it);
                    }

                    // With multi-yard on, the line starts on the globally selected yard. YardName
                    // resolves that yard against the YardList just copied.
                    this.YardId = YardOptions.YardId;
                }
                else
                {
                    // Without multi-yard, YardList stays empty, so YardName is an empty string and
                    // InventoryFilter compares items against YardOptions.YardId instead.
                    this.YardId = Guid.Empty;
                }

                foreach (var inventory in this.Parent.InventoryList)
                {
                    this.InventoryList.Add(inventory);
                }

                // The filter is attached before Source is set, and Refresh runs it over the copied
                // items. That way the view shows only the current yard's inventory from the start.
                this.InventoryView = new CollectionViewSource();
                this.InventoryView.Filter += this.InventoryFilter;
                this.InventoryView.Source = this.InventoryList;
                this.InventoryView.View.Refresh();

                foreach (var commodityUnit in this.Parent.CommodityUnitList)
                {
                    this.CommodityUnitList.Add(commodityUnit);
                }
            }

            // These defaults are applied whether or not a parent was given. Each Price and
            // OrderWeight assignment also recalculates ExtendedAmount, which stays 0 here.
            this.Id = Guid.NewGuid();
            this.ContractHeadId = Guid.Empty;
            this.InventoryId = Guid.Empty;
            this.UnitOfMeasureId = Guid.Empty;
            this.ContractItemStatus = ContractItemStatus.New;
            this.UnitOfMeasure = string.Empty;
            this.Description = string.Empty;
            this.Price = decimal.Zero;
            this.ExtendedAmount = decimal.Zero;
            this.DateCreated = DateTime.Now;
            this.IsSaved = false;
            this.Sequence = 0;
            this.OrderWeight = decimal.Zero;
            this.MaterialEditOn = false;
            this.IsMaterialPartialEditOn = false;
            this.ExpectedShipments = null;
            // The label comes from the shared text list through First, which throws if no
            // DeleteThisRow entry exists.
            this.RemoveMaterialRowCommand = new ViewAction(
                TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DeleteThisRow).Text,
                false,
                (a, o) => this.RemoveMaterialRow());
            this.GetInventoryCommand = new ViewAction(
                "",
                false,
                (a, o) => this.GetInventory());
        }

        /// <summary>
        /// Parses the two default strings back to decimals. For example, "1200.00" minus "450.50"
        /// gives "749.50". A null string converts to 0, and non-numeric text throws. Its change
        /// notice is raised only at the end of CalculateDefaults.
        /// </summary>
        public string BalanceWeightDefault => string.Format(
            "{0:0.00}",
            Math.Round(Convert.ToDecimal(this.OrderWeightDefault) - Convert.ToDecimal(this.ShipWeightDefault), 4));

        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return this._commodityUnitList; }
            set { this._commodityUnitList = value; }
        }

        public Guid ContractHeadId { get; set; }

        public ContractItemStatus ContractItemStatus { get; set; }

        public DateTime DateCreated { get; set; }

        public string Description
        {
            get { return this._description; }
            set
            {
                this._description = value;
                this.NotifyChanged("Description");
            }
        }

        public int? ExpectedShipments { get; set; }

        /// <summary>
        /// Also notifies ExtendedAmountDisplay, since the display text is derived from this value.
        /// </summary>
        public decimal ExtendedAmount
        {
            get { return this._extendedAmount; }
            set
            {
                this._extendedAmount = value;
                this.NotifyChanged("ExtendedAmount");
                this.NotifyChanged("ExtendedAmountDisplay");
            }
        }

        public string ExtendedAmountDisplay
        {
            // Decimal Math.Round rounds half to even, so 12.345 shows as "12.34" and 12.355 as
            // "12.36".
            get { return string.Format("{0:0.00}", Math.Round(this.ExtendedAmount, 2)); }
            set { this._extendedAmountDisplay = value; }
        }

        public ViewAction GetInventoryCommand { get; set; }

        public decimal GrossWeight { get; set; }

        public Guid Id { get; set; }

        public Guid InventoryId { get; set; }

        public ObservableCollection<InventoryQuickListDataModel> InventoryList
        {
            get { return this._inventoryList; }
            set
            {
                this._inventoryList = value;
                this.NotifyChanged("InventoryList");
            }
        }

        public CollectionViewSource InventoryView
        {
            get { return this._inventoryView; }
            set { this._inventoryView = value; }
        }

        public bool IsMaterialPartialEditOn
        {
            get { return this._isMaterialPartialEditOn; }
            set
            {
                this._isMaterialPartialEditOn = value;
                this.NotifyChanged("IsMaterialPartialEditOn");
            }
        }

        public bool IsSaved { get; set; }

        public string ManifestWeightDefault
        {
            get { return this._manifestWeightDefault; }
            set
            {
                this._manifestWeightDefault = value;
                this.NotifyChanged("ManifestWeightDefault");
            }
        }

        public string MaterialDisplay { get; set; }

        public bool MaterialEditOn
        {
            get { return this._materialEditOn; }
            set
            {
                this._materialEditOn = value;
                this.NotifyChanged("MaterialEditOn");
            }
        }

        public decimal MillGrossWeight { get; set; }

        public decimal MillNetWeight { get; set; }

        public decimal MillTareWeight { get; set; }

        public string MillWeightDefault
        {
            get { return this._millWeightDefault; }
            set
            {
                this._millWeightDefault = value;
                this.NotifyChanged("MillWeightDefault");
            }
        }

        public decimal NetWeight { get; set; }

        /// <summary>
        /// Recalculates ExtendedAmount before notifying. For example, a price of 0.15 with an order
        /// weight of 1000 gives 150.00. OrderWeightDefault is not updated here and only changes in
        /// CalculateDefaults.
        /// </summary>
        public decimal OrderWeight
        {
            get { return this._orderWeight; }
            set
            {
                this._orderWeight = value;
                this.CalculateExtendedAmount();
                this.NotifyChanged("OrderWeight");
            }
        }

        public string OrderWeightDefault
        {
            get { return this._orderWeightDefault; }
            set
            {
                this._orderWeightDefault = value;
                this.NotifyChanged("OrderWeightDefault");
            }
        }

        public ContractHeadDataModel Parent { get; set; }

        /// <summary>
        /// Same recalculation as OrderWeight: ExtendedAmount becomes Price times OrderWeight,
        /// rounded to 2 places.
        /// </summary>
        public decimal Price
        {
            get { return this._price; }
            set
            {
                this._price = value;
                this.CalculateExtendedAmount();
                this.NotifyChanged("Price");
            }
        }

        public decimal RecoveryPercentage
        {
            get { return this._recoveryPercentage; }
            set
            {
                this._recoveryPercentage = value;
                this.NotifyChanged("RecoveryPercentage");
            }
        }

        public string RemainingShipments { get; set; }

        public ViewAction RemoveMaterialRowCommand { get; set; }

        /// <summary>
        /// A null assignment is stored but changes nothing else and raises no notice. A non-null
        /// item copies its id and code and picks a unit. The unit is matched by code against
        /// PriceUnitOfMeasure, or by YardOptions.DefaultUomId when that code is empty. If no unit
        /// matches, FirstOrDefault yields null and SelectedUnit keeps the previous unit fields.
        /// </summary>
        public InventoryQuickListDataModel SelectedInventory
        {
            get { return this._selectedInventory; }
            set
            {
                this._selectedInventory = value;
                if (this._selectedInventory == null)
                {
                    return;
                }

                this.InventoryId = this.SelectedInventory.Id;
                this.MaterialDisplay = this.SelectedInventory.Code;

                this.SelectedUnit = !string.IsNullOrEmpty(this.SelectedInventory.PriceUnitOfMeasure)
                                    ? this.CommodityUnitList.FirstOrDefault(
                                        unit => unit.CodeValue == this.SelectedInventory.PriceUnitOfMeasure)
                                    : this.CommodityUnitList.FirstOrDefault(
                                        unit => unit.Id == YardOptions.DefaultUomId);
                this.Description = this.SelectedInventory.InventoryName;
                // Assigning through the Price property also recalculates ExtendedAmount for the
                // new material.
                this.Price = this.SelectedInventory.Price;
                this.NotifyChanged("SelectedInventory");
            }
        }

        /// <summary>
        /// A null assignment leaves UnitOfMeasureId and UnitOfMeasure untouched and raises no
        /// notice. Otherwise both are copied from the chosen combo entry.
        /// </summary>
        public UserDefinedComboListViewModel SelectedUnit
        {
            get { return this._selectedUnit; }
            set
            {
                this._selectedUnit = value;
                if (this._selectedUnit == null)
                {
                    return;
                }

                this.UnitOfMeasureId = this._selectedUnit.Id;
                this.UnitOfMeasure = this._selectedUnit.CodeValue;
                this.NotifyChanged("SelectedUnit");
            }
        }

        public int Sequence { get; set; }

        public string ShipWeightDefault
        {
            get { return this._shipWeightDefault; }
            set
            {
                this._shipWeightDefault = value;
                this.NotifyChanged("ShipWeightDefault");
            }
        }

        public decimal TareWeight { get; set; }

        public string UnitOfMeasure { get; set; }

        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// Refreshing the view reruns InventoryFilter, so the material list shows only the new
        /// yard's items. YardName is notified because it is looked up from this id.
        /// </summary>
        public Guid YardId
        {
            get { return this._yardId; }
            set
            {
                this._yardId = value;
                if (this.InventoryView.View != null)
                {
                    this.InventoryView.View.Refresh();
                }

                this.NotifyChanged("YardName");
            }
        }

        /// <summary>
        /// Returns an empty string when no yard in YardList has this id. That includes every
        /// single-yard line, whose YardList is never filled.
        /// </summary>
        public string YardName
        {
            get
            {
                var yardSelected = this.YardList.FirstOrDefault(y => y.Id == this.YardId);
                if (yardSelected == null)
                {
                    return string.Empty;
                }

                return yardSelected.Name;
            }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return this._yardList; }
            set
            {
                this._yardList = value;
                this.NotifyChanged("YardList");
            }
        }

        /// <summary>
        /// Needs Parent to be set. Every weight is converted into the parent's unit of measure, and
        /// each result is rounded to 4 places and then shown with 2.
        /// </summary>
        public void CalculateDefaults()
        {
            var parentUom = UnitOfMeasureHelper.GetConversionWeightEnum(this.Parent.UnitOfMeasure);
            var itemUom = UnitOfMeasureHelper.GetConversionWeightEnum(this.UnitOfMeasure);
            // For example, an order weight of 2 in a unit that converts to 4000 of the parent's
            // unit gives "4000.00".
            this.OrderWeightDefault =
                string.Format(
                    "{0:0.00}",
                    Math.Round(UnitConverter.ConvertToUnit(this.OrderWeight, itemUom, parentUom, false), 4));

            // Only Closed (shipped) and Billed (invoiced) shipments count toward shipped weight
            // and mill weight. Held shipments are summed separately below as manifest weight, and
            // all other statuses are ignored. Void lines count nowhere.
            var orderedFilteredShipments =
                this.Parent.ShipmentsDataList.Where(
                    shipments =>
                    shipments.ShipmentStatus == ShipmentStatus.Closed
                    || shipments.ShipmentStatus == ShipmentStatus.Billed)
                    .SelectMany(shipments => shipments.ShipmentItems.Where(item => item.ContractItemId == this.Id && item.ShipmentItemStatus != ShipmentItemStatus.Void))
                    .ToList();

            // Each matching item's net weight is converted from its own unit to the parent's unit.
            // The result is written back onto the shared shipment item objects held by the parent.
            // Only this line's items are touched, because of the ContractItemId filter.
            foreach (var orderedShipmentItem in orderedFilteredShipments)
            {
                var parentUomShipment = UnitOfMeasureHelper.GetConversionWeightEnum(this.Parent.UnitOfMeasure);
                var itemUomShipment = UnitOfMeasureHelper.GetConversionWeightEnum(orderedShipmentItem.UnitOfMeasure);

                orderedShipmentItem.TotalDefaultNetWeight = UnitConverter.ConvertToUnit(
                    orderedShipmentItem.TotalNetWeight,
                    itemUomShipment,
                    parentUomShipment,
                    false);
            }

            // Sums the converted weights just written. With no closed or billed items, the sum is
            // 0 and the text is "0.00".
            this.ShipWeightDefault =
                string.Format(
                    "{0:0.00}",
                    Math.Round(orderedFilteredShipments.Sum(shipments => shipments.TotalDefaultNetWeight), 4));
            // Counts matching shipment items, not distinct shipments. With 5 expected and 3
            // matching items this gives "2", and the result can go negative, such as "-1". It is
            // empty when ExpectedShipments has no value.
            this.RemainingShipments = this.ExpectedShipments.HasValue
                                          ? (this.ExpectedShipments - orderedFilteredShipments.Count).ToString()
                                          : string.Empty;

            // Held shipments are selected with the same item rules as above: this line's items
            // that are not void.
            var previewFilteredShipments =
                this.Parent.ShipmentsDataList.Where(shipments => shipments.ShipmentStatus == ShipmentStatus.Held)
                    .SelectMany(
                        shipments =>
                        shipments.ShipmentItems.Where(
                            item => item.ContractItemId == this.Id && item.ShipmentItemStatus
                                    != ShipmentItemStatus.Void)).ToList();

            // Same conversion as for the shipped items, applied to held items. Their
            // TotalDefaultNetWeight is overwritten on the shared objects too.
            foreach (var previewShipmentItem in previewFilteredShipments)
            {
                var parentUomShipment = UnitOfMeasureHelper.GetConversionWeightEnum(this.Parent.UnitOfMeasure);
                var itemUomShipment = UnitOfMeasureHelper.GetConversionWeightEnum(previewShipmentItem.UnitOfMeasure);

                previewShipmentItem.TotalDefaultNetWeight = UnitConverter.ConvertToUnit(
                    previewShipmentItem.TotalNetWeight,
                    itemUomShipment,
                    parentUomShipment,
                    false);
            }

            // Sum of the held items' converted net weights, formatted like the shipped weight.
            this.ManifestWeightDefault =
                string.Format(
                    "{0:0.00}",
                    Math.Round(previewFilteredShipments.Sum(shipments => shipments.TotalDefaultNetWeight), 4));
            // Sums DefaultMillNetWeight as already stored on the shipped items. No conversion is
            // done here, unlike TotalDefaultNetWeight.
            this.MillWeightDefault =
                string.Format(
                    "{0:0.00}",
                    Math.Round(orderedFilteredShipments.Sum(shipments => shipments.DefaultMillNetWeight), 4));
            // BalanceWeightDefault reads OrderWeightDefault and ShipWeightDefault, so it is
            // notified only after both have been set above.
            this.NotifyChanged("BalanceWeightDefault");
        }

        /// <summary>
        /// Opens the inventory lookup popup without waiting for it. The choice arrives later in
        /// GetInventoryViewClosed through the ViewClosed event sink. The popup is limited to this
        /// line's yard and shows inactive items only when the parent allows them.
        /// </summary>
        public void GetInventory()
        {
            var viewResultEvents = new ViewResultEventSinks();
            viewResultEvents.ViewClosed += this.GetInventoryViewClosed;
            Controller.Action(
                "Inventory",
                "InventoryLookupPopup",
                new { IsMultiSelect = false, YardId = this.YardId, ActiveOnly = !this.Parent.IncludeInactiveInventory },
                viewResultEvents);
        }

        private void CalculateExtendedAmount()
        {
            // Rounded to 2 places with half-to-even rounding. For example, 0.125 times 10.1 is
            // 1.2625, which becomes 1.26.
            this.ExtendedAmount = Math.Round(this.Price * this.OrderWeight, 2);
        }

        /// <summary>
        /// Closing the popup without a result, or without a selected item, leaves the current
        /// material unchanged.
        /// </summary>
        private void GetInventoryViewClosed(object sender, ViewResultEventArgs viewResultEventArgs)
        {
            if (viewResultEventArgs.ViewResult == null)
            {
                return;
            }

            var inventoryLookupViewModel = viewResultEventArgs.ViewResult.Model as InventoryLookupViewModel;
            if (inventoryLookupViewModel == null || inventoryLookupViewModel.SelectedInventoryItem == null)
            {
                return;
            }

            var inventory = inventoryLookupViewModel.SelectedInventoryItem;
            // Assigning through SelectedInventory makes unit, description and price follow the
            // same path as a choice made in the combo list.
            this.SelectedInventory = new InventoryQuickListDataModel
                                     {
                                         Id = inventory.Id,
                                         YardId = inventory.Id,
                                         Price = inventory.Price,
                                         PriceUnitOfMeasure = inventory.PriceUnitOfMeasure,
                                         Code = inventory.Code,
                                         InventoryName = inventory.PrintDescription
                                     };
        }

        /// <summary>
        /// Runs once per inventory item whenever the view refreshes.
        /// </summary>
        private void InventoryFilter(object sender, FilterEventArgs e)
        {
            if (e.Item == null)
            {
                return;
            }

            var itemDataModel = (InventoryQuickListDataModel)e.Item;
            if (!this._multiYardOn)
            {
                // In single-yard mode, items are matched against the global YardOptions.YardId,
                // not this line's YardId.
                e.Accepted = itemDataModel.YardId == YardOptions.YardId;
            }
            else
            {
                // In multi-yard mode, a line with no yard selected shows no inventory at all.
                if (this.YardId == Guid.Empty)
                {
                    e.Accepted = false;
                    return;
                }

                e.Accepted = itemDataModel.YardId == this.YardId;
            }

            this.NotifyChanged("InventoryView");
        }

        /// <summary>
        /// Turns multi-yard off when the license list has no MultiYard entry or that entry has no
        /// license.
        /// </summary>
        private void LoadMultiYardLicense()
        {
            var multiYardLicense =
                YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);
            if (multiYardLicense == null || !multiYardLicense.HasLicense)
            {
                this._multiYardOn = false;
            }
            else if (multiYardLicense.HasLicense)
            {
                this._multiYardOn = true;
            }
        }

        /// <summary>
        /// Removal is blocked when any shipment that is not void has an item pointing at this line.
        /// Such items count here even when they are void themselves, unlike in CalculateDefaults.
        /// </summary>
        private void RemoveMaterialRow()
        {
            if (this.Parent.ShipmentsDataList.Where(
                shipment => 
                    shipment.ShipmentStatus != ShipmentStatus.Void)
                    .Any(ship => ship.ShipmentItems.Any(itm => itm.ContractItemId == this.Id)))
            {
                // The stored message uses "<br>" for line breaks, which are turned into real
                // newlines for the notification.
                Controller.Notification(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnableToDelete)
                        .Text.Replace("<br>", Environment.NewLine));
            }
            else
            {
                // The service void is done first. The line is removed from the parent only after a
                // successful response, so on failure it stays listed and the failure text is
                // shown.
                var response = VoidContractItem(new VoidContractItemRequest { ContractItemId = this.Id });
                if (response.Success)
                {
                    StatusMessageHelper.Show(
                        $"{this.Description} was successfully removed from the contract.",
                        ApplicationStatus.Default);
                    // Removing the line from the parent's ContractItems takes it out of the
                    // contract grid.
                    this.Parent.ContractItems.Remove(this);
                }
                else
                {
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
                }
            }
        }

        /// <summary>
        /// A null response, or one of another type, falls back to
        /// ServiceHelper.PopulateNullResponse. RemoveMaterialRow then reads Success from whatever
        /// is returned.
        /// </summary>
        private static VoidContractItemResponse VoidContractItem(VoidContractItemRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.VoidContractItem(request)) as VoidContractItemResponse ??
                ServiceHelper.PopulateNullResponse<VoidContractItemResponse>();
        }
    }
}
