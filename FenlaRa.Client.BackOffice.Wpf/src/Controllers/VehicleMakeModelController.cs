/*
 * Opens the screen for adding a vehicle make as a normal view named AddVehicleMake, backed by a
 * new view model.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.VehicleMakeModel;

    public class VehicleMakeModelController : Controller
    {
        public ActionResult AddVehicleMake()
        {
            var model = new VehicleMakeAddViewModel();
            return this.View("AddVehicleMake", model);
        }
    }
}
