namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.UnLock;

    /// <summary>
    /// The unlock controller.
    /// </summary>
    public class UnLockController : Controller
    {
        /// <summary>
        /// The unlock action.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        public ActionResult UnLock()
        {
            // Opened as a full view from the UnLock action; UnlockModal shows the same model
            // modally.
            var model = new UnlockMultipleItemsViewModel();
            return this.View(model);
        }

        /// <summary>
        /// The unlock items action.
        /// </summary>
        /// <returns>
        /// The <see cref="ActionResult"/>.
        /// </returns>
        public ActionResult UnlockModal()
        {
            var model = new UnlockMultipleItemsViewModel();
            // The view name "Unlock" is given explicitly because the action is named UnlockModal.
            return this.ViewModal("Unlock", model);
        }
    }
}
