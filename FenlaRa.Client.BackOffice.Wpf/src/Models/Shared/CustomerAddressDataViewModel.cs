/*
 * Holds one customer address for WPF binding and serves both an edit form and list rows from the
 * same instance. The mutable address fields raise change notifications for themselves and for the
 * computed ComboDisplay and FullAddress strings that read them. The Text1 to Text5 overrides
 * format the same fields into list columns, and FullAddress is built from Text2, Text4 and Text3,
 * so both display paths share one formatting.
 */
using System;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// Customer address providing support for both form and list data using the same model instance
    /// </summary>
    public class CustomerAddressDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private string _company;
        private string _address1;
        private string _address2;
        private string _city;
        private string _state;
        private string _zip;

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomerAddressDataViewModel()
        {
            // Every string starts empty rather than null, so the computed getters can concatenate
            // and Text5 can call Contains on AddressType without a null check. The Guid fields
            // start as Guid.Empty, while Id stays null.
            Id = null;
            CustomerId = Guid.Empty;
            CustomerName = string.Empty;
            CustomerNumber = string.Empty;
            AddressType = string.Empty;
            AddressTypeUdlvId = Guid.Empty;
            Company = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            Latitude = 0.0M;
            Longitude = 0.0M;
        }

        public string CustomerName { get; set; }

        public Guid? Id { get; set; }

        public Guid CustomerId { get; set; }

        public Guid AddressTypeUdlvId { get; set; }

        /// <summary>
        /// Company feeds ComboDisplay and Text1 but not FullAddress, so its setter notifies only
        /// Company and ComboDisplay.
        /// </summary>
        public string Company
        {
            get { return _company; }
            set
            {
                _company = value;
                NotifyChanged("Company");
                NotifyChanged("ComboDisplay");
            }
        }

        /// <summary>
        /// Address1 is read by ComboDisplay and, through Text2, by FullAddress, so the setter
        /// notifies both computed names.
        /// </summary>
        public string Address1
        {
            get { return _address1; }
            set
            {
                _address1 = value;
                NotifyChanged("Address1");
                NotifyChanged("ComboDisplay");
                NotifyChanged("FullAddress");
            }
        }
        

        public string Address2
        {
            get { return _address2; }
            set
            {
                _address2 = value;
                NotifyChanged("Address2");
                NotifyChanged("FullAddress");
            }
        }

        public string City
        {
            get { return _city; }
            set
            {
                _city = value;
                NotifyChanged("City");
                NotifyChanged("ComboDisplay");
                NotifyChanged("FullAddress");
            }
        }
       

        public string State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyChanged("State");
                NotifyChanged("FullAddress");
            }
        }

        public string Zip
        {
            get { return _zip; }
            set
            {
                _zip = value;
                NotifyChanged("Zip");
                NotifyChanged("FullAddress");
            }
        }

        public string Country { get; set; }

        public string AddressType { get; set; }

        public string CustomerNumber { get; set; }

        /// <summary>
        /// Joins the parts with spaced dashes: Company "Acme", Address1 "1 Main St" and City
        /// "Springfield" give "Acme - 1 Main St - Springfield". Empty parts still leave their
        /// separators.
        /// </summary>
        public string ComboDisplay
        {
            get { return Company + " - " + Address1 + " - " + City; }
        }

        public Decimal Latitude { get; set; }

        public Decimal Longitude { get; set; }

        #region Overrides of BindingData

        public override string Text1
        {
            get { return Company; }
        }

        public override string Text2
        {
            get { return Address1 + " " + Address2; }
        }

        public override string Text3
        {
            get { return Zip; }
        }

        public override string Text4
        {
            // The comma is added only when State is non-empty: City "Springfield" with State "IL"
            // gives "Springfield, IL", and with State "" it gives just "Springfield".
            get { return City + (!string.IsNullOrEmpty(State) ? ", " + State : ""); }
        }

        public override string Text5
        {
            get
            {
                // This is a case-sensitive ordinal match, so any type name containing "Default" is
                // replaced by the localized default label from TextOptions. First throws if no
                // entry has that binding code.
                if (!AddressType.Contains("Default"))
                {
                    return AddressType;
                }
                return TextOptions.TextList.First(t => t.BindingCodeEnum == Service.Contracts.BackOffice.TextBindingName.MnuDefault).Text;
            }
        }

        #endregion // Overrides of BindingData

        /// <summary>
        /// The order is street, then city and state, then zip: "1 Main St" with an empty Address2,
        /// "Springfield, IL" and "62701" give "1 Main St  Springfield, IL 62701". The double space
        /// comes from the empty Address2.
        /// </summary>
        public string FullAddress { get { return string.Format("{0} {1} {2}", Text2, Text4, Text3); } }
    }
}
