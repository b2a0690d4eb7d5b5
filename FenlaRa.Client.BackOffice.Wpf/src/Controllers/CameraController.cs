namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using CODE.Framework.Wpf.Mvvm;
    using Models;
    using Models.Camera;
    /// <summary>
    /// Class CameraController.
    /// </summary>
    public class CameraController: Controller {
        /// <summary>
        /// Controller action uses to open the camera detail modal window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult CameraDetail(CameraDataViewModel camera) {
            // Opens modally around the camera passed in, so the detail window works on that
            // instance.
            return ViewModal(new CameraDetailViewModel(camera));
        }
    }
}
