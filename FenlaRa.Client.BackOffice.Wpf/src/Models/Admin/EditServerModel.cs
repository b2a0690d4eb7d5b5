/*
 * Holds the bindable state of a server edit screen: the server record, its client tiles, the
 * selected tile and a replication flag. Each setter raises a change notification; selecting a tile
 * also refreshes the derived IsClientSelected flag and sends a selection-changed alert.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using System.Collections.ObjectModel;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    public class EditServerModel : ViewModelLite
    {
        private ObservableCollection<ClientTile> _clientTiles;

        private bool _isReplicatedEnvironment;

        private ClientTile _selectedClientTile;

        private ServerRegistryInformation _serverRegistryInformation;

        public EditServerModel()
        {
            // Both start non-null so bindings to server fields and the client list work before any
            // data is loaded.
            this.ServerRegistryInformation = new ServerRegistryInformation();
            this.ClientTiles = new ObservableCollection<ClientTile>();
        }       

        public ObservableCollection<ClientTile> ClientTiles
        {
            get
            {
                return this._clientTiles;
            }

            set
            {
                this._clientTiles = value;
                NotifyChanged("ClientTiles");
            }
        }

        public bool IsClientSelected
        {
            get
            {
                // True while a tile is selected; setting the selection to null makes it false.
                return this.SelectedClientTile != null;
            }
        }

        public bool IsReplicatedEnvironment
        {
            get
            {
                return this._isReplicatedEnvironment;
            }

            set
            {
                this._isReplicatedEnvironment = value;
                NotifyChanged("IsReplicatedEnvironment");
            }
        }

        public ClientTile SelectedClientTile
        {
            get
            {
                return this._selectedClientTile;
            }

            set
            {
                this._selectedClientTile = value;
                NotifyChanged("SelectedClientTile");
                // IsClientSelected has no setter of its own, so its notification must be raised
                // here or bound views keep a stale value.
                NotifyChanged("IsClientSelected");               

                // The alert goes out after both notifications and on every assignment, even when
                // the same tile is set again.
                SendAlert(AlertType.SelectionChanged);
            }
        }

        public ServerRegistryInformation ServerRegistryInformation
        {
            get
            {
                return this._serverRegistryInformation;
            }

            set
            {
                this._serverRegistryInformation = value;
                NotifyChanged("ServerRegistryInformation");
            }
        }
    }
}
