using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller used for handling views related to the Transfer Wizard
    /// </summary>
    public class TransferWizardController : Controller
    {
        /// <summary>
        /// Returns the view used to create a new transfer
        /// </summary>
        /// <returns></returns>
        public ActionResult TransferWizard()
        {
            // A null transfer id marks a new transfer, as opposed to the overload that loads an
            // existing one.
            return View(new TransferWizardViewModel(null));
        }

        /// <summary>
        /// Returns the view used to work on an existing transfer
        /// </summary>
        /// <returns></returns>
        public ActionResult TransferWizard(Guid transferId)
        {
            // The id goes to the same model type as a new transfer, so the wizard handles both
            // cases.
            return View(new TransferWizardViewModel(transferId));
        }

        /// <summary>
        /// Opens the view in full screen view level
        /// </summary>
        public ActionResult OpenFullScreen(TransferWizardEditPackListViewModel model, string view)
        {
            // The caller names the view; the pack list model shows at popup level rather than as a
            // modal dialog.
            return View(view, model, ViewLevel.Popup);
        }
    }
}
