/*
 * Exposes localized caption strings for the general section of the local computer settings edit
 * screen. Each property passes a TextBindingName key to Helper.GetTextOptionsText, and because the
 * properties are expression-bodied, the text is looked up again on every read rather than cached.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class GeneralLabels
    {
        public string AssignedWorkstationsLabel => Helper.GetTextOptionsText(TextBindingName.WorkstationAssigned);
        public string DescriptionLabel => Helper.GetTextOptionsText(TextBindingName.Description);
        public string DispatchLabel => Helper.GetTextOptionsText(TextBindingName.Dispatch);
        public string GeneralInformationLabel => Helper.GetTextOptionsText(TextBindingName.ComputerSetting);
        public string InventoryLabel => Helper.GetTextOptionsText(TextBindingName.Inventory);
        /// <summary>
        /// IsWorkstationProfileLabel and NameLabel both use the DescriptionComboBox key, so they
        /// always return the same text; changing the key here changes only this caption.
        /// </summary>
        public string IsWorkstationProfileLabel => Helper.GetTextOptionsText(TextBindingName.DescriptionComboBox);
        public string LastUpdateLabel => Helper.GetTextOptionsText(TextBindingName.WorkstationLastUpdate);
        public string ModuleLabel => Helper.GetTextOptionsText(TextBindingName.WorkstationModule);
        public string NameLabel => Helper.GetTextOptionsText(TextBindingName.DescriptionComboBox);
        public string ScrapBuyingLabel => Helper.GetTextOptionsText(TextBindingName.ScrapBuying);
        public string ShippingLabel => Helper.GetTextOptionsText(TextBindingName.ShippingScreenHeading);
        public string UserMenuLabel => Helper.GetTextOptionsText(TextBindingName.UserMenu);
        public string BuyMenuLabel => Helper.GetTextOptionsText(TextBindingName.BuyMenu);
        public string InventoryMenuLabel => Helper.GetTextOptionsText(TextBindingName.InventoryMenu);
        public string ShipmentViewListLabel => Helper.GetTextOptionsText(TextBindingName.ShipmentViewList);
        public string TicketViewListLabel => Helper.GetTextOptionsText(TextBindingName.TicketViewList);
    }
}
