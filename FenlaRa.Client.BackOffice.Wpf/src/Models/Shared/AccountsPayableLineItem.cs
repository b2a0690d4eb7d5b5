/*
 * Holds one accounts-payable row for display: identifiers, payee, payment method and status,
 * amounts and dates. Read-only string properties format these values with the shared currency and
 * date formats from SystemSettings. Only the two assigned-currency amounts have backing fields and
 * raise change notifications. Each of those setters also notifies its formatted display property,
 * so bound text refreshes. Every other property is a plain auto-property that raises no
 * notification.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class AccountsPayableLineItem : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private decimal _paidAmountInAssignedCurrency;
        private decimal _amountDueInAssignedCurrency;

        /// <summary>
        /// Starts every item with non-null strings, zero amounts, method None and status Unknown.
        /// The void cashier and both dates stay null, and the date display getters turn null into
        /// an empty string.
        /// </summary>
        public AccountsPayableLineItem()
        {
            Id = Guid.Empty;
            CashierId = Guid.Empty;
            VoidCashierId = null;
            ReceiptNo = String.Empty;
            PayToCompany = String.Empty;
            PayToName = String.Empty;
            PaymentMethod = FenlaRa.Service.Contracts.BackOffice.PaymentMethod.None;
            PaidAmount = decimal.Zero;
            AmountDue = decimal.Zero;
            PaymentStatus = FenlaRa.Service.Contracts.BackOffice.PaymentStatus.Unknown;
            Operator = String.Empty;
            PaidDate = null;
            VoidDate = null;
        }

        public Guid Id { get; set; }

        public Guid CashierId { get; set; }

        public Guid? VoidCashierId { get; set; }

        public String ReceiptNo { get; set; }

        public String PayToCompany { get; set; }

        public String PayToName { get; set; }

        /// <summary>
        /// Prefers the company. If PayToCompany is null or "", PayToName is returned instead, and
        /// that value may itself be empty or null.
        /// </summary>
        public String PayToDisplay
        {
            get
            {
                if(!string.IsNullOrEmpty(PayToCompany))
                {
                    return PayToCompany;
                }
                return PayToName;
            }
        }

        public FenlaRa.Service.Contracts.BackOffice.PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// The display properties never read PaidAmount or AmountDue; they format the
        /// assigned-currency values instead.
        /// </summary>
        public decimal PaidAmount { get; set; }

        public decimal PaidAmountInAssignedCurrency
        {
            get { return _paidAmountInAssignedCurrency; }
            set
            {
                _paidAmountInAssignedCurrency = value;
                NotifyChanged("PaidAmountInAssignedCurrency");
                // PaidAmountDisplay has no notification of its own because it only formats this
                // value, so it must be raised here or its bound text goes stale.
                NotifyChanged("PaidAmountDisplay");
            }
        }

        public decimal AmountDue { get; set; }

        /// <summary>
        /// Like the paid amount, this setter also raises UnPaidAmountDisplay because that string
        /// is computed from this value.
        /// </summary>
        public decimal AmountDueInAssignedCurrency
        {
            get { return _amountDueInAssignedCurrency; }
            set
            {
                _amountDueInAssignedCurrency = value;
                NotifyChanged("AmountDueInAssignedCurrency");
                NotifyChanged("UnPaidAmountDisplay");
            }
        }

        public FenlaRa.Service.Contracts.BackOffice.PaymentStatus PaymentStatus { get; set; }

        public String Operator { get; set; }

        public DateTime? PaidDate { get; set; }

        public DateTime? VoidDate { get; set; }

        /// <summary>
        /// Formats PaidAmountInAssignedCurrency, not PaidAmount.
        /// </summary>
        public string PaidAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, PaidAmountInAssignedCurrency); }
        }

        public string UnPaidAmountDisplay
        {
            get { return string.Format(SystemSettings.StandardCurrencyFormat, AmountDueInAssignedCurrency); }
        }

        /// <summary>
        /// Returns an empty string when PaidDate is null; otherwise the date is formatted with
        /// StandardDateFormat. VoidDateDisplay follows the same rule.
        /// </summary>
        public string PaidDateDisplay
        {
            get
            {
                if (PaidDate.HasValue)
                    return PaidDate.Value.ToString(SystemSettings.StandardDateFormat);

                return string.Empty;
            }
        }

        public string VoidDateDisplay
        {
            get
            {
                if (VoidDate.HasValue)
                    return VoidDate.Value.ToString(SystemSettings.StandardDateFormat);

                return string.Empty;
            }
        }
    }
}
