/*
 * Holds one denomination of a currency as a bindable object: its id, the owning currency's id, a
 * separate DenominationId, a description, a decimal factor and an integer count. Each setter
 * stores the value and calls the inherited NotifyChanged with the property's name. The constructor
 * sets every member through these setters, giving Id a new Guid and the rest empty or zero values.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System;
using System.ComponentModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models
{
    public class DenominationModel : ViewModelLite
    {
        private Guid _id;
        private Guid _currencyId;
        private string _description;
        private decimal _factor;
        private int _count;
        /// <summary>
        /// This is kept apart from _id. The constructor gives Id a fresh Guid but leaves
        /// DenominationId at Guid.Empty until it is assigned.
        /// </summary>
        private Guid _denominationId;

        public DenominationModel()
        {
            Id = Guid.NewGuid();
            DenominationId = Guid.Empty;
            CurrencyId = Guid.Empty;
            Description = string.Empty;
            Factor = decimal.Zero;
            Count = 0;
        }

        public Guid Id
        {
            get { return _id; }
            set { 
                _id = value;
                NotifyChanged("Id");
            }
        }

        public Guid CurrencyId
        {
            get { return _currencyId; }
            set { 
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        public string Description
        {
            get { return _description; }
            set { 
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// The factor takes any decimal value and defaults to zero.
        /// </summary>
        public decimal Factor
        {
            get { return _factor; }
            set { 
                _factor = value;
                NotifyChanged("Factor");
            }
        }

        /// <summary>
        /// The count has no bounds check, and negative values are stored as given.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { 
                _count = value;
                NotifyChanged("Count");
            }
        }

        public Guid DenominationId
        {
            get { return _denominationId; }
            set { 
                _denominationId = value;
                NotifyChanged("DenominationId");
            }
        }
    }
}
