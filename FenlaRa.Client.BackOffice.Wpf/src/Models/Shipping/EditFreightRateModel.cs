/*
 * Holds the state that a WPF edit screen binds to while a freight rate is being edited: the rate
 * itself, its commodity and commodity yard, the chosen unit of measure, and the lists of
 * customers, yards and units of measure to pick from. Each settable property stores the new value
 * and then calls NotifyChanged with its own name, so bound controls refresh. The constructor
 * starts the model with an empty id, a new rate object and empty collections, so bindings have
 * lists to read before any data is loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class EditFreightRateModel : INotifyPropertyChanged
    {
        private CommodityInformation _commodityInformation;
        private YardListInformation _commodityYardListInformation;
        private ObservableCollection<CustomerInformation> _customerInformationList;
        private FreightRateInformation _freightRateInformation;
        private UnitsofMeasureInformation _selectedUnitOfMeasureInformation;
        private ObservableCollection<UnitsofMeasureInformation> _unitsOfMeasureInformationList;
        private ObservableCollection<YardListInformation> _yardInformationList;

        public EditFreightRateModel()
        {
            // Guid.Empty stands for an id that has not been set yet; this property raises no
            // PropertyChanged, so bound controls are not told when it changes.
            FreightRateId = Guid.Empty;
            FreightRateInformation = new FreightRateInformation();
            // Assigning through the setter raises PropertyChanged, but nothing can have subscribed
            // yet inside the constructor, so this only leaves the commodity null.
            CommodityInformation = null;
            // Swapping a whole collection notifies through its property, while adding or removing
            // items notifies through the collection's own CollectionChanged.
            CustomerInformationList = new ObservableCollection<CustomerInformation>();
            YardInformationList = new ObservableCollection<YardListInformation>();
            UnitsofMeasureInformationList = new ObservableCollection<UnitsofMeasureInformation>();
        }

        public CommodityInformation CommodityInformation
        {
            get { return _commodityInformation; }
            set
            {
                _commodityInformation = value;
                NotifyChanged("CommodityInformation");
            }
        }

        public YardListInformation CommodityYardListInformation
        {
            get { return _commodityYardListInformation; }
            set
            {
                _commodityYardListInformation = value;
                NotifyChanged("CommodityYardListInformation");
            }
        }

        /// <summary>
        /// Has no backing field and raises no notification; each read calls EnumSupport again to
        /// get the status entries.
        /// </summary>
        public List<EnumsForBinding<FreightRateStatus>> FreightRateStatusList
        {
            get { return EnumSupport.GetEnumForBinding<FreightRateStatus>(); }
        }

        public ObservableCollection<CustomerInformation> CustomerInformationList
        {
            get { return _customerInformationList; }
            set
            {
                _customerInformationList = value;
                NotifyChanged("CustomerInformationList");
            }
        }

        public Guid FreightRateId { get; set; }

        public FreightRateInformation FreightRateInformation
        {
            get { return _freightRateInformation; }
            set
            {
                _freightRateInformation = value;
                NotifyChanged("FreightRateInformation");
            }
        }

        public UnitsofMeasureInformation SelectedUnitOfMeasureInformation
        {
            get { return _selectedUnitOfMeasureInformation; }
            set
            {
                _selectedUnitOfMeasureInformation = value;
                NotifyChanged("SelectedUnitOfMeasureInformation");
            }
        }

        /// <summary>
        /// The string passed to NotifyChanged must match this property name exactly, including the
        /// lowercase "of", or bound controls will not refresh.
        /// </summary>
        public ObservableCollection<UnitsofMeasureInformation> UnitsofMeasureInformationList
        {
            get { return _unitsOfMeasureInformationList; }
            set
            {
                _unitsOfMeasureInformationList = value;
                NotifyChanged("UnitsofMeasureInformationList");
            }
        }

        public ObservableCollection<YardListInformation> YardInformationList
        {
            get { return _yardInformationList; }
            set
            {
                _yardInformationList = value;
                NotifyChanged("YardInformationList");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check is needed because the event is null while it has no subscribers, and
        /// invoking it then would throw.
        /// </summary>
        public void NotifyChanged(string property)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
