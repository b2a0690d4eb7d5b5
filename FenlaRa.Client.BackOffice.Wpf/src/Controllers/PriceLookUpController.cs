/*
 * Opens the price lookup as a modal at base view level, the same call that
 * BuyController.PriceLookUp makes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using FenlaRa.Client.BackOffice.Wpf.Models.Buy;

    public class PriceLookUpController : CODE.Framework.Wpf.Mvvm.Controller
    {
        public CODE.Framework.Wpf.Mvvm.ActionResult LookUp()
        {
            return ViewModal(new PriceLookUpViewModel(), CODE.Framework.Wpf.Mvvm.ViewLevel.BaseView);
        }
    }
}
