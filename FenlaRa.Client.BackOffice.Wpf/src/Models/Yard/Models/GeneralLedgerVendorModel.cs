/*
 * Holds one general ledger vendor of a yard as bindable state. Each setter stores its value and
 * passes the property's name to NotifyChanged, with no alert as in the account model.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Yard.Models
{
    public class GeneralLedgerVendorModel : ViewModelLite
    {
        /// <summary>
        /// All four defaults go through the setters, so each property notifies once during
        /// construction.
        /// </summary>
        public GeneralLedgerVendorModel()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            CurrencyId = Guid.Empty;
            Name = string.Empty;
        }

        /// <summary>
        /// Not nullable here, unlike CurrencyId on the account model, so it can never hold null.
        /// </summary>
        private Guid _currencyId;
        public Guid CurrencyId
        {
            get { return _currencyId; }

            set
            {
                _currencyId = value;
                NotifyChanged("CurrencyId");
            }
        }

        private Guid _id;
        public Guid Id
        {
            get { return _id; }

            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        private string _name;
        public string Name
        {
            get { return _name; }

            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        private Guid _yardId;
        public Guid YardId
        {
            get { return _yardId; }

            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }
    }
}
