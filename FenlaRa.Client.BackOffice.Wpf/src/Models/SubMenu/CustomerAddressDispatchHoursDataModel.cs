/*
 * Pairs one customer address with its dispatch hours and display text; the constructor starts with
 * empty text, a new address object and no hours, so AddressHour reads null until assigned.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    using Dispatch;
    using Service.Contracts.BackOffice;

    public class CustomerAddressDispatchHoursDataModel
    {
        public CustomerAddressDispatchHoursDataModel()
        {
            CustomerAddressDisplay = string.Empty;
            CustomerAddress = new CustomerAddressInformation();
            AddressHour = null;
        }


        public CustomerAddressHoursDataModel AddressHour { get; set; }

        public CustomerAddressInformation CustomerAddress { get; set; }

        public string CustomerAddressDisplay { get; set; }
    }
}
