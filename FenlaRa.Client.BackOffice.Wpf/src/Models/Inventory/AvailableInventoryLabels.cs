/*
 * Supplies the captions for an available-inventory view. Most getters pass a TextBindingName key
 * to Classes.Helper.GetTextOptionsText on every read, so nothing is cached here.
 * GroupByDescriptionLabel and TotalsLabel return fixed English text instead.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{

    public class AvailableInventoryLabels
    {

        public string GrossWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.GrossWeightLabel); }
        }

        /// <summary>
        /// This is a literal rather than a lookup, so it does not follow the text options that the
        /// other captions use.
        /// </summary>
        public string GroupByDescriptionLabel
        {
            get { return "Group By Description"; }
        }


        public string InventoryCodeLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Inventory_Code_Label); }
        }


        public string NetWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.NetWeightLabel); }
        }

        public string NumberOfPacksLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.NumberOfPacksLabel); }
        }

        public string PrintDescriptionLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.PrintDescriptionLabel); }
        }


        public string QuantityLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.QuantityLabel); }
        }

        public string TareWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.TareWeightLabel); }
        }

        /// <summary>
        /// This is a fixed literal, like GroupByDescriptionLabel.
        /// </summary>
        public string TotalsLabel { get { return "Totals"; } }


        /// <summary>
        /// The title is read from the AvailableInventoryLabel key, not from a key named after the
        /// view title.
        /// </summary>
        public string ViewTitle
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.AvailableInventoryLabel); }
        }

        public string YardLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.YardLabel); }
        }
    }


}
