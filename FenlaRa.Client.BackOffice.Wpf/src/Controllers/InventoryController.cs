/*
 * Routes the inventory screens: item editing, adjustments and movements, lookups and multi-select
 * pickers, negative-inventory lists and the month roll, status, packs, incoming transfers and yard
 * recalculation. Each action builds a fresh view model from its arguments and returns it through
 * View or ViewModal; no state is kept between calls. Several actions share one view name, such as
 * Edit, EditAdjustments, MoveInventory, InventoryLookup and PackMenu, and differ only in the
 * constructor they call, so a change to one of those views affects every action that names it.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Email;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Location;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    public class InventoryController : Controller
    {
        /// <summary>
        /// Reuses the Edit view with Guid.Empty as the id and an empty list rather than null, so
        /// the view model receives a list instance even when no item exists yet.
        /// </summary>
        public ActionResult Add()
        {
            return View("Edit", new InventoryEditViewModel(Guid.Empty, new List<Guid>()));
        }

        public ActionResult Edit(Guid id, List<Guid> inventoryIds)
        {
            return View(new InventoryEditViewModel(id, inventoryIds));
        }

        /// <summary>
        /// Constructs a new view model from the one passed in and shows that new instance, not the
        /// argument itself.
        /// </summary>
        public ActionResult Edit(InventoryEditViewModel inventory)
        {
            return View(new InventoryEditViewModel(inventory));
        }

        /// <summary>
        /// The two-argument constructor takes the adjustment id first and the inventory id second;
        /// this action leaves both null, EditAdjustmentsInventorySelected fills only the second and
        /// EditAdjustments(Guid) only the first, all on the EditAdjustments view.
        /// </summary>
        public ActionResult EditAdjustments()
        {
            return View(new InventoryAdjustmentsEditViewModel(null, null));
        }

        public ActionResult EditAdjustmentsInventorySelected(Guid inventoryId)
        {
            return View("EditAdjustments", new InventoryAdjustmentsEditViewModel(null, inventoryId));
        }

        public ActionResult EditAdjustments(Guid adjustmentId)
        {
            return View(new InventoryAdjustmentsEditViewModel(adjustmentId, null));
        }

        /// <summary>
        /// A separate constructor takes two flags; the pair (true, false) goes with the
        /// EditAdjustments view here, and (false, true) with the MoveInventory view in
        /// MoveInventory and EditMovement, so swapping them pairs a view model with the other view.
        /// </summary>
        public ActionResult MakeAdjustments()
        {
            return View("EditAdjustments", new InventoryAdjustmentsEditViewModel(true, false));
        }


        /// <summary>
        /// Same flags as MakeAdjustments(), with null in the third slot where EditMovement passes a
        /// movement id, followed by the inventory id and date.
        /// </summary>
        public ActionResult MakeAdjustments(Guid inventoryId, DateTime inventoryDt)
        {
            return View("EditAdjustments", new InventoryAdjustmentsEditViewModel(true, false, null, inventoryId, inventoryDt));
        }


        public ActionResult MoveInventory()
        {
            return View("MoveInventory", new InventoryAdjustmentsEditViewModel(false, true));
        }

        public ActionResult InventoryMovementMultiple()
        {
            return View("InventoryMovementMultiple", new InventoryMultipleMovementViewModel());
        }

        public ActionResult EditMovement(Guid id)
        {
            return View("MoveInventory", new InventoryAdjustmentsEditViewModel(false, true, id));
        }

        public ActionResult InventoryLookup(bool parentOnly, Guid yardId)
        {
            return View(new InventoryLookupViewModel(parentOnly, yardId));
        }

        /// <summary>
        /// Shows the InventoryLookup view as a modal; the next overload passes excludeInactive by
        /// name, so any parameters it skips keep their default values.
        /// </summary>
        public ActionResult InventoryLookupPopup(bool parentOnly, Guid yardId)
        {
            return ViewModal("InventoryLookup", new InventoryLookupViewModel(parentOnly, yardId));
        }

        public ActionResult InventoryLookupPopup(bool parentOnly, Guid yardId, bool excludeInactive)
        {
            return ViewModal("InventoryLookup", new InventoryLookupViewModel(parentOnly, yardId, excludeInactive:excludeInactive));
        }

        /// <summary>
        /// Passes inventoryId as a third argument to the lookup but shows it through View, not
        /// ViewModal.
        /// </summary>
        public ActionResult InventoryLookupForMovement(bool parentOnly, Guid yardId, Guid inventoryId)
        {
            return View("InventoryLookup", new InventoryLookupViewModel(parentOnly, yardId, inventoryId));
        }



        /// <summary>
        /// The InventoryMultiSelect overloads pick a constructor by a yard list or a parentOnly
        /// flag, each with or without availableOptions; the (bool, bool) overload passes null for
        /// the options and multiCopy third.
        /// </summary>
        public ActionResult InventoryMultiSelect(List<Guid> yards)
        {
            return ViewModal(new InventoryLookupMultiSelectViewModel(yards));
        }

        public ActionResult InventoryMultiSelect(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new InventoryLookupMultiSelectViewModel(yards, availableOptions));
        }

        public ActionResult InventoryMultiSelect(bool parentOnly)
        {
            return ViewModal(new InventoryLookupMultiSelectViewModel(parentOnly));
        }

        public ActionResult InventoryMultiSelect(bool parentOnly, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new InventoryLookupMultiSelectViewModel(parentOnly, availableOptions));
        }

        public ActionResult InventoryMultiSelect(bool parentOnly, bool multiCopy)
        {
            return ViewModal(new InventoryLookupMultiSelectViewModel(parentOnly, null, multiCopy));
        }

        public ActionResult List()
        {
            return View(new InventoryListViewModel());
        }

        public ActionResult AdjustmentList(AdjustmentType adjustType, List<Guid> yards, Guid inventoryId)
        {
            return View(new InventoryAdjustmentsListViewModel(adjustType, yards, inventoryId));
        }

        public ActionResult InventoryNegativesList()
        {
            return View(new InventoryNegativesListViewModel());
        }

        public ActionResult InventoryNegativesListForRoll(DateTime rollMonth)
        {
            // Names the InventoryNegativesList view explicitly so the roll-month variant shares
            // the view of InventoryNegativesList().
            return View("InventoryNegativesList", new InventoryNegativesListViewModel(rollMonth));
        }

        public ActionResult CorrectInventoryList(InventoryNegativeData inventoryData)
        {
            // The view name differs from the action name, so it is passed explicitly.
            return View("InventoryCorrectionList", new InventoryCorrectionListViewModel(inventoryData));
        }

        public ActionResult InventoryRoll()
        {
            return View(new InventoryRollMonthViewModel());
        }

        public ActionResult InventoryStatus()
        {
            return View(new InventoryStatusViewModel());
        }

        public ActionResult InventoryStatus(Guid inventoryId, Guid yardId) 
        {
            return View(new InventoryStatusViewModel(inventoryId, yardId));
        }        

        public ActionResult InventoryMenuLookup(Guid yardId)
        {
            return ViewModal(new InventoryTouchMenuViewModel(yardId));
        }

        /// <summary>
        /// PackMenu() is the only pack-menu action shown through View; the NewPackMenu overloads,
        /// both other PackMenu overloads, AddToInventory and AddToInventoryPack all use ViewModal.
        /// </summary>
        public ActionResult PackMenu()
        {
            return View(new InventoryPackViewModel());
        }
        public ActionResult NewPackMenu(List<Guid> inventoryIds)
        {
            return ViewModal("PackMenu", new InventoryPackViewModel(inventoryIds));
        }

        public ActionResult NewPackMenu(List<Guid> inventoryIds, bool allowAdditionalItems)
        {
            return ViewModal("PackMenu", new InventoryPackViewModel(inventoryIds, allowAdditionalItems));
        }

        public ActionResult NewPackMenu()
        {
            return ViewModal("PackMenu", new InventoryPackViewModel());
        }

        public ActionResult PackMenu(PackDataViewModel pack, Guid ticketItemId)
        {
            return ViewModal(new InventoryPackViewModel(pack, ticketItemId));
        }

        public ActionResult PackMenu(Guid packId)
        {
            // Passes ViewLevel.Normal explicitly to ViewModal, as AvailableInventory does; the
            // other ViewModal calls in this class pass no level.
            return ViewModal("PackMenu", new InventoryPackViewModel(packId), ViewLevel.Normal);
        }

        public ActionResult PackList(PackStatus packStatus)
        {
            return ViewModal(new PackListViewModel(packStatus));
        }

        public ActionResult PackListVoid(PackStatus packStatus)
        {
            // Builds the same view model from packStatus as PackList; PackListFiltered adds an
            // inventory id filter and names the PackList view explicitly.
            return ViewModal(new PackListViewModel(packStatus));
        }

        public ActionResult PackListFiltered(PackStatus packStatus,Guid inventoryFilter)
        {
            return ViewModal("PackList",new PackListViewModel(packStatus, inventoryFilter));
        }

        public ActionResult PackDetail()
        {
            return View("PackListDetail", new InventoryPackStatusDetailViewModel());
        }

        public ActionResult PackDetailsByInventory(Guid invId,string unit)
        {
            // Passes the inventory id and unit string to the view model, whereas the parameterless
            // PackDetail renders PackListDetail with a different view model type.
            return View("PackDetailsByInventory", new PackListDetailViewModel(invId,unit));
        }


        public ActionResult ListTransfersIn()
        {
            // Opened through View at ViewLevel.Popup, while ReceiveTransferIn takes a single
            // transfer by id and shows it at the default level.
            return View(new ListTransfersInViewModel(), ViewLevel.Popup);
        }

        public ActionResult ReceiveTransferIn(Guid id)
        {
            return View(new ReceiveTransferInViewModel(id));
        }

        public ActionResult EditTransferRecievedItem(TransferReceivedItemDataModel item, BasicTransferReceivedHeadModel transferReceivedHead)
        {
            return ViewModal(new EditTransferRecievedItemViewModel(item, transferReceivedHead));
        }

        public ActionResult RecalculateYardInventory(Guid yardId, DateTime beginningDate)
        {
            return ViewModal(new RecalculateYardInventoryViewModel(yardId, beginningDate));
        }

        public ActionResult AddToInventory(PackDataViewModel pack, Guid lineItemId)
        {
            // DisableWeights is set in an object initializer, which runs after the constructor, so
            // the constructor still sees the property's initial value; the third argument false
            // selects a three-argument constructor, while AddToInventoryPack passes a pack id to
            // the two-argument one.
            return ViewModal("PackMenu", new InventoryPackViewModel(pack, lineItemId, false) { DisableWeights = true });
        }

        public ActionResult AddToInventoryPack(PackDataViewModel pack, Guid packId)
        {
            return ViewModal("PackMenu", new InventoryPackViewModel(pack, packId) { DisableWeights = true });
        }

        public ActionResult AvailableInventory()
        {
            return ViewModal("AvailableInventory", new AvailableInventoryViewModel(), ViewLevel.Normal);
        }

        public ActionResult AvailablePacksDetails(List<PackDataViewModel> packs)
        {
            return ViewModal("AvailablePacksDetails", new AvailablePacksDetailsViewModel(packs));
        }
    }
}
