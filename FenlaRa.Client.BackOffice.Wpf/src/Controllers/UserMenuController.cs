/*
 * Opens the user menu list, the screen that links menu items to positions, and the modal editor
 * for a single menu item.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.UserMenu;

    public class UserMenuController : Controller
    {
        public ActionResult List()
        {
            var modal = new UserMenuViewModel();
            // Data is loaded before the view is shown, so the list is already filled when the view
            // binds to it.
            modal.LoadData();

            return this.View(modal);
        }

        public ActionResult UserMenuItemPositionLink()
        {
            var modal = new UserMenuPositionXLinkViewModel();

            // Shown through the UserMenuItemRoleLink view instead of a view named after this
            // action.
            return this.View("UserMenuItemRoleLink", modal);
        }

        public ActionResult EditUserMenuItem(DisplayQuickUserMenuItemDataViewModel dataModel)
        {
            var modal = new EditUserMenuItemViewModel();
            modal.LoadData(dataModel);
            return this.ViewModal("EditUserMenuItem", modal);
        }
    }
}
