/*
 * Holds the editable general settings of a local computer record for a WPF view: identity, name,
 * description, feature switches, a client registry choice and buy and inventory menu choices. Each
 * setter stores the value and raises a change notification. The name, description, feature
 * switches and registry selection also call SendAlert with their own alert type. Some properties
 * carry the Comparable attribute. Clone gives a shallow copy, so the original and the copy share
 * the same collection instances.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class GeneralModel : ViewModelLite,ICloneable
    {
        private ICollection<ClientRegistryInformation> _clientRegistryCollection;
        private string _description;
        private Guid _id;
        private bool _isDispatchEnabled;
        private bool _isInventoryEnabled;
        private bool _isScrapBuyingEnabled;
        private bool _isShippingEnabled;
        private bool _isUserMenuEnabled;
        private DateTime _lastUpdate;
        private string _name;
        private ClientRegistryInformation _selectedClientRegistry;

        /// <summary>
        /// The constructor assigns through the setters, not the fields. Setting Name and
        /// Description therefore already raises notifications and sends the NameChanged and
        /// DescriptionChanged alerts while the object is being built. The feature switches start
        /// false, the menu ids start null and SelectedClientRegistry starts null.
        /// </summary>
        public GeneralModel()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Description = string.Empty;
            LastUpdate = DateHelper.Now();
            // The collections are created as ObservableCollection but exposed as ICollection. A
            // bound view only hears about added or removed items if the assigned instance itself
            // raises collection events.
            ClientRegistryCollection = new ObservableCollection<ClientRegistryInformation>();
            BuyMenuList = new ObservableCollection<MenuDataViewModel>();
			InventoryMenuList = new ObservableCollection<MenuDataViewModel>();
		}

        private ICollection<MenuDataViewModel> _buyMenuList;
        private ICollection<MenuDataViewModel> _inventoryMenuList;
        /// <summary>
        /// The nullable menu ids stay null until a caller assigns them. No code here checks them
        /// against the entries of BuyMenuList or InventoryMenuList.
        /// </summary>
        private Guid? _inventoryMenuId;
        private Guid? _buyMenuId;

        /// <summary>
        /// The menu ids are marked Comparable like the switches, but their setters only notify and
        /// never call SendAlert.
        /// </summary>
        [Comparable]
        public Guid? InventoryMenuId
        {
            get { return _inventoryMenuId; }
            // No setter here compares old and new values. Assigning the value a property already
            // holds still raises the notification, and for alerting properties it also sends the
            // alert again.
            set
            {
                _inventoryMenuId = value;
                this.NotifyChanged(() => InventoryMenuId);
            }
        }

        [Comparable]
        public Guid? BuyMenuId
        {
            get { return _buyMenuId; }
            set
            {
                _buyMenuId = value;
                this.NotifyChanged(() => BuyMenuId);
            }
        }

        /// <summary>
        /// Assigning a new list replaces the reference and notifies once. Items already in the old
        /// list are not carried over.
        /// </summary>
        public ICollection<MenuDataViewModel> InventoryMenuList
        {
            get { return _inventoryMenuList; }
            set
            {
                _inventoryMenuList = value;
                this.NotifyChanged(() => InventoryMenuList);
                
            }
        }
        public ICollection<MenuDataViewModel> BuyMenuList
        {
            get { return _buyMenuList; }
            set
            {
                _buyMenuList = value;
                this.NotifyChanged(() => BuyMenuList);
              
            }
        }

        

        public ICollection<ClientRegistryInformation> ClientRegistryCollection
        {
            get { return _clientRegistryCollection; }
            set
            {
                _clientRegistryCollection = value;
                // This setter and the other string-named notifications rely on the literal
                // matching the property name. The lambda form used by the menu properties gets the
                // name from the expression instead.
                NotifyChanged("ClientRegistryCollection");
            }
        }

        [Comparable]
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
                SendAlert(AlertType.DescriptionChanged);
            }
        }

        /// <summary>
        /// Id and LastUpdate are not marked Comparable and send no alert.
        /// </summary>
        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged("Id");
            }
        }

        [Comparable]
        public bool IsDispatchEnabled
        {
            get { return _isDispatchEnabled; }
            set
            {
                _isDispatchEnabled = value;
                NotifyChanged("IsDispatchEnabled");
                SendAlert(AlertType.IsDispatchEnabledChanged);
            }
        }

        [Comparable]
        public bool IsInventoryEnabled
        {
            get { return _isInventoryEnabled; }
            set
            {
                _isInventoryEnabled = value;
                NotifyChanged("IsInventoryEnabled");
                SendAlert(AlertType.IsInventoryEnabledChanged);
            }
        }

        [Comparable]
        public bool IsScrapBuyingEnabled
        {
            get { return _isScrapBuyingEnabled; }
            set
            {
                _isScrapBuyingEnabled = value;
                NotifyChanged("IsScrapBuyingEnabled");
                SendAlert(AlertType.IsScrapBuyingEnabledChanged);
            }
        }

        [Comparable]
        public bool IsShippingEnabled
        {
            get { return _isShippingEnabled; }
            set
            {
                _isShippingEnabled = value;
                NotifyChanged("IsShippingEnabled");
                SendAlert(AlertType.IsShippingEnabledChanged);
            }
        }

        [Comparable]
        public bool IsUserMenuEnabled
        {
            get { return _isUserMenuEnabled; }
            set
            {
                _isUserMenuEnabled = value;
                NotifyChanged("IsUserMenuEnabled");
                SendAlert(AlertType.IsUserMenuEnabledChanged);
            }
        }

        public DateTime LastUpdate
        {
            get { return _lastUpdate; }
            set
            {
                _lastUpdate = value;
                NotifyChanged("LastUpdate");
            }
        }

        [Comparable]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
                SendAlert(AlertType.NameChanged);
            }
        }

        /// <summary>
        /// The selected registry is not checked against ClientRegistryCollection, so it may be null
        /// or an item outside the list.
        /// </summary>
        public ClientRegistryInformation SelectedClientRegistry
        {
            get { return _selectedClientRegistry; }
            set
            {
                _selectedClientRegistry = value;
                NotifyChanged("SelectedClientRegistry");
                SendAlert(AlertType.ClientRegistryChanged);
            }
        }
        /// <summary>
        /// MemberwiseClone copies the field references. Replacing a list on the clone leaves the
        /// original unchanged, but adding to a shared list shows up in both objects.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
