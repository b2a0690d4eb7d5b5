/*
 * Holds one sent transfer item line for a WPF view, with weights and cost kept as decimals and
 * also shown as two-decimal strings. A setter that feeds a derived display string raises a change
 * notification under that display property's name, so a bound view re-reads it. NetFromPackDisplay
 * depends on both gross and tare, so both of their setters notify it. Balance, Description,
 * NetWeight and the Guid ids are plain auto-properties that raise nothing.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PackListTransferSentItemInfo : ViewModel
    {
        private decimal _averageCost;
        private decimal _grossFromPack;
        private string _inventoryCode;
        private int _packListUnits;
        private int _sequence;
        private decimal _tareFromPack;


        /// <summary>
        /// Starts every string as empty, every Guid as Guid.Empty and every number as zero. The
        /// assignments go through the setters, so the display notifications already fire here,
        /// before any view is bound.
        /// </summary>
        public PackListTransferSentItemInfo()
        {
            TransferSentItemId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            NetWeight = decimal.Zero;
            Balance = string.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            Description = string.Empty;
            Sequence = 0;
            GrossFromPack = decimal.Zero;
            TareFromPack = decimal.Zero;
            AverageCost = decimal.Zero;
        }

        public decimal AverageCost
        {
            get { return _averageCost; }
            set
            {
                _averageCost = value;
                NotifyChanged("AverageCostDisplay");
            }
        }

        public string AverageCostDisplay
        {
            // Math.Round defaults to banker's rounding, so 2.345 becomes 2.34, while 2.355 becomes
            // 2.36. The format then pads to two places, so 3 becomes "3.00", using the current
            // culture's decimal separator.
            get { return String.Format("{0:0.00}",Math.Round(AverageCost, 2)); }
        }

        public string Balance {get; set; }

        public string ComboDisplay
        {
            // The code and the sequence are joined by three spaces, so code "ABC" with sequence 3
            // gives "ABC   3". Both setters notify this name.
            get { return InventoryCode + "   " + Sequence; }
        }

        public string Description { get; set; }

        public decimal GrossFromPack
        {
            get { return _grossFromPack; }
            set
            {
                _grossFromPack = value;
                NotifyChanged("GrossFromPackDisplay");
                NotifyChanged("NetFromPackDisplay");
            }
        }

        public string GrossFromPackDisplay
        {
            get { return String.Format("{0:0.00}", Math.Round(GrossFromPack, 2)); }
        }

        public string InventoryCode
        {
            get { return _inventoryCode; }
            set
            {
                _inventoryCode = value;
                NotifyChanged("ComboDisplay");
            }
        }

        public Guid InventoryId { get; set; }

        public string NetFromPackDisplay
        {
            // Net is never stored and is worked out at each read. Rounding happens after the
            // subtraction, so gross 1250.5 less tare 310.25 shows "940.25".
            get { return String.Format("{0:0.00}", Math.Round(GrossFromPack - TareFromPack, 2)); }
        }

        public decimal NetWeight { get; set; }

        public int Sequence
        {
            get { return _sequence; }
            set
            {
                _sequence = value;
                NotifyChanged("ComboDisplay");
            }
        }

        public decimal TareFromPack
        {
            get { return _tareFromPack; }
            set
            {
                _tareFromPack = value;
                NotifyChanged("TareFromPackDisplay");
                NotifyChanged("NetFromPackDisplay");
            }
        }

        public string TareFromPackDisplay
        {
            get { return String.Format("{0:0.00}", Math.Round(TareFromPack, 2)); }
        }

        public Guid TransferSentItemId { get; set; }

        public string UnitOfMeasure { get; set; }

        public Guid UnitOfMeasureId { get; set; }
    }
}
