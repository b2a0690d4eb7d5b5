/*
 * Builds the administrator submenu as a list of entries, each pairing localized title text with a
 * command that opens an administration screen through the controller. The constructor registers a
 * close action, creates MenuCollection, and fills it once through LoadActions, so the entries are
 * fixed for the lifetime of the view model.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System.Collections.ObjectModel;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    public class AdministratorMenuViewModel : StandardViewModel
    {
        public AdministratorMenuViewModel()
        {
            Actions.Add(new CloseCurrentViewAction(this));

            // MenuCollection has to exist before LoadActions runs, because LoadActions appends to
            // it directly without a null check.
            MenuCollection = new ObservableCollection<MenuModel>();

            LoadActions();
        }

        public ViewActionDataModel SelectedViewAction { get; set; }

        public ObservableCollection<MenuModel> MenuCollection { get; set; }


        /// <summary>
        /// Entries are appended in order, and role maintenance is the only conditional one, so the
        /// menu holds six entries when HomeRolePermissions.AddRole is true and five otherwise. Each
        /// command ignores its argument o and only calls Controller.Action with a fixed controller
        /// and action name.
        /// </summary>
        private void LoadActions()
        {
            MenuCollection.Add(new MenuModel
                                   {
                                       Title = Helper.GetTextOptionsText(TextBindingName.ShortcutMaintenance),
                                       OnClickCommand = new ViewActionLite(o => Controller.Action("Admin", "ShortcutList"))
                                   });

            MenuCollection.Add(new MenuModel
                                   {
                                       Title = Helper.GetTextOptionsText(TextBindingName.UserMaintenance),
                                       OnClickCommand = new ViewActionLite(o => Controller.Action("Admin", "ViewUsers"))
                                   });

            MenuCollection.Add(new MenuModel
            {
                Title = Helper.GetTextOptionsText(TextBindingName.HomePagePositionMaintenance),
                OnClickCommand = new ViewActionLite(o => Controller.Action("Admin", "ViewPositions"))
            });

            MenuCollection.Add(new MenuModel
            {
                Title = Helper.GetTextOptionsText(TextBindingName.UserMenuItemMaintenance),
                OnClickCommand = new ViewActionLite(o => Controller.Action("UserMenu", "UserMenuItemPositionLink"))
            });

            // AddRole is read only here, and LoadActions runs only from the constructor, so a
            // later change to it does not add or remove the entry in an existing menu.
            if (HomeRolePermissions.AddRole)
            {
                MenuCollection.Add(new MenuModel
                                       {
                                           Title = Helper.GetTextOptionsText(TextBindingName.RoleMaintenance),
                                           OnClickCommand = new ViewActionLite(o => Controller.Action("Admin", "ViewRoles"))
                                       });
            }

            MenuCollection.Add(new MenuModel
            {
                Title = Helper.GetTextOptionsText(TextBindingName.ServerManagement),
                OnClickCommand = new ViewActionLite(o => Controller.Action("Admin", "ServerList"))
            });
        }
    }
}
