/*
 * Holds one currency for binding: id, code, description, a disabled flag, its denominations and
 * its conversion records. Every setter stores the value and then calls the inherited NotifyChanged
 * with the property's name. The constructor creates both lists empty, so callers can add to them
 * without a null check. Notifications fire only when a whole list is assigned. Adding to or
 * removing from the existing List<T> raises nothing, because List<T> has no change events of its
 * own.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    public class CurrencyModel : ViewModelLite
    {
        private Guid _id;
        private string _code;
        private string _description;
        private List<DenominationModel> _denominations;
        /// <summary>
        /// Conversions use the service contract type CurrencyConversionInformation, not the
        /// CurrencyConversionModel of this namespace.
        /// </summary>
        private List<Service.Contracts.BackOffice.CurrencyConversionInformation> _conversions;
        private bool _isDisabled;

        public CurrencyModel()
        {
            Id = Guid.NewGuid();
            Code = string.Empty;
            Description = string.Empty;
            IsDisabled = false;
            Denominations = new List<DenominationModel>();
            Conversions = new List<Service.Contracts.BackOffice.CurrencyConversionInformation>();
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

        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                NotifyChanged("Code");
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Assigning a new list raises "Denominations", but changing the items of the current list
        /// does not.
        /// </summary>
        public List<DenominationModel> Denominations
        {
            get { return _denominations; }
            set
            {
                _denominations = value;
                NotifyChanged("Denominations");
            }
        }

        /// <summary>
        /// The setter takes whatever list it is given, null included, and replaces the empty list
        /// made by the constructor.
        /// </summary>
        public List<Service.Contracts.BackOffice.CurrencyConversionInformation> Conversions
        {
            get { return _conversions; }
            set
            {
                _conversions = value;
                NotifyChanged("Conversions");
            }
        }

        /// <summary>
        /// Starts false in the constructor; nothing here reads the flag.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                NotifyChanged("IsDisabled");
            }
        }
    }
}
