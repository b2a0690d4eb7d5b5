/*
 * Fetches the security roles through AsyncWorker and rebuilds the bound Roles collection once the
 * reply comes back. Edit and Add open their views via the controller and subscribe to ViewClosed,
 * so every close triggers a fresh load. When the reply reports failure, its failure information is
 * shown and the current list is left as it was.
 */
using System.Collections.ObjectModel;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    /// <summary>
    /// Lists the security roles and opens the add and edit views, reloading the list whenever one of
    /// them closes.
    /// </summary>
    public class ViewRolesViewModel : ViewModel
    {
        public ViewRolesViewModel()
        {
            Roles = new ObservableCollection<RoleViewModel>();

            // Roles is created first because the load's completion handler writes into it.
            LoadData();

            EditRole = new ViewAction("Edit", execute: (a, o) =>
            {
                // Without a selected role the action returns; otherwise the role's id is passed as
                // route value id.
                if (SelectedRole == null) return;
                var result = Controller.Action("Admin", "EditRole", new { id = SelectedRole.Id }).Result as ViewResult;
                // Only a ViewResult can be hooked for reloading; any other result leaves the list
                // unrefreshed.
                if (result != null)
                    result.ViewClosed += (s, e) => LoadData();
            }, brushResourceKey: "CODE.Framework-Icon-Edit");

            Actions.Add(new ViewAction("Add", execute: (a, o) =>
            {
                var result = Controller.Action("Admin", "AddRole").Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) => LoadData();
            }, brushResourceKey: "CODE.Framework-Icon-Add"));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        public ObservableCollection<RoleViewModel> Roles { get; set; }

        public RoleViewModel SelectedRole { get; set; }

        public ViewAction EditRole { get; set; }

        public void LoadData()
        {
            AsyncWorker.Execute(() => GetRoles(new GetRolesRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Clearing happens only after a successful reply, so an error leaves the
                        // old roles visible.
                        Roles.Clear();
                        foreach (var role in response.Roles)
                        {
                            var viewModel = new RoleViewModel();
                            Mapper.Map(role, viewModel);
                            Roles.Add(viewModel);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        private static GetRolesResponse GetRoles(GetRolesRequest request)
        {
            // A missing or wrongly typed reply becomes a PopulateNullResponse object, letting the
            // handler test Success directly.
            return new ServiceHelper().Call<ISecurityService>(service => service.GetRoles(request)) as GetRolesResponse ?? ServiceHelper.PopulateNullResponse<GetRolesResponse>();
        }
    }
}
