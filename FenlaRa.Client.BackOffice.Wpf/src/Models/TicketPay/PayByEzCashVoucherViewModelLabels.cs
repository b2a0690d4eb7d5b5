/*
 * Supplies the display captions for the coupon payment view, each fetched from
 * Helper.GetTextOptionsText by its TextBindingName on every read rather than cached. The class
 * keeps no state, so each caption is whatever text the helper returns when the binding reads it.
 * Most properties map to exactly one key, while PaymentMethodLabel builds its caption from a key
 * plus a fixed payment method.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayByEzCashVoucherViewModelLabels
    {
        public string AccountTypeLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.AccountTypes);
            }
        }

        public string AvailablePayablesLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Payables);
            }
        }

        public string CustomerLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Customers);
            }
        }

        public string DateLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Customers);
            }
        }

        public string EndDateLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.EndDate);
            }
        }

        /// <summary>
        /// Reads the EndTicketNumberLabel key, while TicketNumberLabel reads the TicketNumber key,
        /// so these two captions can be worded independently.
        /// </summary>
        public string EndTicketNumberLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.EndTicketNumberLabel);
            }
        }

        public string FilterByLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.FilterBy);
            }
        }

        /// <summary>
        /// Builds the caption as the PaymentMethod text, a colon and space, then
        /// PaymentMethod.Coupon converted to a string by the concatenation. The method shown is
        /// therefore always Coupon, whatever else the view holds.
        /// </summary>
        public string PaymentMethodLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.PaymentMethod) + ": " + PaymentMethod.Coupon;
            }
        }

        public string QuickDateLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.QuickDates);
            }
        }

        public string SelectCurrencyLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Currency);
            }
        }

        public string SelectCustomersLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectCustomers);
            }
        }

        public string SelectedLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Selected);
            }
        }

        public string SelectTicketsLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectTickets);
            }
        }

        public string SelectYardLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectYard);
            }
        }

        public string StartDateLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.StartDate);
            }
        }

        /// <summary>
        /// Pairs with EndTicketNumberLabel and reads its own StartTicketNumberLabel key rather than
        /// sharing one.
        /// </summary>
        public string StartTicketNumberLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.StartTicketNumberLabel);
            }
        }

        public string TicketLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Ticket);
            }
        }

        public string TicketNumberLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TicketNumber);
            }
        }

        /// <summary>
        /// Reads the EzCashVouchers key, which is distinct from the EzCashValue key that
        /// CustomerTicketsDataViewModel.Text3 uses for its amount caption.
        /// </summary>
        public string TotalVouchersLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.EzCashVouchers);
            }
        }

        /// <summary>
        /// Reads the PayWithCoupon key, in line with the Coupon method named in PaymentMethodLabel.
        /// </summary>
        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.PayWithCoupon);
            }
        }
    }
}
