/*
 * Opens the update dialog modally. Its exception events are wired first to an error message box
 * and its status events to the status bar helper at Error level, so anything raised while the
 * dialog is open reaches them.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Client.BackOffice.Wpf.Models.Update;

    public class UpdateController : Controller
    {
        public ActionResult Update()
        {
            var modal = new UpdateViewModel();
            modal.OnException += (s, a) => MessageBoxHelper.ShowError(a.Exception.Message);
            modal.OnStatus += (s, a) => StatusMessageHelper.Show(a.Status, ApplicationStatus.Error);
            return ViewModal(modal);
        }
    }
}
