using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{

    /// <summary>
    /// Header texts for the available-inventory summary; each read looks the text up again through
    /// the helper.
    /// </summary>
    public class AvailableInventoryLabels
    {

        public string GrossWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Gross_Weight_Label); }
        }

        /// <summary>
        /// Fixed English text, not taken from the text options like the other labels.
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
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Net_Weight_Label); }
        }

        public string NumberOfPacksLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Number_of_Packs_Label); }
        }

        public string PrintDescriptionLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Print_Description_Label); }
        }


        public string QuantityLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Quantity_Label); }
        }

        public string TareWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Tare_Weight_Label); }
        }

        public string TotalsLabel { get { return "Totals"; } }


        public string ViewTitle
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Available_Inventory_Labels); }
        }

        public string YardLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Yard_Label); }
        }
    }


}
