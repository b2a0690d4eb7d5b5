namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    #region Uses

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    #endregion

    /// <summary>
    /// Model for manage change shipment contract model
    /// </summary>
    public class ChangeShipmentContractModel : ViewModelLite
    {
        #region Declarations

        /// <summary>
        /// Replaced wholesale on each search, so views must bind to the property, not hold on to
        /// the old instance.
        /// </summary>
        private ObservableCollection<ContractHeadTile> _contractHeadCollection;
        /// <summary>
        /// Set once from the constructor; contracts with this id are dropped from every result list
        /// so the user cannot pick the contract the shipments already have.
        /// </summary>
        private Guid _currentContractId;
        /// <summary>
        /// Stays empty when the loaded shipments carry no inventory, in which case searches go out
        /// with an empty id list.
        /// </summary>
        private List<Guid> _inventoryIdList;
        private ContractHeadTile _selectedContractHeadTile;
        /// <summary>
        /// Filled asynchronously after construction; it is used for the camera picture updates and
        /// for collecting the inventory ids.
        /// </summary>
        private List<ShipmentHeadInformation> _shipmentHeadList;
        /// <summary>
        /// Sent unchanged as the shipment ids in the change request, so it must hold the ids passed
        /// to the constructor.
        /// </summary>
        private List<Guid> _shipmentIdList;

        #endregion

        #region Properties

        /// <summary>
        /// Initializes a new instance of the ChangeShipmentContractModel Model
        /// </summary>
        public ChangeShipmentContractModel()
        {
            // Starts every list empty rather than null, so the view model can enumerate them
            // before the server data arrives.
            ShipmentIdList = new List<Guid>();
            ShipmentHeadList = new List<ShipmentHeadInformation>();
            InventoryIdList = new List<Guid>();
            ContractHeadCollection = new ObservableCollection<ContractHeadTile>();
        }

        /// <summary>
        /// List of contract head information to select from
        /// </summary>
        public ObservableCollection<ContractHeadTile> ContractHeadCollection
        {
            get { return _contractHeadCollection; }
            set
            {
                _contractHeadCollection = value;
                NotifyChanged("ContractHeadCollection");
            }
        }

        /// <summary>
        /// Current contract id of the selected shipments head, that will be change
        /// </summary>
        public Guid CurrentContractId
        {
            get { return _currentContractId; }
            set
            {
                _currentContractId = value;
                NotifyChanged("CurrentContractId");
            }
        }

        /// <summary>
        /// List of all inventory ids in the shipment list
        /// </summary>
        public List<Guid> InventoryIdList
        {
            get { return _inventoryIdList; }
            set
            {
                _inventoryIdList = value;
                NotifyChanged("InventoryIdList");
            }
        }

        /// <summary>
        /// Currently selected contract tile
        /// </summary>
        public ContractHeadTile SelectedContractHeadTile
        {
            get { return _selectedContractHeadTile; }
            set
            {
                _selectedContractHeadTile = value;
                NotifyChanged("SelectedContractHeadTile");
            }
        }

        /// <summary>
        /// List of shipment head to change the contract for
        /// </summary>
        public List<ShipmentHeadInformation> ShipmentHeadList
        {
            get { return _shipmentHeadList; }
            set
            {
                _shipmentHeadList = value;
                NotifyChanged("ShipmentHeadList");
            }
        }

        /// <summary>
        /// List of shipment ids to change the contract for
        /// </summary>
        public List<Guid> ShipmentIdList
        {
            get { return _shipmentIdList; }
            set
            {
                _shipmentIdList = value;
                NotifyChanged("ShipmentIdList");
            }
        }

        #endregion
    }
}
