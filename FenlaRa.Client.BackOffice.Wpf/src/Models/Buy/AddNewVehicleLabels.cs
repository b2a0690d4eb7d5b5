/*
 * Supplies the display texts for an add-new-vehicle view. Each read-only property looks up its
 * text through Helper.GetTextOptionsText with a TextBindingName key. Nothing is cached, so every
 * read repeats the lookup. The class raises no change notification, so a bound view sees a new
 * text only when it reads the property again.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class AddNewVehicleLabels
    {
        public string CodeLabel
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Code);
            }
        }
        public string IsDisabledLabel { get { return Helper.GetTextOptionsText(TextBindingName.IsDisabled); } }
        public string MakeLabel { get {
                return Helper.GetTextOptionsText(TextBindingName.Make);
            } }
        public string MakesLabel { get { return Helper.GetTextOptionsText(TextBindingName.Makes); } }
        public string ModelLabel { get { return Helper.GetTextOptionsText(TextBindingName.Model); } }
        public string ModelsLabel { get { return Helper.GetTextOptionsText(TextBindingName.Models); } }
        public string TypeLabel { get { return Helper.GetTextOptionsText(TextBindingName.Type); } }
        /// <summary>
        /// The title comes from the AddNewVehicle key, not from a key named after the property.
        /// </summary>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.AddNewVehicle); } }
        public string SaveDisclaimer { get
            {
                return Helper.GetTextOptionsText(TextBindingName.SaveInstructionNewVehicle);
            } }
    }
}
