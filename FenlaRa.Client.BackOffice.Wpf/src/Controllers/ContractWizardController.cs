namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using CODE.Framework.Wpf.Mvvm;
    using Models.ContractWizard;

    public class ContractWizardController: Controller {
        /// <summary>
        /// Controller action uses to open Contract Wizard tab
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult ContractWizard() {
            return View(new ContractWizardViewModel());
        }

        /// <summary>
        /// Controller action uses to open Contract Wizard tab in Modal
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult ContractWizardModal() {
            // Modal variant that reuses the ContractWizard view with a fresh view model,
            // independent of any open wizard tab.
            return ViewModal("ContractWizard", new ContractWizardViewModel());
        }
        /// <summary>
        /// Controller action uses to open the given view with the pack list model in full screen.
        /// </summary>
        /// <param name="model">Model for the view</param>
        /// <param name="view">View to load model into</param>
        /// <returns>ActionResult.</returns>
        public ActionResult OpenFullScreen(ContractWizardEditPackListViewModel model, string view) {
            // The caller names the view. It opens at ViewLevel.Level1 for full-screen display of
            // the pack list.
            return View(view, model, ViewLevel.Level1);
        }
    }
}
