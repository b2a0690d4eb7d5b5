/*
 * Holds a list of server tiles and the currently selected tile for data binding, raising
 * PropertyChanged when either property is reassigned. Both start non-null.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ServerListModel : INotifyPropertyChanged
    {
        private ServerTile _selectedServerRegistryInformation;

        private ObservableCollection<ServerTile>
            _serverRegistryInformationList;

        public ServerListModel()
        {
            // Set through the setters, but no handler can be attached yet, so these notifications
            // reach no one.
            SelectedServerRegistryInformation = new ServerTile();
            ServerRegistryInformationList = new ObservableCollection<ServerTile>();
        }

        public ServerTile SelectedServerRegistryInformation
        {
            get { return _selectedServerRegistryInformation; }
            set
            {
                // Notifies on every assignment, even when the same tile is set again.
                _selectedServerRegistryInformation = value;
                NotifyChanged("SelectedServerRegistryInformation");
            }
        }

        public ObservableCollection<ServerTile> ServerRegistryInformationList
        {
            get { return _serverRegistryInformationList; }
            set
            {
                // Only replacing the whole collection raises this; item adds and removals surface
                // through the collection's own CollectionChanged.
                _serverRegistryInformationList = value;
                NotifyChanged("ServerRegistryInformationList");
            }
        }

        public void NotifyChanged(string property)
        {
            // The event is null while nothing is subscribed, so nothing is raised then.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
