/*
 * Drives the dialog that edits which roles a customer plays. The constructor wraps the given
 * CustomerInformation in a CustomerEditTypeModel, fills the fixed list of six types, ticks those
 * whose flag on the customer is true, and then adds Save and Cancel actions. The order matters:
 * selection looks items up in CustomerTypes, so that list must be filled first. Both actions only
 * set IsSave and close the view; this class writes nothing back to CustomerInformation.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerEditTypeViewModel : ViewModel
    {
        public CustomerEditTypeModel CustomerEditTypeModel { get; set; }
        /// <summary>
        /// True after Save and false after Cancel; it keeps its default of false if the view is
        /// closed any other way.
        /// </summary>
        public bool IsSave { get; set; }
        public CustomerEditTypeViewModel(CustomerInformation customerInformation)
        {
            CustomerEditTypeModel = new CustomerEditTypeModel();
            CustomerEditTypeModel.CustomerInformation = customerInformation;
            LoadCustomerTypes();
            LoadSelectedCustomerTypes();
            LoadActions();
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, delegate (IViewAction a, object o)
            {
                OnSave();
            }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, delegate (IViewAction a, object o)
            {
                OnCancel();
            }));
        }

        private void OnCancel()
        {
            IsSave = false;
            Controller.CloseViewForModel(this);
        }

        private void OnSave()
        {
            IsSave = true;
            Controller.CloseViewForModel(this);
        }

        private void LoadCustomerTypes()
        {
            // Each entry pairs an enum value with its display text. SetCustomerType finds entries
            // by Type with FirstOrDefault, so only the first entry for a given Type is ever
            // selected.
            var listOfTypes = new ObservableCollection<CustomerType>
                              {
                                  new CustomerType()
                                  {
                                      Type=CustomerTypeEnum.BuyFrom
                                      ,Text1="Buy From"
                                  }
                                  ,new CustomerType()
                                   {
                                       Type=CustomerTypeEnum.PayTo
                                       ,Text1="Pay To"
                                   },
                                  new CustomerType()
                                   {
                                       Type=CustomerTypeEnum.SellTo
                                       ,Text1="Sell To"
                                   }

                                  ,new CustomerType()
                                  {
                                      Type = CustomerTypeEnum.FreightCarrier
                                      ,Text1="Freight Carrier"
                                  }
                                  ,new CustomerType()
                                     {
                                         Type=CustomerTypeEnum.Dispatch
                                         ,Text1="Dispatch"
                                     }

                                  ,new CustomerType()
                                  {
                                      Type = CustomerTypeEnum.RelatedCompany
                                      ,Text1="Related Company"
                                  }
                              };
            CustomerEditTypeModel.CustomerTypes = listOfTypes;
        }

        /// <summary>
        /// Maps each boolean flag on the customer to its enum value. Dispatch reads IsDispatch and
        /// RelatedCompany reads IsRelated, while the other flags share the enum's name.
        /// </summary>
        private void LoadSelectedCustomerTypes()
        {
            SetCustomerType(CustomerTypeEnum.BuyFrom, CustomerEditTypeModel.CustomerInformation.BuyFrom);
            SetCustomerType(CustomerTypeEnum.Dispatch, CustomerEditTypeModel.CustomerInformation.IsDispatch);
            SetCustomerType(CustomerTypeEnum.FreightCarrier, CustomerEditTypeModel.CustomerInformation.FreightCarrier);
            SetCustomerType(CustomerTypeEnum.PayTo, CustomerEditTypeModel.CustomerInformation.PayTo);
            SetCustomerType(CustomerTypeEnum.RelatedCompany, CustomerEditTypeModel.CustomerInformation.IsRelated);
            SetCustomerType(CustomerTypeEnum.SellTo, CustomerEditTypeModel.CustomerInformation.SellTo);
        }

        private void SetCustomerType(CustomerTypeEnum customerTypeEnum, bool isSelected)
        {
            // The selected list receives this very object from CustomerTypes, not a new
            // CustomerType, so an entry in SelectedCustomerTypes is the same instance as the
            // matching entry in the full list.
            var tempType = CustomerEditTypeModel.CustomerTypes.Where(type => type.Type == customerTypeEnum).FirstOrDefault();
            if (isSelected)
            {
                // The check is by Type rather than by reference, so calling this twice with true
                // adds the type once. For example, BuyFrom true then BuyFrom true again leaves a
                // single BuyFrom entry.
                if(CustomerEditTypeModel.SelectedCustomerTypes.Where(type=>type.Type == customerTypeEnum).FirstOrDefault()==null)
                {
                    CustomerEditTypeModel.SelectedCustomerTypes.Add(tempType);
                }
            }
            else
            {
                // Removing a type that is not currently selected leaves the collection unchanged;
                // an actual add or remove fires CollectionChanged, which the model turns into a
                // SelectedCustomerTypes notice.
                CustomerEditTypeModel.SelectedCustomerTypes.Remove(tempType);
            }
        }
    }
}
