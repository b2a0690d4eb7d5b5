/*
 * Loads and shows the printers of one client. The id-taking constructor builds the model and close
 * action, sets the client id, then starts a service call whose successful response is converted
 * into printer tiles and placed in the model. The parameterless constructor loads nothing.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    using System;
    using System.Collections.Generic;

    using CODE.Framework.Wpf.Mvvm;
    
    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class ClientPrintersViewModel : ViewModel
    {        
        public ClientPrintersModel ClientPrintersModel
        {
            get; 
            set;
        }    

        public ClientPrintersViewModel()
        {
            Initialize();
        }

        public ClientPrintersViewModel(Guid clientId)
            : this()
        {
            // Chaining to this() first is required, because the model must exist before its
            // ClientId can be set.
            this.ClientPrintersModel.ClientId = clientId;
            LoadData();
        }

        #region Private Methods

        private void LoadData()
        {
            LoadClientPrinters();
        }

        private void LoadClientPrinters()
        {
            // The first delegate makes the service call and hands its result to the second; a null
            // or unsuccessful response leaves the existing tiles unchanged.
            AsyncWorker.Execute(
                delegate
                    {
                        return GetClientPrinters(new GetClientPrintersRequest { Id = this.ClientPrintersModel.ClientId });
                    },
                delegate (GetClientPrintersResponse response)
                    {
                        if (response != null && response.Success)
                        {
                            SetClientPrinters(response.PrinterInformationList);
                        }
                    });
        }

        private GetClientPrintersResponse GetClientPrinters(GetClientPrintersRequest request)
        {
            // The as cast yields null if the call returns some other type, which the null check in
            // the callback then handles.
            return
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetClientPrinters(request))
                as GetClientPrintersResponse;
        }

        private void SetClientPrinters(IEnumerable<PrinterInformation> printerInformationCollection)
        {
            var clientPrinters = printerInformationCollection.ConvertToObservableType<PrinterInformation, PrinterTile>();

            // The old collection is emptied before the converted one replaces it, so any view
            // still bound to the old instance shows no stale tiles.
            this.ClientPrintersModel.ClientPrinterTileCollection.Clear();
            this.ClientPrintersModel.ClientPrinterTileCollection = clientPrinters;
        }

        #endregion

        #region Initialization

        private void Initialize()
        {
            this.ClientPrintersModel = new ClientPrintersModel();
            LoadActions();
        }

        private void LoadActions()
        {
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        #endregion        
    }
}
