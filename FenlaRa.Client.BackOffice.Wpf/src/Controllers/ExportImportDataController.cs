/*
 * Opens the pricing list export and import screen through View, and the error log list through
 * ViewModal.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using FenlaRa.Client.BackOffice.Wpf.Models.ExportImportData;

    public class ExportImportDataController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult PricingLists()
        {
            return View(new PricingListExportImportViewModel());
        }

        public CODE.Framework.Wpf.Mvvm.ActionResult ViewErrorLogs()
        {
            return ViewModal(new ViewErrorLogsViewModel());
        }
    }
}
