/*
 * Opens each back office submenu through View, building a new menu view model on every call. None
 * of these actions passes a view name or view level, so each relies on the framework defaults.
 * Dispatch has two menus, a standard one and a touch one, each with its own view model.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using FenlaRa.Client.BackOffice.Wpf.Models;
    using FenlaRa.Client.BackOffice.Wpf.Models.SubMenu;

    public class SubMenuController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult BackOfficeList()
        {
            return View(new BackOfficeViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SystemConfigList()
        {
            return View(new SystemConfigurationViewModel());
        }
        
        public CODE.Framework.Wpf.Mvvm.ActionResult AdminList()
        {
            return View(new AdministratorMenuViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult InventoryMenu()
        {
            return View(new InventoryMenuViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult SalesMenu()
        { 
            return View(new SalesMenuViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult DispatchMenu()
        {
            return View(new DispatchMenuViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult DispatchTouchMenu()
        {
            return View(new DispatchTouchMenuViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ContainerMenu()
        {
            return View(new ContainerMenuViewModel());
        }
    }
}
