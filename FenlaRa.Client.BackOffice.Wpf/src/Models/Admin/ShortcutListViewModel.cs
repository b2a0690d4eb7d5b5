/*
 * Lists the configured shortcuts and lets the user add or edit them. LoadData asks the back-office
 * service for the shortcuts and, on success, rebuilds Shortcuts by mapping each one onto a new
 * ShortcutViewModel. The Add action and the EditShortcut command open the AddShortCut and
 * EditShortCut views through the controller and hook their ViewClosed event to run LoadData again,
 * so changes show once that view closes.
 */
using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ShortcutListViewModel : ViewModel 
    {
        public ShortcutListViewModel()
        {
            Shortcuts = new System.Collections.ObjectModel.ObservableCollection<ShortcutViewModel>();
            // The initial selection is an empty model whose Id is Guid.Empty, so EditShortcut
            // passes that Id until the view sets a real selection.
            SelectedShortcut = new ShortcutViewModel();

            LoadData();

            EditShortcut = new ViewAction("Edit", execute: (a, o) => {
                if (SelectedShortcut == null) return;

                var result = Controller.Action("Admin", "EditShortCut", new { id = SelectedShortcut.Id }).Result as ViewResult;
                if(result != null)
                    result.ViewClosed += (s,e) => LoadData(); 
                }, brushResourceKey: "CODE.Framework-Icon-Edit");


            // Add sits in the Actions list, while EditShortcut is exposed only as a property for
            // the view to bind.
            Actions.Add(new ViewAction("Add", execute: (a, o) => {
                var result = Controller.Action("Admin", "AddShortCut", null).Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => LoadData(); }, 
                    brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new CloseCurrentViewAction(this));

            
        }

        public System.Collections.ObjectModel.ObservableCollection<ShortcutViewModel> Shortcuts { get; set; }
        public ShortcutViewModel SelectedShortcut { get; set; }

        public ViewAction EditShortcut { get; set; }

        public void LoadData()
        {
            AsyncWorker.Execute(() => GetShortcuts(new GetShortcutsRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // The list is cleared only on success, so a failed call leaves the
                        // previous shortcuts in place.
                        Shortcuts.Clear();
                        foreach (var shortcut in  response.Shortcuts)
                        {
                            var viewModel = new ShortcutViewModel();
                            Mapper.Map(shortcut, viewModel);
                            Shortcuts.Add(viewModel);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        private static GetShortcutsResponse GetShortcuts(GetShortcutsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShortcuts(request)) as GetShortcutsResponse;
            // A null or mistyped result is swapped for ServiceHelper.PopulateNullResponse's
            // response before the callback reads Success.
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetShortcutsResponse>();

            return response;
        }
    }

}
