/*
 * Shows the registered servers as a searchable, name-sorted tile list with an edit action. The
 * constructor sets the search labels and actions, then loads the full list; TriggerSearch and
 * ShowAll reload it with or without the current search text. Each load calls the back-office
 * service, sorts the entries by Name and replaces ServerListModel's list with ServerTile copies.
 * Edit converts the selected tile back to ServerRegistryInformation and opens the EditServer view,
 * reloading the list when that view closes.
 */
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ServerListViewModel : SearchViewModel
    {
        public ServerListModel ServerListModel { get; set; }

        #region Constructors

        public ServerListViewModel():base(AutoCompleteType.Server, false)
        {
            SearchDisplay = Helper.GetTextOptionsText(TextBindingName.Server);
            SearchHintText = "Name, Description, IP Address";

            ServerListModel = new ServerListModel();
            ShouldHideMultiYard = true;

            LoadActions();

            LoadServerList();
        }

        #endregion

        #region Methods

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), execute: (a, o) => Edit(), brushResourceKey: "CODE.Framework-Icon-Edit"));
            Actions.Add(new CloseCurrentViewAction(this));
        }

        private void LoadServerList(string searchString = "")
        {
            // Failure is reported through the status message rather than a dialog, and the current
            // list is left as it was.
            AsyncWorker.Execute(() => GetServerRegistryList(new GetServerRegistryListRequest { SearchString = searchString}),
                response =>
                {
                    if (response.Success)
                    {
                        SetServerRegistryList(response.ServerRegistryInformationList.OrderBy(s=>s.Name));
                    }
                    else
                    {
                        StatusMessageHelper.Show(response.FailureInformation);
                    }
                });
        }

        private static GetServerRegistryListResponse GetServerRegistryList(GetServerRegistryListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetServerRegistryList(request)) as GetServerRegistryListResponse;
            // A null result, including a response of another type dropped by the as cast, is
            // replaced by ServiceHelper.PopulateNullResponse before reaching the callback.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetServerRegistryListResponse>();

            return response;
        }

        private void SetServerRegistryList(IEnumerable<ServerRegistryInformation> list)
        {
            // The old collection is emptied before the property is pointed at a fresh one, so
            // anything still holding the old instance sees it empty rather than stale.
            ServerListModel.ServerRegistryInformationList.Clear();

            ServerListModel.ServerRegistryInformationList = list.ConvertToObservableType<ServerRegistryInformation, ServerTile>(null);
        }

        internal override void TriggerSearch()
        {
            LoadServerList(SearchString);
        }

        internal override void ShowAll()
        {
            LoadServerList();
        }

        internal void Edit()
        {
            if (IsValidSelection()){
                var information = ServerListModel.SelectedServerRegistryInformation.ConvertToType<ServerTile, ServerRegistryInformation>();

                EditServerRegistryInformation(information);
            }
        }

        internal void EditServerRegistryInformation(ServerRegistryInformation serverRegistryInformation)
        {
            var sinks = new ViewResultEventSinks();
            // The reload keeps the active search, and SelectAssociatedView selects this list's
            // view in the shell again after the edit view closes.
            sinks.ViewClosed+=(s,a)=> {ReLoadServerList(); Helper.SelectAssociatedView<ServerListViewModel>(Shell.Current);}; 

            Controller.Action("Admin", "EditServer", new { serverRegistryInformation }, sinks);
        }
        
        internal override void ShowAllParent()
        {
        }

        private bool IsValidSelection()
        {
            return ServerListModel.SelectedServerRegistryInformation != null ;
        }

        private void ReLoadServerList()
        {
            // Only search text longer than one character is reapplied: "ab" reloads with that
            // filter, while "a" or empty text reloads everything.
            if (SearchString.Length > 1)
                LoadServerList(SearchString);
            else LoadServerList();
        }

        #endregion
    }
}
