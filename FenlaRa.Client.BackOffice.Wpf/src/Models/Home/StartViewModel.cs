/*
 * Builds the home screen's tiles for the signed-in user and handles leaving that screen.
 * LoadActions sets the window title, checks the FenlaRa licence, optionally loads computer
 * settings, starts an asynchronous shortcut fetch, and adds main-function tiles gated by role
 * permissions. GetShortcutsRefresh later appends the fetched shortcuts as extra tiles. The Log Out
 * tile opens ChangeMenu's prompt, which leads to SwitchYard or LogOut. Both of those release the
 * user's locks and sessions through ReleaseUser before closing this view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Home
{
  public class StartViewModel : StandardViewModel
  {
    /// <summary>
    /// Every constructor call overwrites this, so it points at the most recently created instance.
    /// </summary>
    public static StartViewModel Current { get; set; }
    public StartViewModel()
    {
      Current = this;
    }

    private void SetWindowTitle()
    {
      // Only the first open window whose title starts with the product prefix is renamed, because
      // the loop breaks after it.
      foreach (Window window in Application.Current.Windows)
      {
        if (window.Title.StartsWith("FenlaRa Software Model: FenlaRa-X", StringComparison.InvariantCultureIgnoreCase))
        {
          // The title is cut just after the "CC17-068" marker, which is 8 characters long, hence
          // index + 8. This drops any location and user suffix from an earlier call, so repeated
          // calls do not stack suffixes. A marker that is missing or at index 0 keeps the whole
          // title.
          int index = window.Title.ToString().IndexOf("CC17-068");
          string title = index > 0
              ? window.Title.ToString().Substring(0, index + 8)
              : window.Title.ToString();
          var titleName = $"{title} : Location-{YardOptions.YardName}, User-{User.FenlaRaPrincipal.CurrentUserName}";
          window.Title = titleName;
          // The shell's stored original title is updated as well, so it matches the new window
          // title.
          Shell.Current.SetOriginalTitle(titleName);
          break;
        }
      }
    }

    public void LoadActions(bool loadSettings = true)
    {
      SetWindowTitle();
      // Falls back to YardName when the display name is null or empty; it becomes the group label
      // of the main tiles.
      string yardDisplayName = !string.IsNullOrEmpty(YardOptions.YardDisplayName) ? YardOptions.YardDisplayName : YardOptions.YardName;
      var fenlaRaLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.FenlaRa);
      // A missing or unlicensed FenlaRa entry stops here, so no settings are loaded and no tiles
      // or shortcuts are built.
      if (fenlaRaLicense == null || !fenlaRaLicense.HasLicense)
      {
        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.LicenseExpired), "", MessageBoxButtons.Ok,
          MessageBoxImages.Stop, null, 15, null, null, DispatcherPriority.ApplicationIdle);
        return;
      }
      // Warns when expiry is within 13 days, but still continues loading. For example, an expiry
      // 10 days away gives now+13 >= expiry and shows the message, while 20 days away shows
      // nothing.
      if (DateTime.Now.AddDays(13) >= fenlaRaLicense.ExpireDate)
      {
        MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.LicenseExpiringSoon)}\r\n{fenlaRaLicense.ExpireDate}\r\n{Helper.GetTextOptionsText(TextBindingName.LicenseExpiringContactIxvoTia)}", "", MessageBoxButtons.Ok,
          MessageBoxImages.Stop, null, 15, null, null, DispatcherPriority.ApplicationIdle);
      }
      // Passing false skips reloading, so the tiles' enable checks read whatever ComputerSettings
      // already holds.
      if (loadSettings)
        ComputerSettings.LoadSettings();

      // TriggerGetShortcuts does the service call, and its response is handed to
      // GetShortcutsRefresh, which appends shortcut tiles to Actions.
      AsyncWorker.Execute(TriggerGetShortcuts, GetShortcutsRefresh, this, ModelStatus.Loading);

      Actions.Clear(); // this will clear out any actions from other operations, such as the converted search actions
      // Each tile here is added only when its role permission is set. The second lambda enables or
      // disables the tile from the matching ComputerSettings feature flag.
      if (HomeRolePermissions.ScrapBuying)
        Actions.Add(new ViewAction("Buy", false, (action, o) => FenlaRaController.Action("Buy", "Buy"),
          (action, o) => ComputerSettings.EnableScrapBuyFeature, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.ShippingMenu)
        Actions.Add(new ViewAction("Sell", false, (action, o) => FenlaRaController.Action("SubMenu", "SalesMenu"),
          (action, o) => ComputerSettings.EnableShippingFeature, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.InventoryMenu)
        Actions.Add(new ViewAction("Inventory", false, (action, o) => FenlaRaController.Action("SubMenu", "InventoryMenu"),
          (action, o) => ComputerSettings.EnableInventoryFeature, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.ViewDispatch)
        Actions.Add(new ViewAction("Dispatch", false, (action, o) => FenlaRaController.Action("SubMenu", "DispatchTouchMenu"),
          (action, o) => ComputerSettings.EnableDispatchFeature, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.UserMenu)
        Actions.Add(new ViewAction("User Menu", false, (action, o) => { FenlaRaController.Action("UserMenu", "List"); }, (action, o) => ComputerSettings.EnableUserMenuFeature, "", "Main Functions", yardDisplayName)
      {
        Significance = ViewActionSignificance.High,
        ActionView = Controller.LoadView("ShellTile"),
      }
      );
      // Reports is added for every user, and its null enable check leaves it without a feature
      // flag.
      Actions.Add(new ViewAction("Reports", false, (action, o) => FenlaRaController.Action("Report", "SelectReportSql"), null, "", "Main Functions", yardDisplayName)
      {
        Significance = ViewActionSignificance.High,
        ActionView = Controller.LoadView("ShellTile"),
      });

      // Back Office, System Configuration and Admin are permission-gated but pass null, so no
      // feature flag disables them.
      if (HomeRolePermissions.BackOffice)
        Actions.Add(new ViewAction("Back Office", false, (action, o) => FenlaRaController.Action("SubMenu", "BackOfficeList"), null, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.SystemVariablesMenu)
        Actions.Add(new ViewAction("System Configuration", false, (action, o) => FenlaRaController.Action("SubMenu", "SystemConfigList"), null, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
      if (HomeRolePermissions.SeeAdminMenu)
        Actions.Add(new ViewAction("Admin", false, (action, o) => FenlaRaController.Action("SubMenu", "AdminList"), null, "", "Main Functions", yardDisplayName)
        {
          Significance = ViewActionSignificance.High,
          ActionView = Controller.LoadView("ShellTile"),
        });
     
      Actions.Add(new ViewAction("About", false, (a, o) => FenlaRaController.Action("Admin", "AboutForm"), null, "", "Shortcuts"));
      // This tile only opens the ChangeMenu prompt; the actual logout happens from a choice there.
      // Its CategoryOrder is 99, while fetched shortcut tiles use 5.
      Actions.Add(new ViewAction("Log Out", false, (a, o) => ChangeMenu(), null, "", "Shortcuts")
      {
        Significance = ViewActionSignificance.Lowest,
        ActionView = Controller.LoadView(StandardViews.Resource),
        ActionViewModel = new ShortcutViewModel2
        {
          Name = "Log Out",
          LogoImage = GetBrushFromResource("CODE.Framework-Icon-ClosePane"),
          
        },
        CategoryOrder = 99
      }
        );
    }

    private void ChangeMenu()
    {
      List<IViewAction> listAction = null;
      // Switch Yard is offered only when the Yardscape module is licensed; the FenlaRa licence is
      // not checked here.
      var fenlaRaLicense = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.Yardscape);
      if (fenlaRaLicense != null && fenlaRaLicense.HasLicense)
      {
        listAction = new List<IViewAction>()
        {
          new MessageBoxViewAction("Switch Yard", false, (a, o) => SwitchYard()),
          new MessageBoxViewAction("Log Out", false, (a, o) => LogOut()),
          new MessageBoxViewAction("Cancel", false, (a, o) => { }),
        };
      }
      else
      {
        listAction = new List<IViewAction>()
        {
          new MessageBoxViewAction("Log Out", false, (a, o) => LogOut()),
          new MessageBoxViewAction("Cancel", false, (a, o) => { }),
        };
      }
      
      // listAction supplies the choices offered in the box; the Cancel choice runs an empty
      // handler.
      MessageBoxHelper.Show("Are you sure you want to log out", "SDX Log Out", MessageBoxButtons.Ok, MessageBoxImages.Exclamation, null, 15, listAction, null, DispatcherPriority.ApplicationIdle);
    }

    private void SwitchYard()
    {
      ReleaseUser();
      // The yard count is read before the view closes. One yard is loaded directly, several lead
      // to the yard selection screen, and zero leaves only the closed view.
      int x = YardOptions.Yards.Count;
      Controller.CloseViewForModel(this);
      if (x == 1)
      {
        YardOptions.LoadOptions(YardOptions.Yards[0].Id);
      }
      else if (x > 0)
      {
        Controller.Action("User", "SelectYard");
      }
    }

    private void LogOut()
    {
      ReleaseUser();
      Controller.CloseViewForModel(this);
      // The login screen is opened only after locks and sessions are released and this view is
      // closed.
      Controller.Action("User", "Login");
    }

    private void ReleaseUser()
    {
      // If the running application is not the App type, nothing is released and the lock-screen
      // list is kept.
      var app = Application.Current as App;
      if (app != null)
      {
        LockScreenDetails.LockedScreenUserList.Clear();
        app.ReleaseAllUserLocks();
        app.ReleaseAllUserSessions();
      }
    }

    private static GetShortcutsForUserResponse GetShortcutsForUser(GetShortcutsForUserRequest request)
    {
      // A null response, or one of another type, is replaced by a populated null response, so
      // GetShortcutsRefresh can read Success without a null check.
      var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShortcutsForUser(request)) as GetShortcutsForUserResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetShortcutsForUserResponse>();
      return response;
    }

    private GetShortcutsForUserResponse TriggerGetShortcuts()
    {
      // Sends an empty request; this parameterless method matches the delegate shape
      // AsyncWorker.Execute takes.
      return GetShortcutsForUser(new GetShortcutsForUserRequest());
    }

    private void GetShortcutsRefresh(GetShortcutsForUserResponse response)
    {
      // On failure, no shortcut tiles are added and FailureInformation is shown instead.
      if (response.Success)
      {
        foreach (var shortcutInformation in response.Shortcuts)
        {
          var model = new ShortcutViewModel();
          // Mapper copies the service data into a ShortcutViewModel, which AddedShortCutViewModel
          // then wraps as the tile's view model.
          Mapper.Map(shortcutInformation, model);
          var action = new ViewAction(shortcutInformation.Name, false, (a, o) =>
          {
            try
            {
              // The handler reads the launch target back from the action's own ActionViewModel
              // rather than the loop variable. It quietly returns when either cast fails.
              var viewAction = a as ViewAction;
              if (viewAction == null)
                return;
              var viewModeldata = viewAction.ActionViewModel as AddedShortCutViewModel;
              if (viewModeldata == null)
                return;
              // Any exception from Process.Start, such as a bad path or URL, ends in the generic
              // error box instead of escaping the handler.
              Process.Start(viewModeldata.AppPathOrUrl);
            }
            catch (Exception)
            {
              MessageBoxHelper.Show("Could not run shortcut", icon: MessageBoxImages.Error);
            }
          })
          {
            Significance = ViewActionSignificance.Normal,
            CategoryOrder = 5,
            ActionViewModel = new AddedShortCutViewModel(model),
            ActionView = Controller.LoadView(StandardViews.ShellTile)
          };
          // The Shortcuts category groups these tiles with About and Log Out.
          action.Categories.Add(new ViewActionCategory("Shortcuts"));
          Actions.Add(action);
        }
      }
      else
      {
        MessageBoxHelper.ShowError(response.FailureInformation);
      }
    }
  }
}
