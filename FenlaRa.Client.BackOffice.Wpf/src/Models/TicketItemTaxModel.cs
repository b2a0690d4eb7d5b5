/*
 * Holds one tax applied to a ticket line item, and every setter raises a change notification. The
 * two tax amounts keep the value as set but return it rounded to two places with midpoints away
 * from zero. TicketItemModel.TotalTax adds up those rounded values. TaxPercent is only stored;
 * nothing here derives an amount from it.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class TicketItemTaxModel : ViewModelLite
    {
        #region Private Variables

        private Guid? _currencyId;
        private bool _customerRateOverride;
        private DateTime _dateApplied;
        private Guid _id;
        private Guid _salesTaxId;
        private decimal _taxAmount;
        private decimal _taxAmountInAssignedCurrency;
        private string _taxCode;
        private string _taxName;
        private decimal _taxPercent;
        private Guid _ticketItemId;

        #endregion

        #region Constructor

        public TicketItemTaxModel()
        {
            // Each new instance gets a fresh Id, unlike TicketItemModel, whose Id starts as
            // Guid.Empty. CurrencyId is not set and stays null.
            Id = Guid.NewGuid();
            TicketItemId = Guid.Empty;
            SalesTaxId = Guid.Empty;
            TaxName = string.Empty;
            TaxPercent = 0;
            // Stamped with the local time at construction unless assigned afterwards.
            DateApplied = DateTime.Now;
            TaxAmount = 0;
            TaxAmountInAssignedCurrency = 0;
            CustomerRateOverride = false;
            TaxCode = string.Empty;
        }

        #endregion

        #region Public Properties

        public Guid? CurrencyId
        {
            get { return _currencyId; }

            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public bool CustomerRateOverride
        {
            get { return _customerRateOverride; }

            set
            {
                _customerRateOverride = value;
                NotifyChanged("CustomerRateOverride");
            }
        }

        public DateTime DateApplied
        {
            get { return _dateApplied; }

            set
            {
                _dateApplied = value;
                NotifyChanged("DateApplied");
            }
        }

        public Guid Id
        {
            get { return _id; }

            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        public Guid SalesTaxId
        {
            get { return _salesTaxId; }

            set
            {
                _salesTaxId = value;
                NotifyChanged("SalesTaxId");
            }
        }

        /// <summary>
        /// Only the read is rounded. Setting 1.005 keeps 1.005 in the field while the getter
        /// returns 1.01, and the setter raises only TaxAmount.
        /// </summary>
        public decimal TaxAmount
        {
            get { return decimal.Round(_taxAmount, 2, MidpointRounding.AwayFromZero); }

            set
            {
                _taxAmount = value;
                NotifyChanged("TaxAmount");
            }
        }

        /// <summary>
        /// Rounded per row on read, so 2.345 reads as 2.35. Summing rounded rows can therefore
        /// differ from rounding their raw sum once.
        /// </summary>
        public decimal TaxAmountInAssignedCurrency
        {
            get { return decimal.Round(_taxAmountInAssignedCurrency, 2, MidpointRounding.AwayFromZero); }

            set
            {              
                _taxAmountInAssignedCurrency = value;
                NotifyChanged("TaxAmountInAssignedCurrency");
            }
        }

        public string TaxCode
        {
            get { return _taxCode; }

            set
            {
                _taxCode = value;
                NotifyChanged("TaxCode");
            }
        }

        public string TaxName
        {
            get { return _taxName; }

            set
            {
                _taxName = value;
                NotifyChanged("TaxName");
            }
        }

        public decimal TaxPercent
        {
            get { return _taxPercent; }

            set
            {
                _taxPercent = value;
                NotifyChanged("TaxPercent");
            }
        }

        public Guid TicketItemId
        {
            get { return _ticketItemId; }

            set
            {
                _ticketItemId = value;
                NotifyChanged("TicketItemId");
            }
        }
        #endregion
    }
}
