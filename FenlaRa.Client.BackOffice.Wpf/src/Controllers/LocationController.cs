/*
 * Opens location screens for adding, editing, listing and selecting locations. The bool given to
 * EditLocationViewModel matches the call style, false with View and true with ViewModal, and the
 * list view model gets true only in the two lookups, one of which also takes a yard id.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class LocationController : Controller
    {
        /// <summary>
        /// Both add actions reuse the Edit view with Guid.Empty in place of a stored location's id.
        /// </summary>
        public ActionResult Add()
        {
            return View("Edit", new EditLocationViewModel(Guid.Empty, false));
        }
        public ActionResult AddModal()
        {
            return ViewModal("Edit", new EditLocationViewModel(Guid.Empty, true));
        }

        public ActionResult Edit(Guid id)
        {
            return View(new EditLocationViewModel(id, false));
        }
        public ActionResult EditModal(Guid id)
        {
            return ViewModal("Edit", new EditLocationViewModel(id, true));
        }

        public ActionResult List()
        {
            return View(new LocationListViewModel(false));
        }

        public ActionResult LocationLookup()
        {
            return ViewModal(new LocationListViewModel(true));
        }

        public ActionResult LocationLookupWithYard(Guid yardId)
        {
            return ViewModal("SingleLookup", new LocationListViewModel(true, yardId));
        }

        public ActionResult LocationSelect(Guid yardId)
        {
            return ViewModal(new LocationRowSelectViewModel(yardId));
        }

    }
}
