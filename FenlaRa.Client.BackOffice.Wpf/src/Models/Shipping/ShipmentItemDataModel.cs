/*
 * Holds one shipment line for WPF binding and computes its value and profit from mill weights,
 * recovery and price. MillNetWeight is always gross minus tare. ExtendedAmountDisplay converts
 * that weight into the contract's weight unit and applies the recovery percentage and price, and
 * Profit subtracts InventoryCost. The weight, price, recovery and cost setters raise notices for
 * the values derived from them. Setting InventoryCost also decides whether the cost counts as a
 * manual override, and RemoveCommand sends a RemoveItem alert carrying this item, enabled only for
 * manually added items.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ShipmentItemDataModel : ViewModelLite
    {
        #region Members
        private decimal _defaultMillNetWeight;
        private decimal _extendedAmount;
        private decimal _inventoryCost;
        private decimal _millGrossWeight;
        private decimal _millNetWeight;
        private decimal _millTareWeight;
        private decimal _recoveryPercentage;
        private ShipmentItemStatus _shipmentItemStatus;
        private bool _wasAddedManually;
        private decimal _price;
        #endregion

        public ShipmentItemDataModel()
        {
            Id = Guid.NewGuid();
            ShipmentHeadId = Guid.Empty;
            ContractItemId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            DateCreated = DateTime.Now;
            ShipmentItemStatus = ShipmentItemStatus.Pending;
            Description = string.Empty;
            Price = 0;
            TotalGrossWeight = 0;
            TotalTareWeight = 0;
            TotalNetWeight = 0;
            MillGrossWeight = 0;
            MillTareWeight = 0;
            MillNetWeight = 0;
            ExtendedAmount = 0;
            UnitOfMeasure = string.Empty;
            // Reset here, then recomputed by the InventoryCost assignment below. With average cost
            // and net weight both zero, 0 equals 0 * 0, so the flag stays false.
            IsManualCostOverride = false;
            InventoryCost = 0;
            InvoiceUnitOfMeasure = string.Empty;
            // Execute sends this item with the RemoveItem alert so the receiver knows which line
            // is meant. Can-execute allows it only when WasAddedManually is true.
            RemoveCommand = new ViewActionLite((o) =>
                                               {
                                                   SendAlert(AlertType.RemoveItem, this);
                                               }, 
                                               o =>
                                               {
                                                   return WasAddedManually;
                                               });
        }

        #region Properties

        /// <summary>
        /// Target weight unit for the conversion in ExtendedAmountDisplay; replacing it raises no
        /// change notice.
        /// </summary>
        public ConversionWeight ContractHeadConversionWeight { get; set; }
        public Guid ContractItemId { get; set; }
        public DateTime DateCreated { get; set; }
        public decimal DefaultMillNetWeight
        {
            get { return _defaultMillNetWeight; }
            set
            {
                _defaultMillNetWeight = value;
                NotifyChanged("DefaultMillNetWeight");
            }
        }
        public string Description { get; set; }

        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            set
            {
                _extendedAmount = value;
                NotifyChanged("ExtendedAmount");
            }
        }


        public decimal ExtendedAmountDisplay
        {
            get
            {
                // Converts MillNetWeight from the unit named by UnitOfMeasure into
                // ContractHeadConversionWeight, then multiplies by the recovery percentage over
                // 100 and by Price. For example, 1000 converted units at 90 percent and a price of
                // 0.5 give 1000 * 90 / 100 * 0.5 = 450. The value is recomputed on every read and
                // is separate from the stored ExtendedAmount.
                return UnitConverter.ConvertToUnit(MillNetWeight, UnitOfMeasureHelper.GetConversionWeightEnum(UnitOfMeasure),
                                                   ContractHeadConversionWeight, false) * RecoveryPercentage/100M * Price;
            }
        }
        public Guid Id { get; set; }
        public decimal InventoryAverageCost { get; set; }
        public string InventoryCode { get; set; }
        public decimal InventoryCost
        {
            get { return _inventoryCost; }
            set
            {
                _inventoryCost = value;
                // Flags a manual override whenever the set cost differs from average cost times
                // total net weight. With an average of 2 and a net weight of 100, a cost of 200
                // leaves the flag false and 250 sets it true. The flag is recomputed only here,
                // not when those two inputs change.
                IsManualCostOverride = _inventoryCost != InventoryAverageCost*TotalNetWeight;
                NotifyChanged("InventoryCost");
                // Profit subtracts this cost, so its notice is raised too.
                NotifyChanged("Profit");
            }
        }
        public Guid InventoryId { get; set; }
        public string InvoiceUnitOfMeasure { get; set; }
        public bool IsManualCostOverride { get; set; }

        public string Material { get; set; }
        public decimal MillGrossWeight
        {
            get { return _millGrossWeight; }
            set
            {
                _millGrossWeight = value;
                NotifyChanged("MillGrossWeight");
                NotifyChanged("MillNetWeight");
                NotifyChanged("ExtendedAmountDisplay");
                NotifyChanged("Profit");
            }
        }

        public decimal MillNetWeight
        {
            // Always derived as gross minus tare, for example 1200 - 200 = 1000; the gross and
            // tare setters raise its change notice.
            get { return MillGrossWeight - MillTareWeight; }
            set { _millNetWeight = value; }
        }

        public decimal MillTareWeight
        {
            get { return _millTareWeight; }
            set
            {
                _millTareWeight = value;
                NotifyChanged("MillTareWeight");
                NotifyChanged("MillNetWeight");
                NotifyChanged("ExtendedAmountDisplay");
                NotifyChanged("Profit");
            }
        }
        public decimal Price
        {
            get { return _price; }
            set
            {
                _price = value;
                NotifyChanged("Price");
                // Price changes affect Profit too, so both "ExtendedAmountDisplay" and "Profit"
                // are raised here.
                NotifyChanged("ExtendedAmountDisplay");
                NotifyChanged("Profit");
            }
        }
        public string PriceUnitOfMeasure { get; set; }
        public decimal Profit
        {
            get
            {
                // An ExtendedAmountDisplay of 450 and an InventoryCost of 200 give a profit of
                // 250; the result goes negative when the cost exceeds the value.
                return this.ExtendedAmountDisplay - this.InventoryCost;
            }
        }
        /// <summary>
        /// ExtendedAmountDisplay treats this as a percentage out of 100, so 90 keeps nine tenths of
        /// the converted weight.
        /// </summary>
        public decimal RecoveryPercentage
        {
            get
            {
                return _recoveryPercentage;
            }
            set
            {
                _recoveryPercentage = value;
                NotifyChanged("RecoveryPercentage");
                NotifyChanged("ExtendedAmountDisplay");
                NotifyChanged("Profit");
            }
        }

        public ViewActionLite RemoveCommand { get; set; }
        public Guid ShipmentHeadId { get; set; }
        public ShipmentItemStatus ShipmentItemStatus
        {
            get { return _shipmentItemStatus; }
            set
            {
                _shipmentItemStatus = value;
                NotifyChanged("ShipmentItemStatus");
            }
        }
        public decimal TotalDefaultNetWeight { get; set; }
        public decimal TotalGrossWeight { get; set; }
        public decimal TotalNetWeight { get; set; }
        public decimal TotalTareWeight { get; set; }
        public int UnitCount { get; set; }

        public string UnitOfMeasure { get; set; }
        public Guid UnitOfMeasureId { get; set; }

        public bool WasAddedManually
        {
            get { return _wasAddedManually; }
            set
            {
                _wasAddedManually = value;
                NotifyChanged("WasAddedManually");
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Clears the totals and the stored ExtendedAmount while leaving mill weights, price,
        /// recovery and cost unchanged; of these four assignments, only ExtendedAmount raises a
        /// change notice.
        /// </summary>
        public void DefaultItemValues()
        {
            TotalGrossWeight = 0;
            TotalNetWeight = 0;
            TotalTareWeight = 0;
            ExtendedAmount = 0;
        }

        #endregion
    }
}
