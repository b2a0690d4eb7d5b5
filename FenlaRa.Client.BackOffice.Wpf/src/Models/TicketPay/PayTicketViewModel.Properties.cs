/*
 * Holds the bindable state for the ticket-payment screen: the ticket, the customer and pay-to
 * party, the cash drawer and accounts-payable balances, AP line items, and the paid, due and
 * unallocated amounts in both the base and the assigned currency. Most setters store a value and
 * then raise change notifications for that property and for each display property derived from it,
 * so WPF bindings refresh the formatted text. Display properties are recomputed on every read from
 * other properties, YardOptions flags, SystemSettings.StandardCurrencyFormat or
 * Helper.GetCustomerName. Setting SelectedApLineItem also makes PayLineCommand re-evaluate whether
 * it can run.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public partial class PayTicketViewModel : IdentifiableViewModel
    {
        public string CurrencyCode { get; set; }

        public TicketHeaderStatus TicketHeaderStatus { get; set; }

        public Int64 TicketNumber { get; set; }

        /// <summary>
        /// Loaded lazily: while the stored id is Guid.Empty, each read copies
        /// FenlaRaPrincipal.CurrentUserId into it, so assigning Guid.Empty makes the next read
        /// fetch the current user again.
        /// </summary>
        public Guid UserId
        {
            get
            {
                if (_userId == Guid.Empty)
                {
                    _userId = FenlaRa.Client.BackOffice.Wpf.Models.User.FenlaRaPrincipal.CurrentUserId;
                }
                return _userId;
            }
            set { _userId = value; }
        }

        public DateTime DateCreated { get; set; }
        /// <summary>
        /// DrawerBalanceDisplay is computed from this value, so its notification must be raised too
        /// or the bound label would keep the old balance.
        /// </summary>
        public decimal DrawerBalance
        {
            get { return drawerBalance; }
            set
            {
                drawerBalance = value;
                NotifyChanged("DrawerBalance");
                NotifyChanged("DrawerBalanceDisplay");
            }
        }
        public string DrawerBalanceDisplay
        {
            // Unlike the other displays, this uses the "C" format of the current culture, so 12.5
            // under en-US reads "Drawer Balance: $12.50".
            get { return string.Format("Drawer Balance: {0:C}", DrawerBalance); }
        }
        /// <summary>
        /// Evaluated from YardOptions.EnableCashDrawer on every read; no change notification is
        /// raised for it, so a binding sees a new flag value only when it reads the property again.
        /// </summary>
        public Visibility DrawerBalanceVisibility
        {
            get
            {
                if(YardOptions.EnableCashDrawer)
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public PaymentMethod DefaultPayMethod { get; set; }
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Each customer name part also raises CustomerDisplay, because that text is built from all
        /// three parts.
        /// </summary>
        public string CustomerCompany
        {
            get { return _customerCompany; }
            set
            {
                _customerCompany = value;
                NotifyChanged("CustomerCompany");
                NotifyChanged("CustomerDisplay");
            }
        }
        public string CustomerFirstName
        {
            get { return _customerFirstName; }
            set
            {
                _customerFirstName = value;
                NotifyChanged("CustomerFirstName");
                NotifyChanged("CustomerDisplay");
            }
        }
        public string CustomerLastName
        {
            get { return _customerLastName; }
            set
            {
                _customerLastName = value;
                NotifyChanged("CustomerLastName");
                NotifyChanged("CustomerDisplay");
            }
        }

        /// <summary>
        /// Builds a new BasicCustomerInformation on every read and leaves the choice of how to join
        /// company and names to Helper.GetCustomerName.
        /// </summary>
        public string CustomerDisplay
        {
            get
            {
                return Helper.GetCustomerName(
                    new BasicCustomerInformation
                    {
                        FirstName = CustomerFirstName,
                        LastName = CustomerLastName,
                        Company = CustomerCompany
                    });
            }
        }

        public Guid PayToId { get; set; }

        public string PayToCompany
        {
            get { return _payToCompany; }
            set
            {
                _payToCompany = value;
                NotifyChanged("PayToCompany");
                NotifyChanged("PayToDisplay");
            }
        }

        /// <summary>
        /// Changing a pay-to name part raises PayToDisplay so the combined pay-to name is rebuilt.
        /// </summary>
        public string PayToFirstName
        {
            get { return _payToFirstName; }
            set
            {
                _payToFirstName = value;
                NotifyChanged("PayToDisplay");
            }
        }

        public string PayToLastName
        {
            get { return _payToLastName; }
            set
            {
                _payToLastName = value;
                NotifyChanged("PayToDisplay");
            }
        }
        
        /// <summary>
        /// Auto-properties like this one raise no notifications, so values assigned after the view
        /// has bound to them do not appear on screen.
        /// </summary>
        public decimal RoundedCashPayment { get; set; }

        public string PayToAddr1 { get; set; }
        public string PayToAddr2 { get; set; }
        public string PayToCity { get; set; }
        public string PayToState { get; set; }
        public string PayToZip { get; set; }

        public string PayToDisplay
        {
            get
            {
                return Helper.GetCustomerName(
                    new BasicCustomerInformation
                    {
                        FirstName = PayToFirstName,
                        LastName = PayToLastName,
                        Company = PayToCompany
                    });
            }
        }

        public decimal TotalAmount { get; set; }

        /// <summary>
        /// TotalAmountDisplay formats this assigned-currency total rather than TotalAmount.
        /// </summary>
        public decimal TotalAmountInAssignedCurrency { get; set; }

        /// <summary>
        /// Only CashPaidTodayDisplay is notified, since that is the formatted text the view shows.
        /// </summary>
        public decimal CashPaidToday
        {
            get { return _cashPaidToday; }
            set
            {
                _cashPaidToday = value;
                NotifyChanged("CashPaidTodayDisplay");
            }
        }

        /// <summary>
        /// The stored balance is kept, but reads return zero while YardOptions.DisplayApBalance is
        /// off; a stored 250 with the flag off reads as 0, so ApBalanceDisplay shows a formatted
        /// zero.
        /// </summary>
        public decimal ApBalance
        {
            get
            {
                if (YardOptions.DisplayApBalance)
                {
                    return _apBalance;
                }
                return decimal.Zero;
            }
            set
            {
                _apBalance = value;
                NotifyChanged("ApBalanceDisplay");
            }
        }

        /// <summary>
        /// The setter raises no notification, so replacing the whole collection is not seen by
        /// existing bindings, while adds and removes on the ObservableCollection itself are.
        /// </summary>
        public ObservableCollection<AccountPayableLineModel> ApLineItems
        {
            get
            {
                return _apLineItems;
            }
            set
            {
                _apLineItems = value;
            }
        }

        /// <summary>
        /// The base-currency amounts below notify only their own names; the display strings are
        /// driven by the matching InAssignedCurrency properties further down.
        /// </summary>
        public decimal PaidAmount
        {
            get { return _paidAmount; }
            set
            {
                _paidAmount = value;
                NotifyChanged("PaidAmount");
            }
        }

        public decimal AmountDue
        {
            get { return _amountDue; }
            set
            {
                _amountDue = value;
                NotifyChanged("AmountDue");
            }
        }

        public decimal UnallocatedAmount
        {
            get { return _unallocatedAmount; }
            set
            {
                _unallocatedAmount = value;
                NotifyChanged("UnallocatedAmount");
            }
        }

        public string CashPaidTodayDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, CashPaidToday); }
        }
        public string ApBalanceDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, ApBalance); }
        }

        public string TotalAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, TotalAmountInAssignedCurrency); }
        }
        public string PaidAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, PaidAmountInAssignedCurrency); }
        }
        public string AmountDueDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, AmountDueInAssignedCurrency); }
        }
        public string UnallocatedAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, UnallocatedAmountInAssignedCurrency); }
        }

        /// <summary>
        /// The null check covers a selection made before PayLineCommand has been created; once the
        /// command exists, it re-evaluates whether it can run after each change of selection.
        /// </summary>
        public AccountPayableLineModel SelectedApLineItem
        {
            get { return _selectedApLineItem; }
            set
            {
                _selectedApLineItem = value;
                NotifyChanged("SelectedApLineItem");
                if (PayLineCommand != null)
                {
                    PayLineCommand.InvalidateCanExecute();
                }
            }
        }

        /// <summary>
        /// True only for a strictly positive unallocated amount; zero or a negative amount gives
        /// false.
        /// </summary>
        public bool IsUnallocatedAmount
        {
            get
            {
                return UnallocatedAmountInAssignedCurrency > decimal.Zero;
            }
        }

        /// <summary>
        /// Setting this also raises PaidAmountDisplay, which formats this value rather than
        /// PaidAmount.
        /// </summary>
        public decimal PaidAmountInAssignedCurrency
        {
            get { return _paidAmountInAssignedCurrency; }
            set
            {
                _paidAmountInAssignedCurrency = value;
                NotifyChanged("PaidAmountInAssignedCurrency");
                NotifyChanged("PaidAmountDisplay");
            }
        }

        public decimal AmountDueInAssignedCurrency
        {
            get { return _amountDueInAssignedCurrency; }
            set
            {
                _amountDueInAssignedCurrency = value;
                NotifyChanged("AmountDueInAssignedCurrency");
                NotifyChanged("AmountDueDisplay");
            }
        }

        /// <summary>
        /// Three notifications are needed because the display text and IsUnallocatedAmount are both
        /// derived from this one value.
        /// </summary>
        public decimal UnallocatedAmountInAssignedCurrency
        {
            get { return _unallocatedAmountInAssignedCurrency; }
            set
            {
                _unallocatedAmountInAssignedCurrency = value;
                NotifyChanged("UnallocatedAmountInAssignedCurrency");
                NotifyChanged("UnallocatedAmountDisplay");
                NotifyChanged("IsUnallocatedAmount");
            }
        }

        /// <summary>
        /// A private auto-property serves as the backing store for LastPaymentDate.
        /// </summary>
        private string _lastPaymentDate { get; set; }
        public string LastPaymentDate
        {
            get { return _lastPaymentDate; }
            set
            {
                _lastPaymentDate = value;
                NotifyChanged("LastPaymentDate");
                NotifyChanged("LastPaymentDateDisplay");
            }
        }
        public string LastPaymentDateDisplay
        {
            get
            {
                // A null or empty date returns an empty string, so the label shows nothing instead
                // of a bare prefix.
                if (!string.IsNullOrEmpty(LastPaymentDate))
                {
                    return string.Format("Last Payment Date: {0}", LastPaymentDate);
                }
                return string.Empty;
            }
        }
        private PaymentMethod _lastPaymentMethod { get; set; }
        public PaymentMethod LastPaymentMethod
        {
            get { return _lastPaymentMethod; }
            set
            {
                _lastPaymentMethod = value;
                NotifyChanged("LastPaymentMethod");
                NotifyChanged("LastPaymentMethodDisplay");
            }
        }
        public string LastPaymentMethodDisplay
        {
            get
            {
                // PaymentMethod.None yields an empty string; any other value is shown by its enum
                // member name through ToString.
                if (LastPaymentMethod != PaymentMethod.None)
                {
                    return string.Format("Last Payment Method: {0}", LastPaymentMethod.ToString());
                }
                return string.Empty;
            }
        }
    }
}
