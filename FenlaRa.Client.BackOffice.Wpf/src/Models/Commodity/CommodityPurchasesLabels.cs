/*
 * Supplies the display texts for the commodity purchases screen. Each property fetches its text
 * from Classes.Helper.GetTextOptionsText with a fixed TextBindingName key on every read, so
 * nothing is cached and the class holds no state of its own.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    public class CommodityPurchasesLabels
    {
        public string CommodityLabel
        {
            get
            {
                return Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CommodityLabel);
            }
        }

        public string EndDateLabel
        {
            get
            {
                return Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CommodityPurchasesEndDateLabel);
            }
        }

        public string QuickDateLabel
        {
            get
            {
                return Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CommodityPurchasesQuickDateLabel);
            }
        }

        public string StartDateLabel
        {
            get
            {
                return Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CommodityPurchasesStartDateLabel);
            }
        }

        /// <summary>
        /// This property reads the CommodityPurchasesTicketsSortByLabel key; the property name and
        /// the key name differ slightly, so trace the text by its key.
        /// </summary>
        public string TicketsSortedByLabel
        {
            get
            {
                return Classes.Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.CommodityPurchasesTicketsSortByLabel);
            }
        }
    }
}
