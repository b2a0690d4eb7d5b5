/*
 * Maps look-up and special-price actions to views. Each action builds a fresh view model from its
 * arguments and opens it either inline with View or as a modal dialog with ViewModal.
 */
using System;

using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.LookUp;
using FenlaRa.Client.BackOffice.Wpf.Models.SpecialPricing;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    public class LookUpController : Controller {

        public ActionResult PriceHistoryList(PriceLookupDataViewModel priceLookup) {
            return ViewModal("PriceHistoryList", new PriceHistoryViewModel(priceLookup));
        }

        public ActionResult SpecialPriceList() {
            return View(new SpecialPriceListViewModel(), false);
        }

        public ActionResult SpecialPriceEdit(Guid id) {
            return View(new SpecialPriceListEditViewModel(id), false);
        }

        /// <summary>
        /// The add, edit and per-commodity modals all open the SpecialPriceEdit view, naming it
        /// explicitly. Add passes Guid.Empty where edit passes a record id.
        /// </summary>
        public ActionResult SpecialPriceEditModal(Guid id) {
            return ViewModal("SpecialPriceEdit", new SpecialPriceListEditViewModel(id));

        }

        public ActionResult SpecialPriceAddModal() {
            return ViewModal("SpecialPriceEdit", new SpecialPriceListEditViewModel(Guid.Empty));

        }

        /// <summary>
        /// Keys the editor by commodity and yard instead of by a price id, with true as the third
        /// argument.
        /// </summary>
        public ActionResult SpecialPriceEditForCommodity(Guid commodityid, Guid yardid) {
            return ViewModal("SpecialPriceEdit", new SpecialPriceListEditViewModel(commodityid, yardid, true));
        }

    }

}
