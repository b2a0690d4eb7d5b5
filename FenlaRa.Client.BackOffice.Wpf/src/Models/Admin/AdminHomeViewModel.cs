/*
 * Builds the admin home screen's tile actions and sends each one to an action on the Admin
 * controller. The constructor stores the new instance in the static Current property, so Current
 * refers to the most recently constructed model, and then fills Actions. OpenRoles is a further
 * route to the role list that is not one of the tiles.
 */
using System;
using System.Windows.Input;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Views.Admin;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using CoreUtils = CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class AdminHomeViewModel : ViewModel
    {
        public static AdminHomeViewModel Current { get; set; }

        public AdminHomeViewModel()
        {
            Current = this;
            LoadActions();
        }

        /// <summary>
        /// Each call appends three actions, so calling it again after the constructor adds
        /// duplicates. Each action carries a tile view object in ActionView.
        /// </summary>
        public void LoadActions()
        {
            Actions.Add(new ViewAction("Users", false, (a, o) =>
            {
                Controller.Action("Admin", "ViewUsers");
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000,
                             ' ', Key.None, ModifierKeys.None, ' ', false, false, "")
            {
                // The initializer overrides the Normal significance passed to the constructor, so
                // Users is the only tile marked Highest.
                Significance = ViewActionSignificance.Highest,
                ActionView = new UsersTile()
            });

            Actions.Add(new ViewAction("Positions", false, (a, o) =>
            {
                Controller.Action("Admin", "ViewPositions");
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000,
                             ' ', Key.None, ModifierKeys.None, ' ', false, false, "")
            {
                Significance = ViewActionSignificance.Normal,
                ActionView = new PositionsTile()
            });

            Actions.Add(new ViewAction("Shortcuts", false, (a, o) =>
            {
                Controller.Action("Admin", "ShortcutList", null, null);
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000,
                             ' ', Key.None, ModifierKeys.None, ' ', false, false, "")
            {
                Significance = ViewActionSignificance.Normal,
                ActionView = new ShortcutTiles()
            });
        }

        public void OpenRoles()
        {
            // The background step does no work and returns true. The move to the role list happens
            // in the completion callback.
            AsyncWorker.Execute(() =>
            {
                return true;
            },
            response =>
            {
                Controller.Action("Admin", "ViewRoles");
            });
          
        }
    }
}
