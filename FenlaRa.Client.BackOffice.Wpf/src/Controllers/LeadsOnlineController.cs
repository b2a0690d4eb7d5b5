/*
 * Offers a single action that opens the LeadsOnline send screen with a new
 * LeadsOnlineSendViewModel at the default view level.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.LeadsOnline;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class LeadsOnlineController : Controller
    {
        public ActionResult LeadsOnlineSend()
        {
            return View(new LeadsOnlineSendViewModel());
        }
    }
}
