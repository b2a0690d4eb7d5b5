/*
 * Opens the system-variables editor by creating a new EditSystemVariablesViewModel and showing it
 * as a normal, non-modal view.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.SystemVariables;

    public class SystemVariablesController : Controller
    {
        public ActionResult Edit()
        {
            var modal = new EditSystemVariablesViewModel();
            return this.View(modal);
        }
    }
}
