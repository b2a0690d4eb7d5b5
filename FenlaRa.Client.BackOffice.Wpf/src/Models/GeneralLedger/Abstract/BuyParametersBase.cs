/*
 * Holds the choices for posting purchases to the general ledger: yard, currency, date range,
 * reference number, vendor, posting mode and the ledger accounts to use. Each setter stores the
 * value and raises a property-change notification through NotifyChanged. The yard, the currency
 * and both dates also send an alert through SendAlert so other code can react to the new
 * selection. Dates are normalized on the way in, and choosing a QuickDate rewrites both dates
 * through their setters. Only CurrencyId, ReferenceNumber, PostPurchasesBy, YardId, ChecksOnly and
 * PostPurchasesTo lack XmlIgnore, so they are the public members an XmlSerializer writes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger.Abstract
{
    public class BuyParametersBase : ViewModelLite, IBuyParameters
    {
        /// <summary>
        /// Every backing field is written only through its property setter, including in the
        /// constructor, so each change is announced; setters never compare with the old value, so
        /// assigning the same value still notifies and alerts.
        /// </summary>
        private GlAccountNumberInformation _accountsPayableAccountNumber;
        private GlAccountNumberInformation _cashAccountNumber;
        private Guid _currencyId;
        private GlAccountNumberInformation _defaultExchangeRateGainLossAccountNumber;
        private DateTime _endDate;
        private GlAccountNumberInformation _exchangeRateGainLossAccountNumber;
        private GlAccountNumberInformation _paymentMethodDeductionAccountNumber;
        private GlAccountNumberInformation _CreditCardAccountNumber;
        private GlAccountNumberInformation _ezCashAccountNumber;
        private string _lastReferenceNumber;
        /// <summary>
        /// Nullable, unlike the range dates, so null is an accepted value here.
        /// </summary>
        private DateTime? _lastTransferDate;

        [System.Xml.Serialization.XmlIgnore]
        private QuickDate _quickDate;
        private string _referenceNumber;
        private DateTime _startDate;
        private string _vendor;
        private GlAccountNumberInformation _writeOffAccountNumber;
        private Guid _yardId;
        private bool _checksOnly;
        private GlPostPurchasesBy _postPurchasesBy;
        private GlPostPurchasesTo _postPurchasesTo;
        private GlAccountNumberInformation _salesTaxAccountNumber;

        /// <summary>
        /// Assigns through the setters rather than the fields, so both dates are normalized and the
        /// date alerts fire during construction; the three strings start empty instead of null, so
        /// a fresh ReferenceNumber has length zero and passes the 20-character limit.
        /// </summary>
        public BuyParametersBase()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            LastReferenceNumber = string.Empty;
            ReferenceNumber = string.Empty;
            Vendor = string.Empty;
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation AccountsPayableAccountNumber
        {
            get { return _accountsPayableAccountNumber; }
            set
            {
                _accountsPayableAccountNumber = value;
                NotifyChanged("AccountsPayableAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation CashAccountNumber
        {
            get { return _cashAccountNumber; }
            set
            {
                _cashAccountNumber = value;
                NotifyChanged("CashAccountNumber");
            }
        }

        /// <summary>
        /// ValidGuid reports an unselected currency; the setter raises the property notification
        /// first and then the CurrencyChanged alert.
        /// </summary>
        [ValidGuid(ErrorMessage = "Currency not selected.")]
        public Guid CurrencyId
        {
            get { return _currencyId; }
            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
                SendAlert(AlertType.CurrencyChanged);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation DefaultExchangeRateGainLossAccountNumber
        {
            get { return _defaultExchangeRateGainLossAccountNumber; }
            set
            {
                _defaultExchangeRateGainLossAccountNumber = value;
                NotifyChanged("DefaultExchangeRateGainLossAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                // The stored value passes through GetEndOfDay first, so the getter can return a
                // different time than was assigned; the alert is sent before NotifyChanged, so
                // alert handlers run before bindings learn of the change.
                _endDate = value.GetEndOfDay();
                SendAlert(AlertType.EndDateChanged);
                NotifyChanged("EndDate");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation ExchangeRateGainLossAccountNumber
        {
            get { return _exchangeRateGainLossAccountNumber; }
            set
            {
                _exchangeRateGainLossAccountNumber = value;
                NotifyChanged("ExchangeRateGainLossAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation PaymentMethodDeductionAccountNumber
        {
            get { return _paymentMethodDeductionAccountNumber; }
            set
            {
                _paymentMethodDeductionAccountNumber = value;
                NotifyChanged("PaymentMethodDeductionAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation CreditCardAccountNumber
        {
            get { return _CreditCardAccountNumber; }
            set
            {
                _CreditCardAccountNumber = value;
                NotifyChanged("CreditCardAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation EzCashAccountNumber
        {
            get { return _ezCashAccountNumber; }
            set
            {
                _ezCashAccountNumber = value;
                NotifyChanged("EzCashAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation SalesTaxAccountNumber
        {
            get { return _salesTaxAccountNumber; }
            set
            {
                _salesTaxAccountNumber = value;
                NotifyChanged("SalesTaxAccountNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string LastReferenceNumber
        {
            get { return _lastReferenceNumber; }
            set
            {
                _lastReferenceNumber = value;
                NotifyChanged("LastReferenceNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime? LastTransferDate
        {
            get { return _lastTransferDate; }
            set
            {
                _lastTransferDate = value;
                NotifyChanged("LastTransferDate");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public QuickDate QuickDate
        {
            get { return _quickDate; }
            set
            {
                _quickDate = value;
                NotifyChanged("QuickDate");
                // Assigns through the StartDate and EndDate setters, not the fields, so both dates
                // are normalized and each sends its own alert; StartDate is set first, so a
                // StartDateChanged handler still sees the previous EndDate.
                StartDate = _quickDate.StartDate;
                EndDate = _quickDate.EndDate;
            }
        }

        /// <summary>
        /// Validation allows at most 20 characters: a 20-character value passes and a 21-character
        /// one reports this message, while the setter itself stores any length.
        /// </summary>
        [MaxLength(20, ErrorMessage = "Reference Number must be 20 or less characters.")]
        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set
            {
                _referenceNumber = value;
                NotifyChanged("ReferenceNumber");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                // Normalized by GetStartOfDay, the counterpart of GetEndOfDay in EndDate, so both
                // ends of the range are adjusted whatever time of day was passed in.
                _startDate = value.GetStartOfDay();
                SendAlert(AlertType.StartDateChanged);
                NotifyChanged("StartDate");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                _vendor = value;
                NotifyChanged("Vendor");
            }
        }

        public GlPostPurchasesBy PostPurchasesBy
        {
            get { return _postPurchasesBy; }
            set
            {
                _postPurchasesBy = value;
                NotifyChanged("PostPurchasesBy");
                // IsByGeneralLedgerAccountCode has no field or setter and is computed from this
                // property, so this second notification is what makes its bindings re-read it;
                // without it they would keep the old value.
                NotifyChanged("IsByGeneralLedgerAccountCode");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public GlAccountNumberInformation WriteOffAccountNumber
        {
            get { return _writeOffAccountNumber; }
            set
            {
                _writeOffAccountNumber = value;
                NotifyChanged("WriteOffAccountNumber");
            }
        }

        /// <summary>
        /// As with CurrencyId, ValidGuid reports an unselected yard, and every assignment sends the
        /// SelectedYardChanged alert after the notification.
        /// </summary>
        [ValidGuid(ErrorMessage = "Yard not selected.")]
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
                SendAlert(AlertType.SelectedYardChanged);
            }
        }

        public bool ChecksOnly
        {
            get { return _checksOnly; }
            set
            {
                _checksOnly = value;
                NotifyChanged("ChecksOnly");
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsByGeneralLedgerAccountCode
        {
            // True only when PostPurchasesBy equals General_Ledger_Account_Code; any other value
            // gives false.
            get { return PostPurchasesBy == GlPostPurchasesBy.General_Ledger_Account_Code; }
        }

        public GlPostPurchasesTo PostPurchasesTo
        {
            get { return _postPurchasesTo; }
            set
            {
                _postPurchasesTo = value;
                NotifyChanged("PostPurchasesTo");
            }
        }
    }
}
