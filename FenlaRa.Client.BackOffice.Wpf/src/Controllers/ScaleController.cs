/*
 * Read shows the TestScaleView view with a new ScaleReadViewModel, without checking for changes.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    public class ScaleController : Controller {

		public ActionResult Read() {
			return View("TestScaleView", new ScaleReadViewModel(), checkForChanges: false);
		}
			
    }
}
