/*
 * Bindable record of a check payment: the payee customer, the cashier, ticket and receipt numbers,
 * the check amount and the currency. Each setter stores its value and raises a change notice under
 * the property's own name. No value here is derived from another.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class CheckPaymentModel:ViewModelLite
    {
        /// <summary>
        /// Every identifier starts as Guid.Empty and every number at zero. Because the defaults go
        /// through the setters, each one also raises its change notice.
        /// </summary>
        public CheckPaymentModel()
        {
            this.AccountsPayableCashierId = System.Guid.Empty;
            this.CustomerId = Guid.Empty;
            this.CheckAmount = 0;
            this.TicketNumber = 0;
            this.ReceiptNumber = 0;
            this.CurrencyId = System.Guid.Empty;
        }

        private Guid _customerId;

        public Guid CustomerId
        {
            get
            {
                return this._customerId;
            }
            set
            {
                this._customerId = value;
                this.NotifyChanged("CustomerId");
            }
        }

        private decimal _checkAmount;

        public decimal CheckAmount
        {
            get
            {
                return this._checkAmount;
            }
            set
            {
                this._checkAmount = value;
                this.NotifyChanged("CheckAmount");
            }
        }

        private System.Guid _accountsPayableCashierId;
        public System.Guid AccountsPayableCashierId
        {
            get
            {
                return this._accountsPayableCashierId;
            }
            set
            {
                this._accountsPayableCashierId = value;
                this.NotifyChanged("AccountsPayableCashierId");
            }
        }

        private long _ticketNumber;


        public long TicketNumber
        {
            get
            {
                return this._ticketNumber;
            }
            set
            {
                this._ticketNumber = value;
                this.NotifyChanged("TicketNumber");
            }
        }

        /// <summary>
        /// Stored as a long like TicketNumber, and nothing here checks it against any other value.
        /// </summary>
        private long _receiptNumber;

        public long ReceiptNumber
        {
            get
            {
                return this._receiptNumber;
            }
            set
            {
                this._receiptNumber = value;
                this.NotifyChanged("ReceiptNumber");

            }
        }

        private System.Guid _currencyId;

        /// <summary>
        /// Non-nullable here, unlike the currency on the payable line, so it starts at Guid.Empty
        /// instead of null.
        /// </summary>
        public System.Guid CurrencyId
        {
            get
            {
                return this._currencyId;
            }
            set
            {
                this._currencyId = value;
                this.NotifyChanged("CurrencyId");
            }
        }
    }
}
