/*
 * Bindable holder for a check's details: account, number, amount, payee and address lines, memo,
 * status and currency data. Each property stores its value and raises a change notice under its
 * own name only. No property is computed from another, so values such as the converted amount have
 * to be set by whoever fills the model.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class PayByCheckModel:ViewModelLite
    {
        /// <summary>
        /// One backing field per public property. After construction, the matching setter is the
        /// only place that writes each field.
        /// </summary>
        private System.Guid _accountsPayableCashierId;

        private string _address1;

        private string _address2;

        private decimal _amount;

        private System.Guid _checkAccountId;

        private int _checkNumber;

        private int _checkStatus;

        private string _city;

        private string _company;

        private decimal _currencyConversionFactor;

        private decimal _currencyConvertedAmount;

        private System.Guid _currencyId;

        private System.Guid _id;

        private string _memo;

        private string _payToTheOrderOf;

        private string _state;

        private string _zip;

        /// <summary>
        /// Identifiers start at Guid.Empty, numbers at zero, and text fields at empty strings
        /// rather than null. CurrencyConvertedAmount is not assigned here, so it keeps the decimal
        /// default of zero.
        /// </summary>
        public PayByCheckModel()
        {
            this.Id = System.Guid.Empty;
            this.AccountsPayableCashierId = System.Guid.Empty;
            this.CheckAccountId = System.Guid.Empty;
            this.CheckNumber = 0;
            this.Amount = 0;
            this.PayToTheOrderOf = string.Empty;
            this.Memo = string.Empty;
            this.Company = string.Empty;
            this.Address1 = string.Empty;
            this.Address2 = string.Empty;
            this.City = string.Empty;
            this.State = string.Empty;
            this.Zip = string.Empty;
            this.CheckStatus = 0;
            this.CurrencyConversionFactor = 0;
            this.CurrencyId = System.Guid.Empty;
        }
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

        public string Address1
        {
            get
            {
                return this._address1;
            }
            set
            {
                this._address1 = value;
                this.NotifyChanged("Address1");
            }
        }

        public string Address2
        {
            get
            {
                return this._address2;
            }
            set
            {
                this._address2 = value;
                this.NotifyChanged("Address2");
            }
        }

        /// <summary>
        /// Amount is stored independently of CurrencyConvertedAmount and CurrencyConversionFactor;
        /// setting one does not change the others.
        /// </summary>
        public decimal Amount
        {
            get
            {
                return this._amount;
            }
            set
            {
                this._amount = value;
                this.NotifyChanged("Amount");
            }
        }

        public System.Guid CheckAccountId
        {
            get
            {
                return this._checkAccountId;
            }
            set
            {
                this._checkAccountId = value;
                this.NotifyChanged("CheckAccountId");
            }
        }

        /// <summary>
        /// Held as an int, so a check number above Int32.MaxValue cannot be stored.
        /// </summary>
        public int CheckNumber
        {
            get
            {
                return this._checkNumber;
            }
            set
            {
                this._checkNumber = value;
                this.NotifyChanged("CheckNumber");
            }
        }

        /// <summary>
        /// A plain int starting at 0; this model places no limit on which values it accepts.
        /// </summary>
        public int CheckStatus
        {
            get
            {
                return this._checkStatus;
            }
            set
            {
                this._checkStatus = value;
                this.NotifyChanged("CheckStatus");
            }
        }

        public string City
        {
            get
            {
                return this._city;
            }
            set
            {
                this._city = value;
                this.NotifyChanged("City");
            }
        }

        public string Company
        {
            get
            {
                return this._company;
            }
            set
            {
                this._company = value;
                this.NotifyChanged("Company");
            }
        }

        /// <summary>
        /// Starts at zero. Nothing in this model checks the factor or applies it to Amount.
        /// </summary>
        public decimal CurrencyConversionFactor
        {
            get
            {
                return this._currencyConversionFactor;
            }
            set
            {
                this._currencyConversionFactor = value;
                this.NotifyChanged("CurrencyConversionFactor");
            }
        }

        public decimal CurrencyConvertedAmount
        {
            get
            {
                return this._currencyConvertedAmount;
            }
            set
            {
                this._currencyConvertedAmount = value;
                this.NotifyChanged("CurrencyConvertedAmount");
            }
        }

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

        /// <summary>
        /// A new check starts with Guid.Empty here, not with a fresh Guid as the line models do.
        /// </summary>
        public System.Guid Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
                this.NotifyChanged("Id");
            }
        }

        public string Memo
        {
            get
            {
                return this._memo;
            }
            set
            {
                this._memo = value;
                this.NotifyChanged("Memo");
            }
        }

        /// <summary>
        /// Payee text is kept separate from Company; nothing here fills one from the other.
        /// </summary>
        public string PayToTheOrderOf
        {
            get
            {
                return this._payToTheOrderOf;
            }
            set
            {
                this._payToTheOrderOf = value;
                this.NotifyChanged("PayToTheOrderOf");
            }
        }

        public string State
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
                this.NotifyChanged("State");
            }
        }

        /// <summary>
        /// Held as text, so leading zeros and longer postal formats are kept as entered.
        /// </summary>
        public string Zip
        {
            get
            {
                return this._zip;
            }
            set
            {
                this._zip = value;
                this.NotifyChanged("Zip");
            }
        }
    }
}
