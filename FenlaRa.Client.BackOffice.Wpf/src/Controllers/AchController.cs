namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using CODE.Framework.Wpf.Mvvm;
    using Models.Ach;

    public class AchController : Controller {
        /// <summary>
        /// Shows the Ach Transfer Window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult AchTransfer() {
            // The second argument to View is false. The same call is used for the batch print
            // screen.
            return View(new AchTransferViewModel(), false);
        }
    }
}
