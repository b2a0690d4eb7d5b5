/*
 * Holds one currency conversion as a bindable object: its own id, the ids of a base and a
 * converted currency, the converted currency's text and a decimal factor. Each setter stores the
 * value and then passes the property's name to the inherited NotifyChanged, so bindings on that
 * property are told of the change. The constructor goes through these setters, so the defaults
 * raise notifications too.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    public class CurrencyConversionModel : ViewModelLite
    {
        private string _convertedCurrency;
        private decimal _conversionFactor;
        private Guid _id;
        private Guid _baseCurrencyId;
        private Guid _convertedCurrencyId;

        /// <summary>
        /// Gives each instance a new Guid as Id and fills the other members with empty or zero
        /// values, so ConvertedCurrency starts as an empty string rather than null.
        /// </summary>
        public CurrencyConversionModel()
        {
            Id = Guid.NewGuid();
            ConvertedCurrency = string.Empty;
            BaseCurrencyId = Guid.Empty;
            ConvertedCurrencyId = Guid.Empty;
            ConversionFactor = decimal.Zero;
        }

        public Guid Id
        {
            get { return _id; }
            set{
                _id = value;
                NotifyChanged("Id");
            }
        }

        public Guid BaseCurrencyId
        {
            get { return _baseCurrencyId; }
            set { 
                _baseCurrencyId = value;
                NotifyChanged("BaseCurrencyId");
            }
        }

        public Guid ConvertedCurrencyId
        {
            get { return _convertedCurrencyId; }
            set { 
                _convertedCurrencyId = value;
                NotifyChanged("ConvertedCurrencyId");
            }
        }

        /// <summary>
        /// Any decimal is accepted here, including zero and negatives; the constructor's default is
        /// zero.
        /// </summary>
        public decimal ConversionFactor
        {
            get { return _conversionFactor; }
            set { 
                _conversionFactor = value;
                NotifyChanged("ConversionFactor");
            }
        }

        public string ConvertedCurrency
        {
            get { return _convertedCurrency; }
            set { 
                _convertedCurrency = value;
                NotifyChanged("ConvertedCurrency");
            }
        }
    }
}
