/*
 * One denomination row in the drawer count, with Factor as the value of one unit and Count as the
 * number of units. DollarValue always reads as Count times Factor rounded to two places. The Count
 * and DollarValue setters feed each other, and _updateFromDollar ends the loop: a setter that
 * raises the flag before assigning Count stops the Count setter from recomputing the dollar value.
 * How a typed dollar value is read depends on IsEdit and IsKeypad.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    public class DenominationDataViewModel : ViewModel
    {
        private bool _updateFromDollar;
        private int _count;
        private decimal _dollarValue;
        public DenominationDataViewModel()
        {
            Id = Guid.Empty;
            DenominationId = Guid.Empty;
            CurrencyId = Guid.Empty;
            Description = string.Empty;
            Factor = 0M;
            Count = 0;
            DollarValue = Math.Round(0M, 2);
        }

        public ViewAction OpenKeypadCmd { get; set; }

        public Guid Id { get; set; }

        public bool IsKeypad { get; set; }
        public bool IsEdit { get; set; }

        public Guid CurrencyId { get; set; }

        public string Description { get; set; }
        public decimal Factor { get; set; }
        public int Count
        {
            get
            {
                return _count;
            }
            set
            {
                // If prevention flag is not set. This is for upper.
                if (!_updateFromDollar)
                {
                    // Count = 3 with Factor 5 sets DollarValue to 15, and that setter assigns
                    // Count again with the flag raised. The inner call only stores a value, and
                    // the outer _count = value runs last, so 3 is kept.
                    DollarValue = Math.Round((value * Factor), 2);
                    NotifyChanged("DollarValue");
                }
                _updateFromDollar = false;
                _count = value;
            }
        }

        public decimal DollarValue
        {
            get
            {
                return Math.Round((Count * Factor), 2);
            }
            set
            {
                if (IsEdit && !IsKeypad) // Manual Dollar editing
                {
                    // With Factor 0.25, a value of 1.00 gives Count 4, while 1.10 is not a whole
                    // multiple, so Count becomes 0. A Factor of 0 makes the remainder throw
                    // DivideByZeroException.
                    if (!ModifyCount(value)) // Related to count property
                    {
                        Count = 0;
                    }
                    NotifyChanged("DollarValue");

                }
                else // Disallow dollar editing
                {
                    _updateFromDollar = true;
                    // The value is taken as a unit count and truncated, so 7.9 becomes Count 7.
                    Count = (int)value;
                    NotifyChanged("DollarValue");
                }
            }
        }

        public bool ModifyCount(decimal value)
        {
            // If dollar value is divisible by Factor value
            if (value % Factor == 0)
            {
                _updateFromDollar = true;
                Count = (int)(value / Factor);
                return true;
            }
            else
            {
                return false;
            }

        }

        public Guid DenominationId { get; set; }
    }
}
