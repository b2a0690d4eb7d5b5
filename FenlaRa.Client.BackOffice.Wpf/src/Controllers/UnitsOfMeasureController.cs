/*
 * Shows the units-of-measure list and the editor for a single unit, both as normal views, with
 * view names given explicitly that match the action names.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.UnitsOfMeasure;

    public class UnitsOfMeasureController : Controller
    {
        public ActionResult List()
        {
            var modal = new UnitsOfMeasureListViewModel();

            return this.View("List", modal);
        }

        public ActionResult Edit(Guid id)
        {
            var edit = new UnitsOfMeasureEditViewModel(id);

            return this.View("Edit", edit);
        }
    }
}
