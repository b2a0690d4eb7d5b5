/*
 * Supplies display text for the change-shipment-contract view: two labels looked up through
 * Helper's text options and one fixed description.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ChangeShipmentContractLabels

    {
        public string ChangeShipmentContractLabel => Helper.GetTextOptionsText(TextBindingName.LblChangeShipmentContract);

        public string ContractLabel => Helper.GetTextOptionsText(TextBindingName.LblContract);

        public string ChangeShipmentContractAvailableContractsDescription =>
            "The contracts listed match the required inventory for the selected shipments.";
    }
}
