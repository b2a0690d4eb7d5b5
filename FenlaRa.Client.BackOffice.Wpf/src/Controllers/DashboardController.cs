namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using CODE.Framework.Wpf.Mvvm;
    using Models.Dashboard;

        /// <summary>
        /// Defines a class for using the mvvm pattern to operate on dashboard window
        /// </summary>
        /// <seealso cref="CODE.Framework.Wpf.Mvvm.Controller" />
    public class DashboardController: Controller {
        /// <summary>
        /// Controller action uses to open the buy dashboard views
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult BuyDashboard() {
            // Opens the buy dashboard with a new view model on every call.
            return View(new BuyDashboardViewModel());
        }
    }
}
