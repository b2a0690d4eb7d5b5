/*
 * Holds the bindable state of the received-transfer item editor: the transfer head, the item being
 * edited, its inventory information and the pack types to choose from. The constructor fills every
 * property with an empty instance, so bindings and the view model find objects rather than null
 * before any data arrives. Each setter stores the value and then raises a change notification. The
 * notification fires even when the same value is assigned again.
 */
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class EditTransferRecievedItemModel : ViewModelLite
    {
        private BasicTransferReceivedHeadModel _basicTransferReceivedHeadModel;
        private InventoryInformation _inventoryInformation;
        private ObservableCollection<UserDefinedComboListViewModel> _packTypeList;
        private TransferReceivedItemDataModel _transferReceivedItemDataModel;

        public EditTransferRecievedItemModel()
        {
            PackTypeList = new ObservableCollection<UserDefinedComboListViewModel>();
            TransferReceivedItemDataModel = new TransferReceivedItemDataModel();
            BasicTransferReceivedHeadModel = new BasicTransferReceivedHeadModel();
            InventoryInformation = new InventoryInformation();
        }

        public BasicTransferReceivedHeadModel BasicTransferReceivedHeadModel
        {
            get { return _basicTransferReceivedHeadModel; }
            set
            {
                _basicTransferReceivedHeadModel = value; 
                // The notified name must match the property name exactly; renaming the property
                // without this string stops bound views from refreshing.
                NotifyChanged("BasicTransferReceivedHeadModel");
            }
        }

        public InventoryInformation InventoryInformation
        {
            get { return _inventoryInformation; }
            set
            {
                _inventoryInformation = value; 
                NotifyChanged("InventoryInformation");
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> PackTypeList
        {
            get { return _packTypeList; }
            set
            {
                _packTypeList = value; 
                // The view model replaces this whole collection after the pack types load, so this
                // setter's notification is what refreshes the list in the view.
                NotifyChanged("PackTypeList");
            }
        }

        public TransferReceivedItemDataModel TransferReceivedItemDataModel
        {
            get { return _transferReceivedItemDataModel; }
            set
            {
                _transferReceivedItemDataModel = value; 
                NotifyChanged("TransferReceivedItemDataModel");
            }
        }
    }
}
