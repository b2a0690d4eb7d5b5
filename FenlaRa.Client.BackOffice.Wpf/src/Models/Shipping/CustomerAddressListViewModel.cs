/*
 * Offers a list of customer addresses to choose from. It provides a select command and a close
 * action, and each of them closes the view.
 */
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class CustomerAddressListViewModel : ViewModel
    {
        public CustomerAddressListViewModel(List<CustomerAddressDataViewModel> addressList)
        {
            AddressList = addressList;
            // The label comes from the first text option whose binding code is Select, and First
            // throws if there is none. Running the command only closes the view and does not
            // assign SelectedAddress itself.
            SelectAddressCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text,
                                              execute: (a, o) =>
                                              Controller.CloseViewForModel(this));
            //Add a close action
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public List<CustomerAddressDataViewModel> AddressList { get; set; }

        public ViewAction SelectAddressCmd { get; set; }
        public CustomerAddressDataViewModel SelectedAddress { get; set; }
    }
}
