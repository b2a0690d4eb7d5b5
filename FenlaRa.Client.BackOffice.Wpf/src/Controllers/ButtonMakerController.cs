using System;
using FenlaRa.Client.BackOffice.Wpf.Models.ButtonMaker;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller used to handling views related to the Button Maker
    /// </summary>
    public class ButtonMakerController : Controller
    {
        /// <summary>
        /// Returns the view used to design the commodity menu buttons
        /// </summary>
        /// <returns></returns>
        public ActionResult Design()
        {
            // Design and DesignForInventory share DesignViewModel; only the MenuType argument
            // differs.
            return View(new DesignViewModel(MenuType.Commodity));
        }

        /// <summary>
        /// Returns the view used to design the inventory menu buttons
        /// </summary>
        /// <returns></returns>
        public ActionResult DesignForInventory()
        {
            // Same designer as Design, switched to inventory menus through the MenuType value.
            return View(new DesignViewModel(MenuType.Inventory));
        }

        /// <summary>
        /// Used to edit buttons
        /// </summary>
        /// <returns></returns>
        public ActionResult EditButton(EditButtonViewModel viewModel)
        {
            // ReSharper disable once Mvc.ViewNotResolved
            return ViewModal(viewModel);
        }

        /// <summary>
        /// Shows a modal preview of one menu; menuType has to match the kind of menu that menuId
        /// names.
        /// </summary>
        public ActionResult PreviewMenu(Guid menuId, MenuType menuType)
        {
            // The preview model gets only the id and type, so it loads the menu itself and not the
            // designer's unsaved state.
            return ViewModal(new PreviewMenuViewModel(menuId, menuType));
        }
    }
}
