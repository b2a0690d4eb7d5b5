/*
 * Opens the dispatch screens of the back office: each action builds a view model from its
 * arguments and passes it to the framework's View or ViewModal, and the controller keeps no state
 * between calls. The actions are grouped by entity, and most groups offer list, edit, add, lookup
 * and modal variants that share a small set of views. Add actions reuse the matching edit view
 * with Guid.Empty as the id, and lookups reuse list views with a lookup view model. Modal variants
 * open the same views at Popup or StackedPopup level with global scope. The controller does no
 * loading or checking of its own, so every argument goes straight into a view model constructor.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.SubMenu;
using FenlaRa.Client.BackOffice.Wpf.Models.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
  /// <summary>
  /// Every action here is a single return statement, so a new screen in this area is added as one
  /// more action that builds its view model and names its view when the view is not named after the
  /// action.
  /// </summary>
  public class DispatchController : Controller
  {
    #region Agreements
    /// <summary>
    /// Passes null for the address, so the list is not tied to one address; the overload below
    /// passes an address id in that slot instead.
    /// </summary>
    public ActionResult AgreementList(Guid customerId, string custName)
    {
      return View(new ListAgreementsViewModel(customerId, custName, null), false);
    }

    public ActionResult AgreementList(Guid customerId, string custName, Guid addressId)
    {
      return View(new ListAgreementsViewModel(customerId, custName, addressId), false);
    }

    public ActionResult AgreementEdit(Guid id, Guid customerId)
    {
      return View(new EditAgreementViewModel(id, customerId, null), false);
    }

    /// <summary>
    /// Names the AgreementEdit view explicitly, so adding and editing share one view. Guid.Empty in
    /// the id slot is the value every Add action in this controller passes in place of an existing
    /// record's id.
    /// </summary>
    public ActionResult AgreementAdd(Guid customerId)
    {
      return View("AgreementEdit", new EditAgreementViewModel(Guid.Empty, customerId, null), ViewLevel.Normal, false);
    }

    public ActionResult AgreementAdd(Guid customerId, Guid addressId)
    {
      return View("AgreementEdit", new EditAgreementViewModel(Guid.Empty, customerId, addressId), ViewLevel.Normal, false);
    }

    /// <summary>
    /// Reuses the AgreementList view but binds it to a lookup view model, so the same layout serves
    /// as a picker opened as a popup with global scope.
    /// </summary>
    public ActionResult AgreementLookup(Guid customerId, string custName)
    {
      return ViewModal("AgreementList", new LookupAgreementViewModel(customerId, custName, null), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Opens at StackedPopup rather than Popup, the level the modal edit and add screens in this
    /// controller mostly use, so the view can open on top of a popup that is already showing.
    /// </summary>
    public ActionResult AgreementEditModal(Guid id, Guid customerId)
    {
      return ViewModal("AgreementEdit", new EditAgreementViewModel(id, customerId, null), ViewLevel.StackedPopup, ViewScope.Global);
    }

    public ActionResult AgreementAddModal(Guid customerId)
    {
      return ViewModal("AgreementEdit", new EditAgreementViewModel(Guid.Empty, customerId, null), ViewLevel.StackedPopup, ViewScope.Global);
    }
    #endregion

    #region Menus
    public ActionResult DispatchMasterMenu()
    {
      return View(new DispatchMasterMenuViewModel(), false);
    }

    public ActionResult DispatchMenu()
    {
      return View(new DispatchProcessingMenuViewModel(), false);
    }
    #endregion

    #region Container types
    public ActionResult ContainerTypeList()
    {
      return View(new ListContainerTypeViewModel(), false);
    }

    public ActionResult ContainerTypeEdit(Guid id)
    {
      return View(new EditContainerTypeViewModel(id), false);
    }

    public ActionResult ContainerTypeAdd()
    {
      return View("ContainerTypeEdit", new EditContainerTypeViewModel(Guid.Empty), ViewLevel.Normal, false);
    }
    #endregion

    #region Customer hours and location
    public ActionResult CustomerHoursLocationEdit(Guid addressId, Guid customerId)
    {
      // Takes the address id first and the customer id second, the reverse of the order the
      // agreement and work order actions use for their record id and customer id.
      return View(new EditCustomerAddressHoursAndLocation(addressId, customerId), false);
    }

    public ActionResult CustomerHoursLocationEditModal(Guid addressId, Guid customerId)
    {
      return ViewModal("CustomerHoursLocationEdit", new EditCustomerAddressHoursAndLocation(addressId, customerId), ViewLevel.Popup, ViewScope.Global);
    }
    #endregion

    #region Dispatch containers
    public ActionResult DispatchContainerList()
    {
      return View(new ListDispatchContainerViewModel(), false);
    }

    /// <summary>
    /// The lookup view model takes a boolean followed by two optional ids. This plain lookup passes
    /// false and no ids; the Limited and Multi variants below pass true, and the location overload
    /// fills only the third slot.
    /// </summary>
    public ActionResult DispatchContainerLookup()
    {
      return ViewModal("DispatchContainerList", new LookupDispatchContainerViewModel(false, null, null), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult DispatchContainerLookup(Guid locationId)
    {
      return ViewModal("DispatchContainerList", new LookupDispatchContainerViewModel(false, null, locationId), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult DispatchContainerLookupLimited()
    {
      return ViewModal("DispatchContainerList", new LookupDispatchContainerViewModel(true, null, null), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Omits a view name, unlike the single-pick lookups that name DispatchContainerList, so the
    /// framework chooses the view for this action itself.
    /// </summary>
    public ActionResult DispatchContainerLookupMulti()
    {
      return ViewModal(new LookupDispatchContainerViewModel(true, null, null), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Puts the pickup location id in the second slot, while the single-pick lookup that takes a
    /// location id fills the third, so the two ids are not interchangeable.
    /// </summary>
    public ActionResult DispatchContainerLookupMulti(Guid pickupLocationId)
    {
      return ViewModal(new LookupDispatchContainerViewModel(true, pickupLocationId, null), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult DispatchContainerEdit(Guid id)
    {
      return View(new EditDispatchContainerViewModel(id, null), false);
    }

    public ActionResult DispatchContainerAdd()
    {
      return View("DispatchContainerEdit", new EditDispatchContainerViewModel(Guid.Empty, null), ViewLevel.Normal, false);
    }

    public ActionResult DispatchContainerEditModal(Guid id)
    {
      return ViewModal("DispatchContainerEdit", new EditDispatchContainerViewModel(id, null), ViewLevel.StackedPopup, ViewScope.Global);
    }

    /// <summary>
    /// Goes through View with StackedPopup rather than through ViewModal, and passes the location
    /// id as the view model's second argument, which every other container action leaves null.
    /// </summary>
    public ActionResult DispatchContainerAddModal(Guid locationId)
    {
      return View("DispatchContainerEdit", new EditDispatchContainerViewModel(Guid.Empty, locationId), ViewLevel.StackedPopup, false);
    }
    #endregion

    #region Drivers
    public ActionResult DriverList()
    {
      return View(new ListDriversViewModel(), false);
    }

    public ActionResult DriverEdit(Guid id)
    {
      return View(new EditDriverViewModel(id), false);
    }

    public ActionResult DriverAdd()
    {
      return View("DriverEdit", new EditDriverViewModel(Guid.Empty), ViewLevel.Normal, false);
    }
    #endregion

    #region Routes and maps
    public ActionResult RouteList()
    {
      return View(new ListRoutesViewModel(), false);
    }

    /// <summary>
    /// EditRouteViewModel takes the route id plus optional start and end location ids. Only
    /// RouteAddModal fills the last two; the edit and plain add actions pass null for both.
    /// </summary>
    public ActionResult RouteEdit(Guid id)
    {
      return View(new EditRouteViewModel(id, null, null), false);
    }

    public ActionResult RouteEditModal(Guid id)
    {
      return ViewModal("RouteEdit", new EditRouteViewModel(id, null, null), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult RouteAdd()
    {
      return View("RouteEdit", new EditRouteViewModel(Guid.Empty, null, null), ViewLevel.Normal, false);
    }

    public ActionResult RouteAddModal(Guid startLocId, Guid endLocId)
    {
      return ViewModal("RouteEdit", new EditRouteViewModel(Guid.Empty, startLocId, endLocId), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// All the routing actions share the MapViewRouting view. This one passes null map data, while
    /// the overload and RouteMapExisting below pass the caller's MapDataModel through unchanged.
    /// </summary>
    public ActionResult RouteMap()
    {
      return ViewModal("MapViewRouting", new MapViewModel(null), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult RouteMapExisting(MapDataModel mapData)
    {
      return ViewModal("MapViewRouting", new MapViewModel(mapData), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult RouteMap(MapDataModel mapData)
    {
      return ViewModal("MapViewRouting", new MapViewModel(mapData), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// GeolocationMap and GeolocationMapRefresh open the MapViewLocation view with the same list of
    /// locations and differ only in the boolean passed to MapViewModel, false here and true for the
    /// refresh action.
    /// </summary>
    public ActionResult GeolocationMap(List<MapAddressDataModel> locations)
    {
      return ViewModal("MapViewLocation", new MapViewModel(locations, false), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult GeolocationMapRefresh(List<MapAddressDataModel> locations)
    {
      return ViewModal("MapViewLocation", new MapViewModel(locations, true), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Opens the RouteList view with a lookup view model built from the start and end location ids,
    /// the same pair that RouteAddModal passes for a new route.
    /// </summary>
    public ActionResult RouteLookup(Guid startLocId, Guid endLocId)
    {
      return ViewModal("RouteList", new LookupRouteViewModel(startLocId, endLocId), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Uses the MapViewModel constructor that takes a boolean first and the waypoint list second,
    /// which differs from the location-list constructor used by the geolocation actions.
    /// </summary>
    public ActionResult RouteTrip(List<MapAddressDataModel> waypoints)
    {
      return ViewModal("MapViewRouting", new MapViewModel(true, waypoints), ViewLevel.Popup, ViewScope.Global);
    }
    #endregion

    #region Task functions
    public ActionResult TaskFunctionList()
    {
      return View(new ListTaskFunctionsViewModel(), false);
    }

    public ActionResult TaskFunctionEdit(Guid id)
    {
      return View(new EditTaskFunctionViewModel(id), false);
    }

    public ActionResult TaskFunctionAdd()
    {
      return View("TaskFunctionEdit", new EditTaskFunctionViewModel(Guid.Empty), ViewLevel.Normal, false);
    }
    #endregion

    #region Trips
    public ActionResult TripMultiTypeScheduler()
    {
      return View(new TripMultiTypeScheduleViewModel(), false);
    }

    public ActionResult TripPlan()
    {
      // Passes false as the trip plan view model's only argument; no action in this controller
      // passes true.
      return View(new TripPlanViewModel(false), false);
    }

    /// <summary>
    /// Two overloads share this name. This one receives the trip ids and the selected id and opens
    /// inline through View; the single-id overload below opens as a popup with global scope.
    /// </summary>
    public ActionResult TripPlanDetails(List<Guid> trips, Guid selectedId)
    {
      return View(new TripPlanDetailsViewModel(trips, selectedId), false);
    }

    public ActionResult TripPlanDetails(Guid id)
    {
      return ViewModal(new TripPlanDetailsViewModel(id), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult TripPlanScheduler()
    {
      return View(new TripPlanSchedulerViewModel(), false);
    }

    /// <summary>
    /// EditTripViewModel takes the trip id, an optional yard id, a skip-lock flag and an optional
    /// session. Only this action lets the caller set the flag; every other trip action passes
    /// false.
    /// </summary>
    public ActionResult TripEdit(Guid id, bool skipLock)
    {
      return View(new EditTripViewModel(id, null, skipLock, null), false);
    }

    /// <summary>
    /// Hands the caller's CurrentSession to the view model and opens the TripEdit view at
    /// StackedPopup level so it can sit above an open popup.
    /// </summary>
    public ActionResult TripEditSession(Guid id, CurrentSession session)
    {
      return ViewModal("TripEdit", new EditTripViewModel(id, null, false, session), ViewLevel.StackedPopup, ViewScope.Global);
    }

    public ActionResult TripAdd()
    {
      return View("TripEdit", new EditTripViewModel(Guid.Empty, null, false, null), ViewLevel.Normal, false);
    }

    /// <summary>
    /// Fills the yard slot of the view model, while the parameterless TripAdd above leaves it null.
    /// </summary>
    public ActionResult TripAdd(Guid yardId)
    {
      return View("TripEdit", new EditTripViewModel(Guid.Empty, yardId, false, null), ViewLevel.Normal, false);
    }

    /// <summary>
    /// Uses a separate constructor that takes the whole DispatchTripInformation from the schedule
    /// rather than an id, and opens TripEdit as a popup.
    /// </summary>
    public ActionResult TripEditFromSchedule(DispatchTripInformation trip)
    {
      return ViewModal("TripEdit", new EditTripViewModel(trip), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult TripList()
    {
      return View(new ListTripsViewModel(null), false);
    }

    /// <summary>
    /// Reuses the TripList view as a popup and passes the trip id to exclude; the plain TripList
    /// action passes null in that slot.
    /// </summary>
    public ActionResult MergeTrips(Guid excludeTripId)
    {
      return ViewModal("TripList", new ListTripsViewModel(excludeTripId), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// All three task actions pass the trip id, the caller's session and true to the same view
    /// model. They differ only in opening inline or as a popup.
    /// </summary>
    public ActionResult TripTaskEdit(Guid tripId, CurrentSession session)
    {
      return View(new EditTaskForTripViewModel(tripId, session, true), false);
    }

    public ActionResult TripTaskEditForWorkOrder(Guid tripId, CurrentSession session)
    {
      return ViewModal("TripTaskEdit", new EditTaskForTripViewModel(tripId, session, true), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult TripTaskEditModal(Guid tripId, CurrentSession session)
    {
      return ViewModal("TripTaskEdit", new EditTaskForTripViewModel(tripId, session, true), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult TripTaskStatus()
    {
      return View(new TripTaskStatusViewModel(), false);
    }
    #endregion

    #region Trucks
    public ActionResult TruckList()
    {
      return View(new ListTrucksViewModel(), false);
    }

    public ActionResult TruckEdit(Guid id)
    {
      return View(new EditTruckViewModel(id), false);
    }

    public ActionResult TruckAdd()
    {
      return View("TruckEdit", new EditTruckViewModel(Guid.Empty), ViewLevel.Normal, false);
    }

    public ActionResult TruckTypeList()
    {
      return View(new ListTruckTypeViewModel(), false);
    }

    public ActionResult TruckTypeEdit(Guid id)
    {
      return View(new EditTruckTypeViewModel(id), false);
    }

    public ActionResult TruckTypeAdd()
    {
      return View("TruckTypeEdit", new EditTruckTypeViewModel(Guid.Empty), ViewLevel.Normal, false);
    }
    #endregion

    #region Work orders
    public ActionResult WorkOrderList(Guid customerId, string custName)
    {
      return View(new ListWorkOrderViewModel(customerId, custName), false);
    }

    public ActionResult WorkOrderEdit(Guid id, Guid customerId)
    {
      // EditWorkOrderViewModel takes nine arguments: id, customer id, an optional agreement id, an
      // optional session, optional container, location, task function and commodity ids, and the
      // fromEditTrip flag. Each action fills only the slots that apply to it.
      return View(new EditWorkOrderViewModel(id, customerId, null, null, null, null, null, null, false), false);
    }

    public ActionResult WorkOrderAdd(Guid customerId)
    {
      return View("WorkOrderEdit", new EditWorkOrderViewModel(Guid.Empty, customerId, null, null, null, null, null, null, false), ViewLevel.Normal, false);
    }

    /// <summary>
    /// Passes Guid.Empty for both the work order id and the customer id and fills only the
    /// agreement slot.
    /// </summary>
    public ActionResult WorkOrderAddFromAgreement(Guid agreementId)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(Guid.Empty, Guid.Empty, agreementId, null, null, null, null, null, false), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult WorkOrderLookup(Guid customerId, string custName)
    {
      return ViewModal("WorkOrderList", new LookupWorkOrderViewModel(customerId, custName), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Opens a view of its own, WorkOrderTripLookup, at StackedPopup level. Yard and trip ids go to
    /// the lookup alongside the customer.
    /// </summary>
    public ActionResult WorkOrderLookupForTrip(Guid customerId, string custName, Guid yardId, Guid tripId)
    {
      return ViewModal("WorkOrderTripLookup", new LookupWorkOrderForTripViewModel(customerId, custName, yardId, tripId), ViewLevel.StackedPopup, ViewScope.Global);
    }

    public ActionResult WorkOrderEditModal(Guid id, Guid customerId)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(id, customerId, null, null, null, null, null, null, false), ViewLevel.StackedPopup, ViewScope.Global);
    }

    /// <summary>
    /// Matches the overload above except that it forwards fromEditTrip instead of always passing
    /// false.
    /// </summary>
    public ActionResult WorkOrderEditModal(Guid id, Guid customerId, bool fromEditTrip)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(id, customerId, null, null, null, null, null, null, fromEditTrip), ViewLevel.StackedPopup, ViewScope.Global);
    }

    public ActionResult WorkOrderAddModal(Guid customerId)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(Guid.Empty, customerId, null, null, null, null, null, null, false), ViewLevel.StackedPopup, ViewScope.Global);
    }

    public ActionResult WorkOrderAddModal(Guid customerId, Guid containerId)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(Guid.Empty, customerId, null, null, containerId, null, null, null, false), ViewLevel.StackedPopup, ViewScope.Global);
    }

    /// <summary>
    /// Fills all four optional id slots of the view model, container, location, task function and
    /// commodity, with the customer id before them.
    /// </summary>
    public ActionResult WorkOrderAddModal(Guid customerId, Guid containerId, Guid locationId, Guid taskTypeFunctionId, Guid commodityId)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(Guid.Empty, customerId, null, null, containerId, locationId, taskTypeFunctionId, commodityId, false), ViewLevel.StackedPopup, ViewScope.Global);
    }

    /// <summary>
    /// Hands the caller's CurrentSession to the view model through the fourth slot, which every
    /// other work order action leaves null.
    /// </summary>
    public ActionResult WorkOrderEditSession(Guid id, Guid customerId, CurrentSession session)
    {
      return ViewModal("WorkOrderEdit", new EditWorkOrderViewModel(id, customerId, null, session, null, null, null, null, false), ViewLevel.StackedPopup, ViewScope.Global);
    }

    /// <summary>
    /// The three WorkOrderBuyLookup actions share one view and one view model and differ only in
    /// the type name passed in. This one passes null, while the shipment and ticket lookups pass a
    /// work order type name.
    /// </summary>
    public ActionResult WorkOrderBuyLookup()
    {
      return ViewModal("WorkOrderBuyLookup", new LookupWorkOrderForBuyViewModel(null), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult WorkOrderLookupForShipment()
    {
      // Enum.GetName gives the member's name as a string, so this passes "Sell", and the ticket
      // lookup below passes "Buy" the same way.
      return ViewModal("WorkOrderBuyLookup", new LookupWorkOrderForBuyViewModel(Enum.GetName(typeof(WorkOrderType), WorkOrderType.Sell)), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult WorkOrderLookupForTicket()
    {
      return ViewModal("WorkOrderBuyLookup", new LookupWorkOrderForBuyViewModel(Enum.GetName(typeof(WorkOrderType), WorkOrderType.Buy)), ViewLevel.Popup, ViewScope.Global);
    }
    #endregion

    #region Yard locations
    public ActionResult YardLocationList()
    {
      return View(new ListYardLocationViewModel(), false);
    }

    public ActionResult YardLocationEdit(Guid id)
    {
      return View(new EditYardLocationViewModel(id), false);
    }

    public ActionResult YardLocationAdd()
    {
      return View("YardLocationEdit", new EditYardLocationViewModel(Guid.Empty), ViewLevel.Normal, false);
    }

    public ActionResult YardLocationEditModal(Guid id)
    {
      // Yard locations open as a Popup rather than StackedPopup, so these modal screens sit one
      // level lower than the modal agreement, container and work order editors.
      return ViewModal("YardLocationEdit", new EditYardLocationViewModel(id), ViewLevel.Popup, ViewScope.Global);
    }

    public ActionResult YardLocationAddModal()
    {
      return ViewModal("YardLocationEdit", new EditYardLocationViewModel(Guid.Empty), ViewLevel.Popup, ViewScope.Global);
    }

    /// <summary>
    /// Reuses the YardLocationList view as a picker through a lookup view model that takes no
    /// arguments.
    /// </summary>
    public ActionResult YardLocationLookup()
    {
      return ViewModal("YardLocationList", new YardLocationLookupViewModel(), ViewLevel.Popup, ViewScope.Global);
    }
    #endregion

    #region Pictures
    /// <summary>
    /// Passes the caller's image list and title text straight to the view model and opens it as a
    /// global popup, without naming a view.
    /// </summary>
    public ActionResult ViewPictures(List<WorkOrderTaskImageInformation> images, string titleInfo)
    {
      return ViewModal(new ViewWorkOrderPicturesViewModel(images, titleInfo), ViewLevel.Popup, ViewScope.Global);
    }
    #endregion
  }
}
