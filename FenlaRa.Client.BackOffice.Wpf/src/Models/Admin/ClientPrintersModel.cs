/*
 * Holds the bindable state for one client's printer list: the client id and the printer tile
 * collection, each raising a change notification when replaced.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using System;
    using System.Collections.ObjectModel;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    public class ClientPrintersModel : ViewModelLite
    {
        private ObservableCollection<PrinterTile> _clientPrinterTileCollection;

        private Guid _clientId;

        public ClientPrintersModel()
        {           
            // The collection starts empty, not null, so bindings and the view model's Clear call
            // have a list before any data loads.
            this.ClientPrinterTileCollection = new ObservableCollection<PrinterTile>();
            // Guid.Empty stands until a client id is assigned.
            this.ClientId = Guid.Empty;
        }       

        public Guid ClientId {
            get
            {
                return this._clientId;
            }

            set
            {
                this._clientId = value;
                NotifyChanged("ClientId");
            }
        }

        public ObservableCollection<PrinterTile> ClientPrinterTileCollection {
            get
            {
                return this._clientPrinterTileCollection;
            }

            set
            {
                this._clientPrinterTileCollection = value;
                // Replacing the whole collection needs this notification, since bindings to the
                // old instance would not see the new one.
                NotifyChanged("ClientPrinterTileCollection");
            }
        }
    }
}
