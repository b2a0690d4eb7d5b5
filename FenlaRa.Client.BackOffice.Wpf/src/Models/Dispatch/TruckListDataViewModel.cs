/*
 * Holds one truck as a list item and maps its fields onto the base view model's Number1 and Text1
 * to Text5 display slots. Slots that need them get a localized label from the text options, and
 * the status slot falls back to the tag number.
 */
#region Using

using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;         
#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{

    public class TruckListDataViewModel : StandardViewModel
    {

        #region Constructor

        /// <summary>
        /// Gives each new instance a fresh Id, and sets FuelType and TruckStatus to null while the
        /// other strings start empty.
        /// </summary>
        public TruckListDataViewModel()
        {
            // Initialize
            Id = Guid.NewGuid();
            TruckType = string.Empty;
            FuelType = default(string);
            TruckStatus = default(string);
            TruckNumber = string.Empty;
            TagNumber = string.Empty;
            Description = string.Empty;
            IsDisabled = false;

        }

        #endregion Constructor

        #region Public Properties
        
        public Guid Id { get; set; }
        public string TruckType { get; set; }
        public string FuelType { get; set; }
        public string TruckStatus { get; set; }
        public string TruckNumber { get; set; }
        public string TagNumber { get; set; }
        public string Description { get; set; }
        public bool IsDisabled { get; set; }

        public decimal Latitude { get; set; }
        public decimal Longitude { get; set; }

        public string Display { get; set; }

        #endregion Public Properties

        #region Display Properties

        public override string Number1
        {
            get { return TruckNumber; }
        }

        public override string Text1
        {
            get { return Description; }
        }

        public override string Text2
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Type) + " " + TruckType; }
        }

        public override string Text3
        {
            // Shows the status when TruckStatus has text and otherwise the tag. For example, with
            // TruckStatus null and TagNumber "T1" it shows the tag label followed by " T1".
            get { return string.IsNullOrEmpty(TruckStatus) ? Classes.Helper.GetTextOptionsText(TextBindingName.Tag) + " " + TagNumber : Classes.Helper.GetTextOptionsText(TextBindingName.Status) + " " + TruckStatus; }
        }

        public override string Text4
        {
            // Shows "Y" when IsDisabled is false and "N" when it is true.
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Enabled) + " " + (IsDisabled ? "N" : "Y"); }
        }

        public override string Text5
        {
            // A null FuelType adds nothing after the label, so the result is just the label and a
            // space.
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.FuelType) + " " + FuelType; }
        }

        #endregion Display Properties

    }

}
