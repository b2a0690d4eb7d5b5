/*
 * Holds one ticket head in a price-override list, extending TicketHeadModel with adjusted and
 * unadjusted prices, selection, adjustment and approval flags, and a reprice command. Every setter
 * stores its value and raises NotifyChanged with its own property name. Three of the four price
 * properties round on read with the IxnorelPrepayCreditCard payment rules, while their fields keep
 * the raw values. The reprice command sends a RepriceTicket alert carrying this ticket's Id.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketHeadForPriceOverrideModel : TicketHeadModel
    {
        public TicketHeadForPriceOverrideModel()
        {
            // A new instance starts with a zero adjusted price and all flags false, so its reprice
            // command is enabled.
            AdjustedPrice = 0.00M;
            IsSelected = false;
            HasAdjustmentOccurred = false;
            Approved = false;
            // The execute action sends a RepriceTicket alert with this ticket's Id. The
            // can-execute predicate reads Approved on each check, so the command is disabled once
            // the ticket is approved. Its label comes from the Reprice text option.
            RepriceTicketCommand = new ViewActionLite(o =>
            {
                this.SendAlert(AlertType.RepriceTicket, this.Id);
            }, o => !Approved, Helper.GetTextOptionsText(TextBindingName.Reprice));
        }
        private decimal _adjustedPrice;
        public decimal AdjustedPrice
        {
            get
            {
                // The stored value is kept as set, and rounding applies on every read with the
                // IxnorelPrepayCreditCard payment-method rules, so a bound view shows the rounded
                // figure rather than the raw one.
                return Helper.RoundPayment(PaymentMethod.IxnorelPrepayCreditCard, _adjustedPrice);
            }
            set
            {
                _adjustedPrice = value;
                NotifyChanged(nameof(AdjustedPrice));
            }
        }
        private decimal _adjustedPriceInAssignedCurrency;
        public decimal AdjustedPriceInAssignedCurrency
        {
            get
            {
                // The assigned-currency adjusted price is rounded on read in the same way as
                // AdjustedPrice.
                return Helper.RoundPayment(PaymentMethod.IxnorelPrepayCreditCard, _adjustedPriceInAssignedCurrency);
            }
            set
            {
                _adjustedPriceInAssignedCurrency = value;
                NotifyChanged(nameof(AdjustedPriceInAssignedCurrency));
            }
        }
        private bool _approved;
        /// <summary>
        /// RepriceTicketCommand's can-execute predicate depends on this value, so setting it to
        /// true disables repricing.
        /// </summary>
        public bool Approved
        {
            get
            {
                return _approved;
            }
            set
            {
                _approved = value;
                NotifyChanged(nameof(Approved));
            }
        }
        private bool _hasAdjustmentOccurred;
        public bool HasAdjustmentOccurred
        {
            get
            {
                return _hasAdjustmentOccurred;
            }
            set
            {
                _hasAdjustmentOccurred = value;
                NotifyChanged(nameof(HasAdjustmentOccurred));
            }
        }
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                _isSelected = value;
                NotifyChanged(nameof(IsSelected));
            }
        }
        private decimal _unadjustedPrice;
        public decimal UnadjustedPrice
        {
            get
            {
                // Unlike the other three price properties, this one returns the stored value
                // without rounding.
                return _unadjustedPrice;
            }
            set
            {
                _unadjustedPrice = value;
                NotifyChanged(nameof(UnadjustedPrice));
            }
        }
        private decimal _unadjustedPriceInAssignedCurrency;
        public decimal UnadjustedPriceInAssignedCurrency
        {
            get
            {
                // This figure is rounded on read with the same payment-method rules as the
                // adjusted prices.
                return Helper.RoundPayment(PaymentMethod.IxnorelPrepayCreditCard, _unadjustedPriceInAssignedCurrency);
            }
            set
            {
                _unadjustedPriceInAssignedCurrency = value;
                NotifyChanged(nameof(UnadjustedPriceInAssignedCurrency));
            }
        }
        private ViewActionLite _repriceTicketCommand;

        /// <summary>
        /// The command is built in the constructor, and the setter lets it be replaced while still
        /// notifying bound views.
        /// </summary>
        public ViewActionLite RepriceTicketCommand
        {
            get
            {
                return _repriceTicketCommand;
            }
            set
            {
                _repriceTicketCommand = value;
                NotifyChanged(nameof(RepriceTicketCommand));
            }
        }
    }
}
