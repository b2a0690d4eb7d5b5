/*
 * Holds one inventory item's stock figures for display and turns each figure into a StringColor.
 * Each StringColor carries the rounded, formatted text and a brush that turns red when that text
 * parses to a negative number. The Display properties are rebuilt from the current numbers on
 * every read, while the raw figures are plain auto-properties.
 */
using System;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryStatusDataViewModel : ViewModel
    {
        public InventoryStatusDataViewModel()
        {
            // Starts with zero figures and empty strings, so before any data is set the display
            // properties show 0.00 or 0.0000. Both dates default to the local time at
            // construction.
            InventoryId = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            AverageCost = 0;
            CurrentCumulativeLoose = 0;
            CurrentCumulativeNet = 0;
            CurrentCumulativePack = 0;
            CurrentCumulativeCost = 0;
            UnitOfMeasure = string.Empty;
            LastAdjustmentDate = DateTime.Now;
            EntryDate = DateTime.Now;
        }

        public Guid InventoryId { get; set; }
        public string Code { get; set; }
        public string PrintDescription { get; set; }
        public decimal AverageCost { get; set; }
        public decimal CurrentCumulativeLoose { get; set; }
        public decimal CurrentCumulativeNet { get; set; }
        public decimal CurrentCumulativePack { get; set; }
        public decimal CurrentCumulativeCost { get; set; }

        public StringColor CumulativeLooseDisplay
        {
            // Rounds to two places and formats with exactly two decimals, so -3.456 becomes -3.46
            // and shows as "-3.46", which TextColor paints red. A new StringColor is built on
            // every read.
            get { return new StringColor() {Display = String.Format("{0:0.00}", Math.Round(CurrentCumulativeLoose, 2))}; }
        }

        public StringColor CumulativePackDisplay
        {
            get { return new StringColor() {Display = String.Format("{0:0.00}", Math.Round(CurrentCumulativePack, 2))}; }
        }

        public StringColor CumulativeNetDisplay
        {
            get { return new StringColor() {Display = String.Format("{0:0.00}", Math.Round(CurrentCumulativeNet, 2))}; }
        }

        public StringColor CostDisplay
        {
            // Cost figures keep four places: 12.34567 rounds to 12.3457 and shows as "12.3457".
            get { return new StringColor() {Display = String.Format("{0:0.0000}", Math.Round(CurrentCumulativeCost, 4))}; }
        }

        public StringColor AverageCostDisplay
        {
            get { return new StringColor() {Display = String.Format("{0:0.0000}", Math.Round(AverageCost, 4))}; }
        }

        public string UnitOfMeasure { get; set; }
        public DateTime LastAdjustmentDate { get; set; }
        public DateTime EntryDate { get; set; }
    }

    public class StringColor : ViewModel
    {
        private string _display;

        public StringColor()
        {
            Display = string.Empty;
        }

        public string Display
        {
            get { return _display; }
            set
            {
                _display = value;
                // TextColor is derived from Display, so each assignment announces a TextColor
                // change and bindings re-read the brush.
                NotifyChanged("TextColor");
            }
        }

        public SolidColorBrush TextColor
        {
            get
            {
                // Black is the fallback. If Display cannot be converted to a decimal, for example
                // an empty string, the exception is swallowed and this brush is returned. Zero
                // counts as non-negative and stays black.
                var color = new SolidColorBrush(Colors.Black);

                try
                {
                    color = Convert.ToDecimal(Display) < 0
                        ? new SolidColorBrush(Colors.Red)
                        : new SolidColorBrush(Colors.Black);
                }
                catch (Exception)
                {
                }

                return color;
            }
            
        }
    }
}
