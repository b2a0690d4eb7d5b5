namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.Update;

    public class UpdateController : Controller
    {
        /// <summary>
        /// The update screen is only ever shown modally, blocking the main client until it closes.
        /// </summary>
        public ActionResult Update()
        {
            var modal = new UpdateViewModel();
            return ViewModal(modal);
        }
    }
}
