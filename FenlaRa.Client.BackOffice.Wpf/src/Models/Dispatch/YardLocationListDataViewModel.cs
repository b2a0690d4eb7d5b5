/*
 * Holds one yard location row and maps its fields onto the Number1 and Text1 to Text5 display
 * slots of StandardViewModel, plus a combined ComboDisplay string. The constructor gives each new
 * instance a fresh Id and empty text. The Description and YardName setters raise a change for
 * ComboDisplay, because that string is built from both of them. The Text slots are calculated each
 * time they are read, and some of them add localized labels from the text options.
 */
using System;
using System.ComponentModel;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class YardLocationListDataViewModel : StandardViewModel
    {
        /// <summary>
        /// Id starts as a new random Guid, and the text fields start empty, so ComboDisplay and
        /// Text1 to Text3 never join null values. Address2, State, Zip and YardLocationNumber still
        /// start as null.
        /// </summary>
        public YardLocationListDataViewModel()
        {
            Id = Guid.NewGuid();
            Address1 = string.Empty;
            YardId = Guid.Empty;
            Description = string.Empty;
            City = string.Empty;
            Latitude = 0m;
            Longitude = 0m;
            IsDisabled = false;
            YardName = string.Empty;
            Zone = string.Empty;
        }

        private string _description;
        private string _yardName;
        public Guid Id { get; set; }
        public Guid YardId { get; set; }

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                NotifyChanged("ComboDisplay");
            }
        }

        /// <summary>
        /// Example: Description "North" and YardName "Main" give "North - Main".
        /// </summary>
        public string ComboDisplay => Description + " - " + YardName;

        public string YardName
        {
            get => _yardName;
            set
            {
                _yardName = value;
                NotifyChanged("ComboDisplay");
            }
        }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public bool IsDisabled { get; set; }

        public decimal Latitude { get; set; }

        public decimal Longitude { get; set; }

        public bool IsDefault { get; set; }

        public string Zone { get; set; }

        public string Zip { get; set; }

        public string YardLocationNumber { get; set; }

        public override string Number1 => YardLocationNumber;

        public override string Text1 => Description;

        /// <summary>
        /// Adds the localized Default label in parentheses after the city only when IsDefault is
        /// true.
        /// </summary>
        public override string Text2 =>
            City + (IsDefault
                ? $" ({Classes.Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.Default)})"
                : "");

        public override string Text3 => YardName;

        public override string Text4
        {
            get
            {
                var gpsOption = Classes.Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.GpsCoordinates);
                // Only Latitude is tested, so a latitude of zero shows "N" even when Longitude is
                // set.
                var gpsText = gpsOption + ": " + (Latitude == 0m ? "N" : "Y");

                return gpsText;
            }
        }

        /// <summary>
        /// A null or empty zone gives an empty string; otherwise the localized zone label is
        /// followed by a space and the zone.
        /// </summary>
        public override string Text5 => string.IsNullOrEmpty(Zone)
                ? ""
                : Classes.Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.ZoneWithParens) +
                  " " + Zone;
    }
}
