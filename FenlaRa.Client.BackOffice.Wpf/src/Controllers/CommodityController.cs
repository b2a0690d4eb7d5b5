using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller used to handling views related to the Commodity Administration
    /// </summary>
    public class CommodityController : Controller
    {
        /// <summary>
        /// Returns the view used to show the list of commodity in the system
        /// </summary>
        /// <returns></returns>
        public ActionResult List()
        {
            // The parameterless constructor lets the model supply its own list, unlike the
            // overload given a list.
            return View(new CommodityListViewModel());
        }

        /// <summary>
        /// Returns the view used to show the list of commodity in the system provided
        /// </summary>
        /// <returns></returns>
        public ActionResult List(List<CommodityListInformation> commodityList)
        {
            // Shows exactly the list the caller passes instead of one the model gets itself.
            return View(new CommodityListViewModel(commodityList));
        }

        /// <summary>
        /// Returns the view used to set up commodity to the system
        /// </summary>
        /// <returns></returns>
        public ActionResult Add()
        {
            // Uses the "Edit" view; Guid.Empty means a new commodity, and the empty id list means
            // no sibling ids go with it.
            return View("Edit", new CommodityEditViewModel(Guid.Empty, new List<Guid>()));
        }

        /// <summary>
        /// Returns the view used to edit a specific commodity in the system
        /// </summary>
        /// <returns></returns>
        public ActionResult Edit(Guid id, List<Guid> commodityIds)
        {
            // The commodityIds list is handed to the editor model next to the id being edited.
            return View(new CommodityEditViewModel(id, commodityIds));
        }

        /// <summary>
        /// Setups a view with the commodity model provided
        /// </summary>
        /// <param name="commodity"></param>
        /// <returns></returns>
        public ActionResult Edit(CommodityEditViewModel commodity)
        {
            // Wraps the given model in a new one via its copy constructor, so the view is not
            // bound to the caller's instance.
            return View(new CommodityEditViewModel(commodity));
        }

        /// <summary>
        /// Returns the view used to edit a specific commodity scale prices in the system.
        /// </summary>
        /// <returns></returns>
        public ActionResult EditScalePrice()
        {
            // With no arguments the model works out which commodities to price.
            return View(new CommodityEditScalePriceViewModel());
        }

        public ActionResult EditScalePrice(List<CommodityListInformation> commodities)
        {
            // Works on a caller-supplied commodity list and opens at popup level, unlike the
            // parameterless overload.
            return View(new CommodityEditScalePriceViewModel(commodities), ViewLevel.Popup);
        }

        /// <summary>
        /// Returns the view for the commodity lookup window
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookup()
        {
            // Named explicitly so every lookup overload shares the one "CommodityLookup" view.
            return ViewModal("CommodityLookup", new CommodityLookupViewModel());
        }

        /// <summary>
        /// Returns the view for the commodity lookup window
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookup(bool parentOnly, Guid yardId)
        {
            // The third argument false is the only difference from CommodityLookupLimitYard.
            return ViewModal("CommodityLookup", new CommodityLookupViewModel(parentOnly, yardId, false));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupLimitYard(bool parentOnly, Guid yardId)
        {
            // The third argument true is what limits the lookup to the given yard; parentOnly and
            // yardId are passed as in CommodityLookup.
            return ViewModal("CommodityLookup", new CommodityLookupViewModel(parentOnly, yardId, true));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window with multiselect enabled
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupMultiSelectAllYards(List<Guid> yards)
        {
            // Null available options leave the choices unrestricted, limited only by the yard
            // list.
            return ViewModal("CommodityLookupMultiSelect", new CommodityLookupMultiSelectViewModel(yards, null));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window with multiselect enabled all rights to all yard information in
        /// a preselected commodity list
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupMultiSelectAllYards(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            // Passes both the yard list and the report's available options to the model.
            return ViewModal("CommodityLookupMultiSelect", new CommodityLookupMultiSelectViewModel(yards, availableOptions));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window with multiselect enabled all rights to all yard information in
        /// a preselected commodity list
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupMultiSelectAllYards(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            // A null yard list is passed, so the yard scope is left to the model.
            return ViewModal("CommodityLookupMultiSelect", new CommodityLookupMultiSelectViewModel(null, availableOptions));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window with multiselect enabled
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupMultiSelect(bool parentOnly)
        {
            // Uses the other constructor, taking a bool not a yard list, and no view name, so the
            // view comes from the action name.
            return ViewModal(new CommodityLookupMultiSelectViewModel(parentOnly, null));
        }

        /// <summary>
        /// Returns the view for the commodity lookup window with multiselect enabled
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityLookupMultiSelect(bool parentOnly, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            // parentOnly overload that also passes the report's available options.
            return ViewModal(new CommodityLookupMultiSelectViewModel(parentOnly, availableOptions));
        }

        /// <summary>
        /// Returns the view used to help user find a old commodity in the system to adjust.
        /// </summary>
        /// <returns></returns>
        public ActionResult CommodityPurchases()
        {
            return View(new CommodityPurchasesViewModel());
        }

        /// <summary>
        /// Allows the user to select from a set of prices in the system with the ability to set it
        /// in a set of locations.
        /// </summary>
        /// <returns></returns>
        public ActionResult CommoditySelectPrices()
        {
            // View name "SelectPrices" differs from the action name, so it must be given
            // explicitly.
            return ViewModal("SelectPrices", new CommoditySelectPricesViewModel());
        }

        /// <summary>
        /// Returns the view used to pull up a commodity list viewmodel to allow the user
        /// to select options.
        /// </summary>
        /// <returns></returns>
        public ActionResult AutomaticInventoryAssign()
        {
            // The true argument picks the list model's selection mode for the
            // "UserMenuMultiSelectList" view, shown modally at normal level.
            return ViewModal("UserMenuMultiSelectList", new CommodityListViewModel(true), ViewLevel.Normal);
        }

        /// <summary>
        /// Returns the view used to pull up a commodity list viewmodel to allow the user
        /// to get inventory creation options for the system.
        /// </summary>
        /// <returns></returns>
        public ActionResult GetInventoryCreationData(List<CommodityListDataViewModel> commodities)
        {
            // The selected commodities go into the inventory-creation model; the modal shows at
            // normal level.
            return ViewModal("CommodityToInventoryCreation", new CommodityToInventoryCreationViewModel(commodities), ViewLevel.Normal);
        }
    }
}
