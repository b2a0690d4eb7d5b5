/*
 * Holds one accounts-payable line of a ticket being paid and keeps it in step with the owning
 * PayTicketViewModel. Amount edits start as text in AmountDueDisplay. They pass through an
 * optional currency conversion into AmountDue and AmountDueInAssignedCurrency. Each of those
 * setters asks the parent to recompute its totals. When the parent rejects the new totals, the
 * setter rolls the amount back to what was still unallocated. Setters mark the parent ticket as
 * changed and raise change notices for dependent display properties such as ItemBrush,
 * MailVisibility, CanEditLine and PayToDisplay, while the list of offered payment methods is
 * rebuilt on every read from yard and computer settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// Bound row model. Each instance needs a non-null parent, because the AmountDue and
    /// PaymentMethod setters dereference it and the constructor itself calls them.
    /// </summary>
    public class AccountPayableLineModel:FenlaRa.Client.BackOffice.Wpf.Classes.ViewModelLite
    {
        /// <summary>
        /// Owning ticket view model. It supplies unallocated balances, currency conversion and
        /// total recalculation, and it receives the TicketChanged flag from this line.
        /// </summary>
        private readonly PayTicketViewModel _parent;

        /// <summary>
        ///     Payment type
        /// </summary>
        private PaymentMethod _paymentMethod;

        private PaymentStatus _paymentStatus;

        private System.Nullable<System.DateTime> _voidDate;

        private decimal _amountDueInAssignedCurrency;
        private decimal _paidAmountInAssignedCurrency;

        private bool _mailRequired;

        /// <summary>
        /// Order matters here: AmountDue is set to 0 before PaymentMethod, so the negative-amount
        /// check in the PaymentMethod setter sees 0 and keeps Check. Because those setters run,
        /// constructing a line already calls the parent's UpdateViewApTotals and sets its
        /// TicketChanged flag. Id gets a fresh Guid, and every text field starts empty rather than
        /// null.
        /// </summary>
        public AccountPayableLineModel(PayTicketViewModel parent)
        {
            this._parent = parent;
            this.Id = Guid.NewGuid();
            this.TicketHeadId = Guid.Empty;
            this.CashierId = default(Guid?);
            this.PayToId = Guid.Empty;
            this.PayToName = string.Empty;
            this.PayToFirstName = string.Empty;
            this.PayToLastName = string.Empty;
            this.PayToCompany = string.Empty;
            this.PayToAddr1 = string.Empty;
            this.PayToAddr2 = string.Empty;
            this.PayToCity = string.Empty;
            this.PayToState = string.Empty;
            this.PayToZip = string.Empty;
            this.PaidDate = default(System.Nullable<System.DateTime>);
            this.AmountDue = 0;
            this.AmountDueInAssignedCurrency = 0;
            this.PaidAmount = 0;
            this.PaymentMethod = PaymentMethod.Check;
            this.PaidByUserId = default(System.Nullable<System.Guid>);
            this.YardId = default(System.Nullable<System.Guid>);
            this.PaymentStatus = PaymentStatus.OpenHold;
            this.DueDate = default(System.Nullable<System.DateTime>);
            this.VoidDate = default(System.Nullable<System.DateTime>);
            this.VoidedByUserId = default(System.Nullable<System.Guid>);
            this.PayAfterDate = default(System.Nullable<System.DateTime>);
            this.CreatedDate = DateTime.Now;
            this.RequirePayMethod = PaymentMethod.None;
            this.UserId = Guid.Empty;
            this.VoidCashierId = default(Guid?);
            this.CurrencyId = default(Guid?);
            this.CurrencyCode = string.Empty;
            this.MailRequired = false;
            this.ChangePayToCommand = new ViewActionLite(ChangePayTo, null, "Change Pay To");
        }

        public SolidColorBrush ItemBrush
        {
            get
            {
                // A new brush is created on each read; red marks a line whose payment must be
                // mailed and black marks all others.
                return this.MailRequired ? new SolidColorBrush(System.Windows.Media.Colors.Red) : new SolidColorBrush(System.Windows.Media.Colors.Black);
            }
        }

        public bool MailRequired
        {
            get
            {
                return this._mailRequired;
            }
            set
            {
                // The backing field is stored before the notices, so bindings that re-read
                // ItemBrush and MailVisibility see the new value.
                this._mailRequired = value;
                this.NotifyChanged("ItemBrush");
                this.NotifyChanged("MailVisibility");
            }
        }

        public System.Windows.Visibility MailVisibility
        {
            get
            {
                // Visible only when all three conditions hold: mail is required, the line is not
                // Paid, and the method is Check or EZCash. For example, a mailed Cash line stays
                // collapsed.
                return this.MailRequired && !this.PaymentStatus.Equals(PaymentStatus.Paid) && (this.PaymentMethod.Equals(PaymentMethod.Check) || this.PaymentMethod.Equals(PaymentMethod.EZCash)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        public System.Guid Id { get; set; }

        public System.Guid TicketHeadId { get; set; }

        public PaymentStatus PaymentStatus
        {
            get
            {
                return this._paymentStatus;
            }
            set
            {
                this._paymentStatus = value;
                this.NotifyChanged("PaymentStatus");
                // CanEditLine is derived from the status, so it is announced with every status
                // change.
                this.NotifyChanged("CanEditLine");
            }
        }

        public System.Guid PayToId { get; set; }

        public PaymentMethod PaymentMethod
        {
            get
            {
                return this._paymentMethod;
            }
            set
            {
                // A negative amount due cannot go out as EZCash or Check. Picking either one shows
                // a status alert and stores Cash instead; for example, AmountDue -25 with Check
                // chosen stores Cash. Other methods are stored as given.
                if (this.AmountDue < 0 && (value == PaymentMethod.EZCash || value == PaymentMethod.Check))
                {
                    StatusMessageHelper.Show("Negative amounts can only be received as cash, credit card, invoice, or write off.", CODE.Framework.Wpf.Mvvm.ApplicationStatus.Alert, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                    this._paymentMethod = PaymentMethod.Cash;
                }
                else
                {
                    this._paymentMethod = value;
                }
                // Any method change, including the forced Cash fallback, flags the parent ticket
                // as modified.
                this._parent.TicketChanged = true;
                this.NotifyChanged("PaymentMethod");
                this.NotifyChanged("MailVisibility");
            }
        }
        public System.DateTime CreatedDate { get; set; }

        /// <summary>
        ///     Amount due as entered/shown on screen before it is converted/rounded
        /// </summary>
        public string AmountDueDisplay
        {
            get
            {
                return this._amountDueDisplay;
            }
            set
            {
                this._amountDueDisplay = value;
                try
                {
                    decimal amountDisplayDec;
                    // Text that does not parse leaves both amounts untouched; only the raw text is
                    // kept.
                    if (decimal.TryParse(this._amountDueDisplay, out amountDisplayDec))
                    {
                        // With a currency handler, the typed figure is taken as being in
                        // CurrencyId and converted, then rounded to two places away from zero, so
                        // a converted 10.125 becomes 10.13. Without a handler the typed value is
                        // used as is. CurrencyId therefore has to be set before the text for the
                        // conversion to use it.
                        if (this._parent != null && this._parent.TicketCurrencyHandler != null)
                        {
                            decimal convert = this._parent.TicketCurrencyHandler.ConvertValueFrom(amountDisplayDec, CurrencyId);
                            this.AmountDue = System.Math.Round(convert, 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            this.AmountDue = amountDisplayDec;
                        }
                        // Set after AmountDue, so each amount runs its own cap check against the
                        // parent. The display text is already non-empty at this point, so the
                        // seeding step in that setter is skipped.
                        this.AmountDueInAssignedCurrency = amountDisplayDec; 
                    }
                }
                catch (Exception ex)
                {
                    // If the conversion or either setter throws, AmountDue is reset to 0. The
                    // assigned-currency amount keeps whatever it last held.
                    this.AmountDue = 0;
                }    
            }
        }

        private string _amountDueDisplay;


        public decimal AmountDue
        {
            get
            {
                return this._amountDue;
            }
            set
            {
                // The previous amount and the parent's unallocated balance are captured before the
                // new value is stored, because UpdateViewApTotals recomputes the totals from the
                // stored value.
                var testAmount = this._amountDue;
                var remainAmtToPay = this._parent.UnallocatedAmount; 
                this._amountDue = value;
                var ok = this._parent.UpdateViewApTotals();

                // The rollback applies only when the line already held a nonzero amount and the
                // parent rejects the totals. For example, old 40, unallocated 10 and a new entry
                // of 70 gives 10 + 40 = 50. A line moving up from 0 keeps its new value whatever
                // the parent reports. No change notice is raised in the rollback branch.
                if (!testAmount.Equals(0) && !ok)
                {
                    // If total amount selected is over the cap of the bill, keep it the same as before and 
                    // forget the change
                    this._amountDue = remainAmtToPay + testAmount;
                }
                else
                {
                    this._parent.TicketChanged = true;
                    
                    this.NotifyChanged("AmountDue");   
                }
            }
        }

        public decimal AmountDueInAssignedCurrency
        {
            get
            {
                return this._amountDueInAssignedCurrency;
            }
            set
            {
                var testAmount = this._amountDueInAssignedCurrency;
                var remainAmtToPay = this._parent.UnallocatedAmountInAssignedCurrency; 
                this._amountDueInAssignedCurrency = value;
                // When no display text exists yet, a nonzero amount seeds it with two decimals, so
                // 12.5 becomes "12.50". The field is written directly, so the parsing in the
                // AmountDueDisplay setter does not run again.
                if (string.IsNullOrEmpty(AmountDueDisplay) && _amountDueInAssignedCurrency != 0)
                {
                    _amountDueDisplay = System.String.Format("{0:0.00}", _amountDueInAssignedCurrency);
                    this.NotifyChanged("AmountDueInAssignedCurrency");    
                }
                var ok = this._parent.UpdateViewApTotals();



                // Same cap rule as AmountDue, but in the assigned currency. The amount becomes the
                // previously unallocated balance plus the old amount and the display text is
                // rewritten to match. Totals are then recomputed with the capped value and the
                // user is alerted.
                if (!testAmount.Equals(0) && !ok)
                {
                    // If total amount selected is over the cap of the bill, keep it the same as before and 
                    // forget the change
                    this._amountDueInAssignedCurrency = remainAmtToPay + testAmount;
                    _amountDueDisplay = System.String.Format("{0:0.00}", _amountDueInAssignedCurrency);
                    this._parent.UpdateViewApTotals();
                    
                    StatusMessageHelper.Show(
                        "You cannot pay more than ticket total! Amount set to balance.",
                        CODE.Framework.Wpf.Mvvm.ApplicationStatus.Alert,
                        System.Windows.Threading.DispatcherPriority.ApplicationIdle
                        );
                }
                else
                {
                    this._parent.TicketChanged = true;

                    this.NotifyChanged("AmountDueInAssignedCurrency");
                }
            }
        }

        private System.Nullable<System.DateTime> _paidDate;

        public DateTime? PaidDate
        {
            get
            {
                return this._paidDate;
            }
            set
            {
                this._paidDate = value;
                // Bindings show this date through PaidDateDisplay, so that is the notice raised
                // here.
                this.NotifyChanged("PaidDateDisplay");
            }
        }

        private decimal _amountDue;

        public decimal PaidAmount
        {
            get
            {
                return this._paidAmount;
            }
            set
            {
                this._paidAmount = value;
                this.NotifyChanged("PaidAmount");
                this.NotifyChanged("PaidAmountDisplay");
                // Announcing PaymentMethods makes bound pickers rebuild the list, since
                // CheckPayment is offered only while PaidAmount is nonzero.
                this.NotifyChanged("PaymentMethods");
            }
        }

        private decimal _paidAmount;

        public decimal PaidAmountInAssignedCurrency
        {
            get
            {
                return this._paidAmountInAssignedCurrency;
            }
            set
            {
                this._paidAmountInAssignedCurrency = value;
                this.NotifyChanged("PaidAmountInAssignedCurrency");
                // PaidAmountDisplay formats this assigned-currency figure. Both paid-amount
                // setters therefore announce it.
                this.NotifyChanged("PaidAmountDisplay");
            }
        }


        public System.Nullable<System.Guid> PaidByUserId { get; set; }

        public System.Nullable<System.DateTime> DueDate { get; set; }

        public System.Nullable<System.DateTime> PayAfterDate { get; set; }

        public System.Nullable<System.DateTime> VoidDate
        {
            get
            {
                return this._voidDate;
            }
            set
            {
                this._voidDate = value;
                this.NotifyChanged("VoidDate");
            }
        }
        public System.Nullable<System.Guid> VoidedByUserId { get; set; }

        private string _payToName;


        public string PayToName
        {
            get
            {
                return this._payToName;
            }
            set
            {
                this._payToName = value;
                this.NotifyChanged("PayToName");
                // PayToDisplay prefers the company, so both the name and company setters announce
                // it.
                this.NotifyChanged("PayToDisplay");
            }
        }

        private string _payToFirstName;


        public string PayToFirstName
        {
            get
            {
                return this._payToFirstName;
            }
            set
            {
                this._payToFirstName = value;
                this.NotifyChanged("PayToFirstName");
            }
        }

        private string _payToLastName;


        public string PayToLastName
        {
            get
            {
                return this._payToLastName;
            }
            set
            {
                this._payToLastName = value;
                this.NotifyChanged("PayToLastName");
            }
        }

        private string _payToCompany;


        public string PayToCompany
        {
            get
            {
                return this._payToCompany;
            }
            set
            {
                this._payToCompany = value;
                this.NotifyChanged("PayToCompany");
                this.NotifyChanged("PayToDisplay");
            }
        }

        public string PayToAddr1 { get; set; }

        public string PayToAddr2 { get; set; }

        public string PayToCity { get; set; }

        public string PayToState { get; set; }

        public string PayToZip { get; set; }

        public System.Nullable<System.Guid> YardId { get; set; }

        public System.Nullable<System.Guid> CashierId { get; set; }

        public PaymentMethod RequirePayMethod { get; set; }


        public Guid UserId { get; set; }


        public string PayToDisplay
        {
            get
            {
                // A null or empty company falls back to the pay-to name.
                if (string.IsNullOrEmpty(this.PayToCompany))
                {
                    return this.PayToName;    
                }
                return this.PayToCompany;
                
            }
        }


        public string PaidAmountDisplay
        {
            get
            {
                return string.Format(SystemSettings.StandardCurrencyFormat, this.PaidAmountInAssignedCurrency);
            }
        }

        public string PaidDateDisplay
        {
            get
            {
                // A missing date shows a dash placeholder instead of a date; PayAfterDateDisplay
                // below follows the same rule.
                return this.PaidDate.HasValue ? DataHelper.ToDateTimeSafe(this.PaidDate).ToShortDateString() : " - / - / -";
            }
        }

        public string PayAfterDateDisplay
        {
            get
            {
                return this.PayAfterDate.HasValue ? DataHelper.ToDateTimeSafe(this.PayAfterDate).ToShortDateString() : " - / - / -";
            }
        }

        public List<PaymentMethod> PaymentMethods
        {
            get
            {
                // A fresh list is built from the enum on every read, so it reflects the current
                // yard options and PaidAmount. The enum's None entry is never offered.
                List<PaymentMethod> methods = EnumSupport.GetEnumForBinding<PaymentMethod>().Select(item => item.ItemType).ToList();

                //Remove undefined
                methods.Remove(PaymentMethod.None);

                //remove based on preferences
                if (!YardOptions.AllowEzCashPay || !ComputerSettings.EzCashEnabled)
                {
                    // Dropped unless the yard allows EZCash and EZCash is also enabled on this
                    // computer.
                    methods.Remove(PaymentMethod.EZCash);    
                }


                if (!YardOptions.AllowCashPay)
                {
                    methods.Remove(PaymentMethod.Cash);
                }

                if (!YardOptions.AllowCheckPay)
                {
                    methods.Remove(PaymentMethod.Check);
                }
                
                if (!YardOptions.AllowWriteOff)
                {
                    methods.Remove(PaymentMethod.WriteOff);
                }
                
                if (!YardOptions.AllowInvoicePay)
                {
                    methods.Remove(PaymentMethod.Invoice);
                }


                if (!YardOptions.EnableCreditCardPayment)
                {
                    methods.Remove(PaymentMethod.CreditCard);
                }

                if (this.PaidAmount.Equals(0))
                {
                    //CheckPayment should not be an option for 0 initial amount
                    methods.Remove(PaymentMethod.CheckPayment);
                }
                return methods;
            }

        }

        public bool CanEditLine
        {
            get
            {
                // Closed and Paid lines are read-only. Every other status, including the default
                // OpenHold, can be edited.
                if (this.PaymentStatus == PaymentStatus.Closed || this.PaymentStatus== PaymentStatus.Paid)
                {
                    return false;
                }
                return true;
            }
        }


        public System.Nullable<System.Guid> VoidCashierId { get; set; }

        private System.Nullable<System.Guid> _currencyId;


        public System.Nullable<System.Guid> CurrencyId
        {
            get
            {
                return this._currencyId;
            }
            set
            {
                this._currencyId = value;
                // This is the currency AmountDueDisplay converts from. Changing it does not
                // reconvert an amount that is already stored.
                this.NotifyChanged("CurrencyId");
            }
        }

        /// <summary>
        /// Sends an alert to open the change pay to window for selecting a different pay to name
        /// </summary>
        public ViewActionLite ChangePayToCommand { get; set; }

        private void ChangePayTo(object obj)
        {
            // The line's Id travels with the alert, so the receiver knows which line's pay-to to
            // replace.
            SendAlert(AlertType.ChangePayTo, Id);
        }

        private string _currencyCode;

        public string CurrencyCode
        {
            get
            {
                return this._currencyCode;
            }
            set
            {
                this._currencyCode = value;
                this.NotifyChanged("CurrencyCode");
            }
        }
    }
}
