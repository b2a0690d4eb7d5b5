/*
 * Holds one customer address's street fields, map coordinates, directions and map icon for binding
 * in the WPF client. Only Latitude, Longitude and the icon-derived IconColor raise change
 * notifications; the other properties are plain auto-properties, so a bound view does not see
 * later changes to them unless it rebinds.
 */
using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class CustomerAddressMapDirectionsDataModel : ViewModel
    {
        public CustomerAddressMapDirectionsDataModel()
        {
            #region Initialize Variables

            // Every text field starts empty and both coordinates start at zero, so a new model
            // shows blank values until real data is assigned.
            Id = Guid.NewGuid();
            CustomerAddressId = Guid.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            Latitude = 0.00m;
            Longitude = 0.00m;
            Directions = string.Empty;
            ZoneTypeUdlvId = null;
            Gps = string.Empty;
            // IconColor reads through IconModel, so the model starts with a Miscellaneous icon and
            // has a color to report from the first read.
            IconModel = new IconDataViewModel(AddressType.Miscellaneous);
            #endregion
            
        }

        public Guid Id { get; set; }
        public Guid CustomerAddressId { get; set; }

        private decimal _latitude;
        public decimal Latitude
        {
            get { return _latitude; }
            set
            {
                _latitude = value;
                NotifyChanged("Latitude");
            }
        }

        private decimal _longitude;
        public decimal Longitude
        {
            get { return _longitude; }
            set
            {
                _longitude = value;
                NotifyChanged("Longitude");
            }
        }

        public string Directions { get; set; }
        public Guid? ZoneTypeUdlvId { get; set; }
        public string Gps { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }

        private IconDataViewModel _iconModel;
        public IconDataViewModel IconModel
        {
            get { return _iconModel; }
            set
            {
                _iconModel = value;
                // Announces IconColor, the value derived from the icon, rather than IconModel
                // itself.
                NotifyChanged("IconColor");
            }
        }

        public string IconColor { get { return IconModel.IconColor; } }

    }
}
