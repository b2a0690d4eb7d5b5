/*
 * Holds the state a customer-type editing view binds to: the customer record, the full list of
 * offered types, and the types currently ticked. The constructor fills every property so bindings
 * start with empty objects rather than null. It also subscribes to the selected collection, so
 * adding or removing a single item raises a SelectedCustomerTypes change just as replacing the
 * whole collection through the setter does.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerEditTypeModel : ViewModelLite
    {
        private CustomerInformation _customerInformation;
        private ObservableCollection<CustomerType> _customerTypes;
        private ObservableCollection<CustomerType> _selectedCustomerTypes;

        public CustomerEditTypeModel()
        {
            CustomerInformation = new CustomerInformation();
            CustomerTypes = new ObservableCollection<CustomerType>();
            SelectedCustomerTypes = new ObservableCollection<CustomerType>();
            // Only the collection created here is watched; a collection later assigned through the
            // SelectedCustomerTypes setter gets no CollectionChanged handler.
            SelectedCustomerTypes.CollectionChanged += SelectedCustomerTypes_CollectionChanged;
        }

        private void SelectedCustomerTypes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyChanged("SelectedCustomerTypes");
        }
        public CustomerInformation CustomerInformation
        {
            get
            {
                return _customerInformation;
            }
            set
            {
                _customerInformation = value;
                NotifyChanged("CustomerInformation");
            }
        }
        public ObservableCollection<CustomerType> CustomerTypes
        {
            get
            {
                return _customerTypes;
            }
            set
            {
                _customerTypes = value;
                NotifyChanged("CustomerTypes");
            }
        }
        public ObservableCollection<CustomerType> SelectedCustomerTypes
        {
            get
            {
                return _selectedCustomerTypes;
            }
            set
            {
                _selectedCustomerTypes = value;
                NotifyChanged("SelectedCustomerTypes");
            }
        }
    }
}
