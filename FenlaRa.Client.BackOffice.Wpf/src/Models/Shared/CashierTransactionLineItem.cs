/*
 * Represents one cashier transaction row for display. A single AmountPaid is split into cash,
 * check, card and EzCash columns by comparing the integer PaymentMethod code. Each column and
 * several adjustments are formatted with the SystemSettings currency format. None of the setters
 * call NotifyChanged, so the computed properties update in a view only when they are read again. A
 * second constructor fills in a sample row.
 */
using System;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class CashierTransactionLineItem : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        /// <summary>
        /// PaidDate defaults to now rather than MinValue, so PaidDateDisplay shows a date unless a
        /// caller sets MinValue. PaymentMethod starts at 0, so a new item's AmountPaid counts as
        /// cash.
        /// </summary>
        public CashierTransactionLineItem()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            PaidDate = DateTime.Now;
            ReceiptNumber = String.Empty;
            ReceiptCode = String.Empty;
            Operator = String.Empty;
            Drawer = String.Empty;
            AmountPaid = decimal.Zero;
            IsVoid = false;
        }

        /// <summary>
        /// The bool value is ignored. Calling this overload at all overwrites the defaults with
        /// fixed sample values and a new Id.
        /// </summary>
        public CashierTransactionLineItem(bool dummy)
            : this()
        {
            Id = Guid.NewGuid();
            ReceiptNumber = "010574";
            ReceiptCode = "TP";
            Operator = "9";
            PaidDate = DateTime.Now;
        }

        public Guid Id { get; set; }

        public DateTime PaidDate { get; set; }

        public String ReceiptNumber { get; set; }

        public String ReceiptCode { get; set; }

        public String Operator { get; set; }

        public String Drawer { get; set; }

        public Guid? CurrencyId { get; set; }

        public decimal CurrencyConversionFactor { get; set; }

        public decimal AmountPaid { get; set; }

        public int PaymentMethod { get; set; }

        /// <summary>
        /// The four amount getters compare PaymentMethod with the raw codes 0, 1, 8 and 3, not with
        /// the enum, and at most one of them can be nonzero. For example, code 1 with AmountPaid 50
        /// gives CheckAmount 50 and the other three 0. Any other code, such as 5, makes all four 0.
        /// </summary>
        public decimal CashAmount
        {
            get { return PaymentMethod == 0 ? AmountPaid : decimal.Zero; }
        }

        public decimal CheckAmount
        {
            get { return PaymentMethod == 1 ? AmountPaid : decimal.Zero; }
        }

        public decimal CardAmount
        {
            get { return PaymentMethod == 8 ? AmountPaid : decimal.Zero; }
        }

        public decimal EzCashAmount
        {
            get { return PaymentMethod == 3 ? AmountPaid : decimal.Zero; }
        }

        public decimal CashRemainderPaid { get; set; }

        public String CashRemainderPaidDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, CashRemainderPaid); }
        }

        public decimal RoundAmount { get; set; }

        public String RoundAmountDisplay
        {
            // Shown negated: a RoundAmount of 0.25 is displayed as the formatted value of -0.25.
            get { return string.Format(SystemSettings.StandardCurrencyFormat, RoundAmount * -1); }
        }

        public decimal PaymentMethodDeduction { get; set; }

        public String PaymentMethodDeductionDisplay
        {
            // Also negated for display, in the same way as RoundAmount.
            get { return string.Format(SystemSettings.StandardCurrencyFormat, PaymentMethodDeduction * -1); }
        }

        public Boolean WriteOff
        {
            get
            {
                // Unlike the amount getters, this one compares against the enum member cast to
                // int.
                return PaymentMethod == (int)FenlaRa.Service.Contracts.BackOffice.PaymentMethod.WriteOff;
            }
        }

        /// <summary>
        /// Adds cash, check, card and EzCash amounts.
        /// </summary>
        public decimal TotalAmount
        {
            // Equals AmountPaid for codes 0, 1, 3 and 8 and zero for any other code. RoundAmount,
            // PaymentMethodDeduction and CashRemainderPaid are not included.
            get { return (CashAmount + CheckAmount + CardAmount + EzCashAmount); }
        }

        public String PaidDateDisplay
        {
            get
            {
                // DateTime.MinValue is treated as unset and shown as an empty string.
                if (PaidDate != DateTime.MinValue)
                    return PaidDate.ToString(SystemSettings.StandardDateFormat);

                return string.Empty;
            }
        }

        public String CashAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, CashAmount); }
        }

        public String CheckAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, CheckAmount); }
        }

        public String CardAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, CardAmount); }
        }

        public String EzCashAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, EzCashAmount); }
        }

        public String TotalAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, TotalAmount); }
        }

        public Guid YardId
        {
            get;
            set;
        }

        public bool IsVoid
        {
            get;
            set;
        }

        public bool IsViewCheckEnabled
        {
            set;
            get;
        }

        public Visibility ViewCheckVisibility
        {
            get
            {
                // Collapsed rather than Hidden, so the control takes no layout space. Changing
                // IsViewCheckEnabled raises no notification for this property.
                return IsViewCheckEnabled ? Visibility.Visible : Visibility.Collapsed;
            }
        }

    }
}
