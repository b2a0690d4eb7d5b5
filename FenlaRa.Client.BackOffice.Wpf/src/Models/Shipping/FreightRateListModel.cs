/*
 * Holds a bindable list of freight rate records and the currently selected one, raising
 * PropertyChanged whenever either property is assigned so WPF bindings refresh.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class FreightRateListModel : INotifyPropertyChanged
    {
        private ObservableCollection<FreightRateInformation> _freightRateInformationList;
        private FreightRateInformation _selectedFreightRateInformation;

        /// <summary>
        /// Starts with an empty collection rather than null and with nothing selected.
        /// </summary>
        public FreightRateListModel()
        {
            FreightRateInformationList = new ObservableCollection<FreightRateInformation>();
            SelectedFreightRateInformation = null;
        }


        public ObservableCollection<FreightRateInformation> FreightRateInformationList
        {
            get { return _freightRateInformationList; }
            // Only replacing the whole collection notifies here; item additions and removals are
            // reported by the ObservableCollection itself.
            set { _freightRateInformationList = value; NotifyChanged("FreightRateInformationList"); }
        }

        public FreightRateInformation SelectedFreightRateInformation
        {
            get { return _selectedFreightRateInformation; }
            set { _selectedFreightRateInformation = value; NotifyChanged("SelectedFreightRateInformation"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name passed must match the property name exactly or bound controls will not refresh.
        /// </summary>
        public void NotifyChanged(string property)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }
}
