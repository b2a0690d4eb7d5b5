/*
 * Represents one contract line in the contract wizard as a bindable view model, holding
 * identifiers, status, pricing and weight figures. The constructor gives every property a non-null
 * starting value and the line a fresh Id. Price, ExtendedAmount, OrderWeight and the three weight
 * display strings raise change notifications from their setters. The two formatted display
 * properties are rebuilt from Price, UnitOfMeasure and ExtendedAmount on each read, so the Price
 * and ExtendedAmount setters also announce the display property built from them.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    public class ContractItemQuickDataModel : ViewModel
    {
        public ContractItemQuickDataModel()
        {
            // Only Id gets a new value here; the related keys stay Guid.Empty until the caller
            // assigns them.
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = String.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = ContractItemStatus.New;
            UnitOfMeasure = String.Empty;
            Description = String.Empty;
            Price = decimal.Zero;
            ExtendedAmount = decimal.Zero;
            DateCreated = DateTime.Now;
            IsSaved = false;
            Sequence = 0;
            OrderWeight = decimal.Zero;
            RecoveryPercentage = 100;
        }

        public Boolean IsSaved { get; set; }
        public Decimal RecoveryPercentage { get; set; }
        public Guid Id { get; set; }
        public Guid ContractHeadId { get; set; }
        public Guid InventoryId { get; set; }
        public Guid UnitOfMeasureId { get; set; }
        public ContractItemStatus ContractItemStatus { get; set; }
        public String UnitOfMeasure { get; set; }
        public String Description { get; set; }
        public DateTime DateCreated { get; set; }
        public Int32 Sequence { get; set; }

        private decimal _orderWeight;
        public Decimal OrderWeight
        {
            get { return _orderWeight; }
            set { _orderWeight = value; NotifyChanged("OrderWeight"); }
        }

        private decimal _price;
        public decimal Price
        {
            get { return _price; }
            // ScalePriceDisplay is derived from Price, so bound views must be told to re-read it
            // whenever Price changes.
            set { _price = value; NotifyChanged("Price"); NotifyChanged("ScalePriceDisplay"); }
        }

        private String _grossWeightDisplay;
        public String GrossWeightDisplay
        {
            get { return _grossWeightDisplay; }
            set { _grossWeightDisplay = value; NotifyChanged("GrossWeightDisplay"); }
        }

        private String _tareWeightDisplay;
        public String TareWeightDisplay
        {
            get { return _tareWeightDisplay; }
            set { _tareWeightDisplay = value; NotifyChanged("TareWeightDisplay"); }
        }
        private String _netWeightDisplay;
        public String NetWeightDisplay
        {
            get { return _netWeightDisplay; }
            set { _netWeightDisplay = value; NotifyChanged("NetWeightDisplay"); }
        }
        private String _extendedAmountDisplay;

        public String ExtendedAmountDisplay
        {
            // Rounds to two places, then pads to exactly two decimals; for example 12.345 rounds
            // half-to-even to 12.34, and 7 shows as 7.00, with the separator taken from the
            // current culture.
            get { return String.Format("{0:0.00}", Math.Round(ExtendedAmount, 2)); }
            set { _extendedAmountDisplay = value; }
        }

        private decimal _extendedAmount;

        public decimal ExtendedAmount
        {
            get { return _extendedAmount; }
            // ExtendedAmountDisplay only reads this value, so this setter raises its notification
            // as well.
            set { _extendedAmount = value; NotifyChanged("ExtendedAmount"); NotifyChanged("ExtendedAmountDisplay"); }
        }


        private String _scalePriceDisplay;

        public String ScalePriceDisplay
        {
            // Built on each read; for example, Price 3.5 with UnitOfMeasure "lb" yields "3.50
            // /lb".
            get { return String.Format("{0:0.00}", Math.Round(Price, 2)) + " /" + UnitOfMeasure; }
            set { _scalePriceDisplay = value; }
        }

        private void CalculateExtendedAmount()
        {
            ExtendedAmount = Math.Round(Price * OrderWeight, 2);
        }

        public String InventoryCode { get; set; }
    }
}
