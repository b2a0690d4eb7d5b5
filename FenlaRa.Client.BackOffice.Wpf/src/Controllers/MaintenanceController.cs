/*
 * Opens maintenance screens for user-defined lists, hold descriptions, payment terms, languages
 * and sales tax types by building a view model per action and returning it as a view. Only the
 * user-defined-list actions call LoadData before returning; every other model is handed over
 * straight after construction. The add actions reuse the matching edit view and pass Guid.Empty
 * where the edit actions pass an id.
 */
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Maintenance;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class MaintenanceController : Controller
    {
        public ActionResult EditUserDefinedLists()
        {
            var model = new EditUserDefinedListViewModel();
            // LoadData runs before the model reaches the view, so the screen opens with its lists
            // already filled; the modal variant below repeats the same order.
            model.LoadData();
            return View(model);
        }
        public ActionResult EditUserDefinedListsModal()
        {
            var model = new EditUserDefinedListViewModel();
            model.LoadData();
            return ViewModal("EditUserDefinedLists", model);
        }
        public ActionResult DescriptionList()
        {
            // The action name DescriptionList, not the model type, decides which view is resolved.
            var model = new HoldDescriptionViewModel();
            return View(model);
        }
        public ActionResult PaymentTermList()
        {
            var model = new PaymentTermListViewModel();
            return View(model);
        }
        public ActionResult PaymentTermEdit(System.Guid id)
        {
            var model = new PaymentTermEditViewModel(id);
            return View(model);
        }
        public ActionResult PaymentTermAdd()
        {
            // Needs the explicit PaymentTermEdit view name because the action name differs;
            // AddLanguage below does the same with EditLanguage.
            var model = new PaymentTermEditViewModel(System.Guid.Empty);
            return View("PaymentTermEdit",model);
        }
        public ActionResult EditLanguageLists()
        {
            var model = new EditLanguageTranslationViewModel();
            return View(model);
        }
        public ActionResult AddLanguage()
        {
            var model = new EditLanguageViewModel(System.Guid.Empty);
            return View("EditLanguage", model);
        }
        public ActionResult EditLanguage(System.Guid id)
        {
            var model = new EditLanguageViewModel(id);
            return View(model);
        }
        public ActionResult SalesTaxTypeEdit()
        {
            var model = new SalesTaxTypeEditViewModel();
            return View(model);
        }

    }
}
