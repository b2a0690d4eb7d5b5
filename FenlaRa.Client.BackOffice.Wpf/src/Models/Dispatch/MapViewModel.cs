using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Device.Location;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using Microsoft.Maps.MapControl.WPF;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    using Location = Microsoft.Maps.MapControl.WPF.Location;
    using CustomerAddressDataViewModel = FenlaRa.Client.BackOffice.Wpf.Models.Shared.CustomerAddressDataViewModel;
// ReSharper disable ConvertToAutoProperty
    public class MapViewModel : StandardViewModel, IViewModelExtended
    {
        /// <summary>
        /// Opens the two-point routing view. The data argument may bring endpoint texts and saved
        /// directions. The test for "no saved directions or an empty list" is repeated in the Go
        /// action and in the Ok action, where it tells CloseRouting whether the route was built in
        /// this view.
        /// </summary>
        public MapViewModel(MapDataModel data = null)
        {
            // Initialize runs first, so License and MapDisplay exist before LoadLocation starts
            // its request or MapSavedDirections clears and replaces the map.
            Initialize();
            // Only this constructor shows the From and To inputs; the other two keep the Collapsed
            // value from the field initializer.
            ToFromVisibility = Visibility.Visible;
            ViewTitle = Helper.GetTextOptionsText(TextBindingName.MapTitleRoute);
            if (data != null)
            {
                // The endpoint texts are set before MapSavedDirections runs, because its start and
                // end pins take their tooltips from FromLocation and ToLocation.
                FromLocation = data.Start;
                ToLocation = data.End;
            }
            // Saved directions are drawn as they are; otherwise the map opens on the current yard.
            if(data == null || data.ExistingDirections == null)
                LoadLocation(YardOptions.YardId);
            else
                MapSavedDirections(data.ExistingDirections);

            // Actions of this view
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.MapRouteGoButton), false,
                                       (a, o) => GetDirections(),
                                       (a, o) => data == null || data.ExistingDirections == null || !data.ExistingDirections.Any(),
                                       brushResourceKey: "CODE.Framework-Icon-Go"));
            // With saved directions the flag is false and CloseRouting closes at once; for a route
            // requested here it may first ask about missing state boundaries.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false,
                                       (a, o) => CloseRouting(data == null || data.ExistingDirections == null || !data.ExistingDirections.Any()),
                                       brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                                       (a, o) => this.Cancel(),
                                       brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            // Both lookup commands open the same prompt; the bool tells every later step which
            // endpoint field the chosen address fills.
            FromLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Lookup), false,
                                                       (a, o) => LookupLocationPrompt(true));
            ToLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Lookup), false,
                                                     (a, o) => LookupLocationPrompt(false));
        }

        /// <summary>
        /// Opens a view of many asset locations, shown as separate points rather than as a route.
        /// When updateAllLocations is true, locations with stored coordinates are geocoded again
        /// instead of being plotted from their stored values.
        /// </summary>
        public MapViewModel(List<MapAddressDataModel> geolocations, bool updateAllLocations = false)
        {
            Initialize();
            // With nothing to show, the view closes before any title or action is set.
            if (!geolocations.Any())
            {
                Controller.CloseViewForModel(this);
                return;
            }
            // Every location is treated as the asset type of the first one; this type picks the
            // title and the service used to save coordinates.
            _assetType = geolocations.First().Type;
            // LoadIconColor runs on every location before GetLocationsMultiple builds any pin from
            // its IconModel.
            geolocations.ForEach(geo => geo.LoadIconColor());
            SetTitle();
            // When set, locations that already have coordinates are geocoded again and saved,
            // instead of being drawn from the stored values.
            _updateExistingLocations = updateAllLocations;
            // Geocoding inside this call uses blocking requests, so the constructor returns only
            // after every location has been looked up and the map has been assigned. The
            // coordinate saves it starts can still finish later.
            GetLocationsMultiple(geolocations);

            // Actions of this view
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Refresh), false,
                                       (a, o) => GetLocationsMultiple(geolocations),
                                       brushResourceKey: "CODE.Framework-Icon-Sync"));
            // Ok only closes the view. The save requests were already started while the locations
            // were drawn, and the Refresh action runs the whole geocode pass again on the same
            // list.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false,
                                       (a, o) => Controller.CloseViewForModel(this),
                                       brushResourceKey: "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                                       (a, o) => this.Cancel(),
                                       brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// isForRouting only tells this constructor apart from the location-list one; its value is
        /// not read.
        /// </summary>
        public MapViewModel(bool isForRouting, List<MapAddressDataModel> points)
        {
            Initialize();
            points.ForEach(geo => geo.LoadIconColor());
            ViewTitle = Helper.GetTextOptionsText(TextBindingName.MapTitleMultipleRoute);
            // The route request runs through AsyncWorker, and MapRouteMultiple draws the map when
            // the reply arrives. The points go with the request so that stops can be matched to
            // legs.
            GetDirectionsMultiple(points);

            // Actions of this view
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false,
                                       (a, o) => Controller.CloseViewForModel(this),
                                       brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }

        #region Properties
        private string _viewTitle;

        public string ViewTitle
        {
            get { return _viewTitle; }
            set
            {
                _viewTitle = value;
                NotifyChanged("ViewTitle");
            }
        }
        public string FromDisplay { get { return Helper.GetTextOptionsText(TextBindingName.From); } }
        public string ToDisplay { get { return Helper.GetTextOptionsText(TextBindingName.To); } }
        public ViewAction FromLocationLookupCommand { get; set; }
        public ViewAction ToLocationLookupCommand { get; set; }

        public ApplicationIdCredentialsProvider License { get; set; }
        private Visibility _toFromVisibility = Visibility.Collapsed;
        public bool IsCancel { get; set; }
        /// <summary>
        /// Set to true once MapLocations has placed its pins, and to false when drawing throws or
        /// when a coordinate save reports failure. A failed save can clear it after it was set.
        /// </summary>
        public bool RestOperationCompleted;
        /// <summary>
        /// Receives the coordinates of a location whose coordinate save was reported as failed.
        /// </summary>
        public Location MappedLocation;
        private bool _updateExistingLocations;
        /// <summary>
        /// Holds the asset type of the first location in the list. It stays at its default in the
        /// routing views, where neither SetTitle nor MapLocations is used.
        /// </summary>
        private AddressType _assetType;

        public Visibility ToFromVisibility
        {
            get { return _toFromVisibility; }
            set
            {
                _toFromVisibility = value;
                NotifyChanged("ToFromVisibility");
            }
        }

        private string _sessionKey;

        private Location _toLocationPt;
        private Location _fromLocationPt;
        /// <summary>
        /// Holds the points that MapLayoutUpdated fits into view. Each drawing method sets it just
        /// before it hooks that handler on the new map.
        /// </summary>
        private LocationCollection _locations;
        private string _fromLocation;
        /// <summary>
        /// Waypoint text sent as wp.0 in the two-point route URI. SetLocation fills it from a
        /// lookup, and MapSavedDirections uses it as the start pin tooltip.
        /// </summary>
        public string FromLocation
        {
            get { return _fromLocation; }
            set
            {
                _fromLocation = value;
                NotifyChanged("FromLocation");
            }
        }

        private string _toLocation;

        /// <summary>
        /// Waypoint text sent as wp.1 in the two-point route URI, and used as the end pin tooltip
        /// when saved directions are redrawn.
        /// </summary>
        public string ToLocation
        {
            get { return _toLocation; }
            set
            {
                _toLocation = value;
                NotifyChanged("ToLocation");
            }
        }

        private Map _mapDisplay;

        /// <summary>
        /// The drawing methods replace the Map rather than change it in place. The setter raises
        /// change notification so the view picks up the new control.
        /// </summary>
        public Map MapDisplay
        {
            get { return _mapDisplay; }
            set
            {
                _mapDisplay = value;
                NotifyChanged("MapDisplay");
            }
        }

        /// <summary>
        /// The yard loaded by LoadLocation. MapLocation writes geocoded coordinates into this model
        /// and saves it, so it needs SetYardLocation to have run first.
        /// </summary>
        private MapAddressDataModel _currentYardLocation;
        /// <summary>
        /// Boundary pins the user has dropped on a two-point route. It is null after ClearMap until
        /// SetStateBoundaries creates a new list.
        /// </summary>
        private List<Pushpin> _stateBoundaries;
        private Route _route;

        /// <summary>
        /// The route resource last drawn by MapRoute or MapRouteMultiple. The distance and duration
        /// displays read its totals.
        /// </summary>
        public Route Route
        {
            get { return _route; }
            set
            {
                _route = value;
                NotifyChanged("Route");
            }
        }

        /// <summary>
        /// Example: saved items of 1.2 and 3.4 in miles show as "4.6 Mi". A fresh route also has
        /// Directions filled, so this first branch is used for it as well.
        /// </summary>
        public string TotalDistanceDisplay
        {
            get
            {
                // Saved or fresh directions take precedence, and their total is the sum of item
                // distances in the unit of the first item.
                if (Directions != null && Directions.Any())
                    return Directions.Sum(d => d.Distance) + " " + Directions.First().DistanceType;

                // A zero distance counts as no route and shows "N/A".
                if (Route != null && !Route.TravelDistance.Equals(0))
                    return Route.TravelDistance + " " + Route.DistanceUnit;

                // Reached in the location views, where no route is drawn, and whenever both
                // sources are empty.
                return "N/A";
            }
        }

        public string TotalDurationDisplay
        {
            get
            {
                // Duration comes only from Route. Saved directions do not set Route, so they show
                // "N/A" here even though their distance is shown.
                if (Route != null && !Route.TravelDuration.Equals(0))
                    return MapHelper.GetMapDurationDisplay(true, Route.TravelDuration);

                return "N/A";
            }
        }

        /// <summary>
        /// Per-state mileage of a two-point route. MapRoute builds it and AddPointer edits it; it
        /// is null after ClearMap and in every other view.
        /// </summary>
        public ObservableCollection<RouteStateMileageInformation> States {get;set;}

        /// <summary>
        /// Itinerary items of the current route. It stays null until ClearMap or MapSavedDirections
        /// assigns a collection, and the auto-property raises no change notification, so callers
        /// raise "Directions" themselves.
        /// </summary>
        public ObservableCollection<DirectionsViewModel> Directions { get; set; }
        #endregion

        /// <summary>
        /// Creates the credentials and a starting road map at zoom 16. Every constructor calls this
        /// before any other work.
        /// </summary>
        private void Initialize()
        {
            // The key feeds both the map control and every REST URI built here.
            License = new ApplicationIdCredentialsProvider("YOUR_BING_MAPS_KEY");
            // The starting map gives the view a control to show while the first lookup or route
            // request is still running.
            MapDisplay = new Map { CredentialsProvider = License, Mode = new RoadMode(), ZoomLevel = 16 };
        }

        /// <summary>
        /// Boundary pins are only useful when the route has at least two state entries; with one
        /// entry there is nothing to split. A null States also counts as no entries.
        /// </summary>
        private bool CanFlag()
        {
            return States != null && States.Count > 1;
        }

        /// <summary>
        /// A view opened with saved directions closes at once. A new route that crosses several
        /// states with no boundary pins asks first; "No" closes, and any other answer starts a new
        /// boundary list instead.
        /// </summary>
        private void CloseRouting(bool isNewOrRefreshed)
        {
            if(!isNewOrRefreshed) Controller.CloseViewForModel(this);
            else if(States != null && States.Count > 1 && !_stateBoundaries.Any())
            {
                // A States list with more than one entry comes only from MapRoute, which also
                // creates the boundary list tested on the previous line.
                MessageBoxHelper.ShowWarning(Helper.GetTextOptionsText(TextBindingName.MapMissingBoundariesTitle),
                                             Helper.GetTextOptionsText(TextBindingName.MapMissingBoundariesText),
                                             MessageBoxButtons.YesNoCancel,
                                             m =>
                                             {
                                                 // Cancel and Yes both land here and reset the
                                                 // boundary list, which leaves the view open.
                                                 if(m.ModelMessageBox.Result == MessageBoxResults.No) Controller.CloseViewForModel(this);
                                                 else SetStateBoundaries();
                                             });
            }
            else Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Resets the map children and the route data before a new drawing. MapLocations does not
        /// call it, so in the location views Directions and States are left as they are.
        /// </summary>
        private void ClearMap()
        {
            // Directions is replaced rather than cleared, so route builders after this always add
            // to an empty collection.
            MapDisplay.Children.Clear();
            Directions = new ObservableCollection<DirectionsViewModel>();
            // A null list here means any boundary click before SetStateBoundaries fails inside
            // AddPointer's catch.
            _stateBoundaries = null;
            // CanFlag treats the null value as no states, so AddPointer ignores clicks until
            // MapRoute builds a new list.
            States = null;
        }

        /// <summary>
        /// Empties one endpoint: its text and its stored point. It runs when a lookup returns
        /// nothing, and at the start of SetLocation.
        /// </summary>
        private void ClearLocations(bool isFrom)
        {
            if(isFrom)
            {
                _fromLocationPt = null;
                // string.Empty rather than null, which GetDirectionUri still rejects through its
                // IsNullOrEmpty check.
                FromLocation = string.Empty;
                return;
            }

            _toLocationPt = null;
            ToLocation = string.Empty;
        }

        /// <summary>
        /// Asks whether the endpoint comes from a yard location or from a customer address. Each
        /// choice opens a lookup view whose close handler fills the field chosen by isFrom.
        /// </summary>
        private void LookupLocationPrompt(bool isFrom)
        {
            var actions = new List<IViewAction>
                          {
                              new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.MapYardAddress), false,
                                                       (a, o) => YardLocationLookup(isFrom)),
                              new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.MapCustomerAddress), false,
                                                       (a, o) => CustomerLocationLookup(isFrom)),
                              new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => { })
                          };

            // The prompt offers the three actions built above; its Cancel action does nothing, so
            // the field keeps its current text.
            MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapLocationSelectionPrompt),
                                  Helper.GetTextOptionsText(TextBindingName.Lookup),
                                  MessageBoxButtons.OK,
                                  MessageBoxImages.Question, null, 15, actions);
        }

        /// <summary>
        /// Opens the yard location lookup through the controller. The result arrives later in the
        /// ViewClosed handler, after the user closes that view.
        /// </summary>
        private void YardLocationLookup(bool isFrom)
        {
            var result = new ViewResultEventSinks();
            // The handler captures isFrom, so each lookup fills the field it was opened for, even
            // if the other prompt was used in between.
            result.ViewClosed += (a, o) => GetLocationClosed(isFrom, o);
            Controller.Action("Dispatch", "YardLocationLookup", null, result);
        }

        private void GetLocationClosed(bool isFrom, ViewResultEventArgs args)
        {
            // A result model of another type, or no model at all, counts as no selection and
            // clears the field.
            var lkup = args.ViewResult.Model as YardLocationLookupViewModel;
            if (lkup == null || lkup.SelectedYardLocation == null)
            {
                ClearLocations(isFrom);
                return;
            }
            // The empty-selection check comes first, so a cancelled lookup with nothing selected
            // still clears the field.
            if(lkup.IsCancel) return;

            // The selection is passed on untyped. SetLocation casts it to
            // YardLocationListDataViewModel and leaves the field empty if the cast fails.
            SetLocation(lkup.SelectedYardLocation, isFrom, true);
        }

        /// <summary>
        /// Opens the customer lookup with the lookup type set to addresses.
        /// GetCustomerLocationClosed receives its result.
        /// </summary>
        private void CustomerLocationLookup(bool isFrom)
        {
            var result = new ViewResultEventSinks();
            result.ViewClosed += (a, o) => GetCustomerLocationClosed(isFrom, o);
            Controller.Action("Customer", "CustomerLookupAddressFilter", new {lookupType = ContactLookupType.Addresses}, result);
        }

        private void GetCustomerLocationClosed(bool isFrom, ViewResultEventArgs args)
        {
            var lkup = args.ViewResult.Model as CustomerLookupViewModel;
            if (lkup == null || lkup.SelectedAddress == null)
            {
                ClearLocations(isFrom);
                return;
            }

            // Customer lookups have no IsCancel check, so any selected address is used however the
            // lookup view was closed.
            SetLocation(lkup.SelectedAddress, isFrom, false);
        }

        /// <summary>
        /// Each asset type is saved through its own service request; any other type is ignored.
        /// </summary>
        private void UpdateLocation(AddressType type, MapAddressDataModel add)
        {
            switch (type)
            {
                case AddressType.Yard:
                    UpdateYard(add);
                    break;
                case AddressType.YardLocation:
                    UpdateYardLocation(add);
                    break;
                case AddressType.Customer:
                    UpdateCustomerLocation(add);
                    break;
                case AddressType.Container:
                    UpdateContainerLocation(add);
                    break;
                default:
                    break;
            }
            
        }

        #region Updates
        /// <summary>
        /// Runs inside the AsyncWorker work step. A null reply from the service call is replaced by
        /// the helper's null-response object, so the completion step can read Success without its
        /// own null check.
        /// </summary>
        private static UpdateYardLocationResponse UpdateYardLocation(UpdateYardLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateYardLocation(request)) as UpdateYardLocationResponse;
            if(response == null) response = ServiceHelper.PopulateNullResponse<UpdateYardLocationResponse>();
            return response;
        }

        private void UpdateYard(MapAddressDataModel add)
        {
            // Nothing is sent without both coordinates. On a failed save, the coordinates are kept
            // in MappedLocation and RestOperationCompleted is cleared.
            if (!add.Latitude.HasValue || !add.Longitude.HasValue) return;

            // The request is keyed by the model's ReferenceId. A successful reply changes nothing
            // in the view, because the new coordinates are already on the model.
            AsyncWorker.Execute(() =>  UpdateYardLocation(new UpdateYardLocationRequest
                                                          {
                                                              YardId = add.ReferenceId,
                                                              Latitude = add.Latitude.Value,
                                                              Longitude = add.Longitude.Value
                                                          }), (response) =>
            {
                if (!response.Success)
                {
                    MappedLocation = new Location((double) add.Latitude.Value, (double) add.Longitude.Value);
                    RestOperationCompleted = false;
                }
            }, this);
        }

        /// <summary>
        /// Uses the same null-response pattern as the other update calls, this time against the
        /// UpdateDispatchLocation service operation.
        /// </summary>
        private static UpdateDispatchLocationResponse UpdateDispatchLocation(UpdateDispatchLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateDispatchLocation(request)) as UpdateDispatchLocationResponse;
            if(response == null) response = ServiceHelper.PopulateNullResponse<UpdateDispatchLocationResponse>();
            return response;
        }

        /// <summary>
        /// Despite its name, this one sends UpdateDispatchLocation keyed by YardLocationId, while
        /// UpdateYard sends UpdateYardLocation keyed by YardId.
        /// </summary>
        private void UpdateYardLocation(MapAddressDataModel add)
        {
            if (!add.Latitude.HasValue || !add.Longitude.HasValue) return;

            AsyncWorker.Execute(() => UpdateDispatchLocation(new UpdateDispatchLocationRequest
                                                             {
                                                                    YardLocationId = add.ReferenceId,
                                                                    Latitude = add.Latitude.Value,
                                                                    Longitude = add.Longitude.Value
                                                             }), (response) =>
            {
                // Failure handling matches the yard save: the coordinates go to MappedLocation and
                // the completion flag is cleared.
                if (!response.Success)
                {
                    MappedLocation = new Location((double) add.Latitude.Value, (double) add.Longitude.Value);
                    RestOperationCompleted = false;
                }
            }, this);
        }

        private static UpdateCustomerLocationResponse UpdateCustomerLocation(UpdateCustomerLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCustomerLocation(request)) as UpdateCustomerLocationResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateCustomerLocationResponse>();
            return response;
        }

        private void UpdateCustomerLocation(MapAddressDataModel add)
        {
            if (!add.Latitude.HasValue || !add.Longitude.HasValue) return;

            // The customer address is saved by the id taken from ReferenceId, the same field the
            // other updates use as their key.
            AsyncWorker.Execute(() => UpdateCustomerLocation(new UpdateCustomerLocationRequest
                                                             {
                                                                 CustomerAddressId = add.ReferenceId,
                                                                 Latitude = add.Latitude.Value,
                                                                 Longitude = add.Longitude.Value
                                                             }), (response) =>
            {
                if (!response.Success)
                {
                    MappedLocation = new Location((double) add.Latitude.Value, (double) add.Longitude.Value);
                    RestOperationCompleted = false;
                }
            }, this);
        }

        private static UpdateContainerLocationResponse UpdateContainerLocation(UpdateContainerLocationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateContainerLocation(request)) as UpdateContainerLocationResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateContainerLocationResponse>();
            return response;
        }

        private void UpdateContainerLocation(MapAddressDataModel add)
        {
            if (!add.Latitude.HasValue || !add.Longitude.HasValue) return;

            // ContainerId comes from ReferenceId, so the container save needs the model to carry
            // the container's own id.
            AsyncWorker.Execute(() => UpdateContainerLocation(new UpdateContainerLocationRequest
                                                              {
                                                                  ContainerId = add.ReferenceId,
                                                                  Latitude = add.Latitude.Value,
                                                                  Longitude = add.Longitude.Value
                                                              }), (response) =>
            {
                if (!response.Success)
                {
                    MappedLocation = new Location((double) add.Latitude.Value, (double) add.Longitude.Value);
                    RestOperationCompleted = false;
                }
            }, this);
        }
        #endregion

        /// <summary>
        /// Only the first request object is updated, since each geocode response here is built for
        /// exactly one location.
        /// </summary>
        private BingResponseExtended UpdateResponse(BingResponseExtended response, Location location)
        {
            response.RequestObjects[0].Latitude = (decimal)location.Latitude;
            response.RequestObjects[0].Longitude = (decimal)location.Longitude;
            // In GetLocationsMultiple, RelatedData and RequestObjects[0] are the same model, so
            // both pairs of writes land on one object. That object is then sent to UpdateLocation.
            response.RelatedData.Latitude = (decimal) location.Latitude;
            response.RelatedData.Longitude = (decimal)location.Longitude;
            return response;
        }

        /// <summary>
        /// Fetches the yard and its stored mapping through the back-office service. On failure only
        /// the service's failure text is shown, and the starting map stays.
        /// </summary>
        private void LoadLocation(Guid yardId)
        {
            AsyncWorker.Execute(() => GetYardWithMapping(new GetYardWithMappingRequest {Id=yardId}), (response) =>
            {
                // SetYardLocation then draws the yard, either from stored coordinates or through a
                // geocode request, depending on what MapHelper decides for that model.
                if (response.Success) SetYardLocation(response.Yard);
                else MessageBoxHelper.ShowError(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Asset types other than these four leave ViewTitle unset.
        /// </summary>
        private void SetTitle()
        {
            switch (_assetType)
            {
                case AddressType.Yard:
                    ViewTitle = Helper.GetTextOptionsText(TextBindingName.TitleAssetDispatch);
                    break;
                case AddressType.YardLocation:
                    ViewTitle = Helper.GetTextOptionsText(TextBindingName.TitleAssetYardLocation);
                    break;
                case AddressType.Customer:
                    ViewTitle = Helper.GetTextOptionsText(TextBindingName.TitleAssetCustomerAddress);
                    break;
                case AddressType.Container:
                    ViewTitle = Helper.GetTextOptionsText(TextBindingName.TitleAssetContainer);
                    break;
            }
        }

        private void SetYardLocation(YardListInformation yard)
        {
            // The yard is copied into a map model that is also the record MapLocation saves later.
            // ReferenceId and MapReferenceId both take the yard Id.
            _currentYardLocation = new MapAddressDataModel
            {
                Type = AddressType.Yard,
                Description = yard.Name,
                ReferenceId = yard.Id,
                MapReferenceId = yard.Id,
                Address1 = yard.Address1,
                Address2 = yard.Address2,
                City = yard.City,
                State = yard.State,
                Zip = yard.Zip,
                Latitude = yard.Latitude,
                Longitude = yard.Longitude,
                IconModel = new IconDataViewModel(AddressType.Yard)
            };

            // MapHelper returns Local, Rest or Unavailable for this model, and MapSingleLocation
            // branches on that value.
            var process = MapHelper.RestServicesNeeded(_currentYardLocation);
            MapSingleLocation(process, _currentYardLocation);
        }

        /// <summary>
        /// Starts a new, empty boundary list. Pins already placed stay on the map, so after a reset
        /// earlier pins no longer count.
        /// </summary>
        private void SetStateBoundaries()
        {
            _stateBoundaries = new List<Pushpin>();
        }

        /// <summary>
        /// The field is cleared first, so a selection of the wrong type leaves it empty.
        /// </summary>
        private void SetLocation(Object location, bool isFrom, bool isYard = false)
        {
            ClearLocations(isFrom);
            var loc = string.Empty;
            var lat = decimal.Zero;
            var lon = decimal.Zero;

            if(isYard)
            {
                var yard = location as YardLocationListDataViewModel;
                if(yard == null) return;
                // The yard is converted to the map address model only so that MapHelper can format
                // it as waypoint text.
                loc = MapHelper.ConvertAddressForBingWayPoint(yard.ConvertToType<YardLocationListDataViewModel, MapAddressDataModel>());
                lat = yard.Latitude;
                lon = yard.Longitude;
            }
            else
            {
                var customer = location as CustomerAddressDataViewModel;
                if(customer == null) return;
                loc = MapHelper.ConvertAddressForBingWayPoint(customer.ConvertToType<CustomerAddressDataViewModel, MapAddressDataModel>());
                lat = customer.Latitude;
                lon = customer.Longitude;
            }

            if(isFrom)
            {
                FromLocation = loc;
                // A stored point is set only when both coordinates are nonzero; otherwise routing
                // uses only the address text.
                if(!lat.Equals(decimal.Zero) && !lon.Equals(decimal.Zero)) _fromLocationPt = new Location((double) lat, (double) lon);
            }
            else
            {
                ToLocation = loc;
                if (!lat.Equals(decimal.Zero) && !lon.Equals(decimal.Zero)) _toLocationPt = new Location((double) lat, (double) lon);
            }
        }

        /// <summary>
        /// Sorts locations into those that need a geocode call and those with stored coordinates.
        /// It geocodes the first group one at a time, then draws both groups together in
        /// MapLocations.
        /// </summary>
        private void GetLocationsMultiple(IEnumerable<MapAddressDataModel> locationQuery)
        {
            try
            {
                // Each geocode reply keeps its source location, so MapLocations can write the new
                // point back to it and save it.
                var responses = new List<BingResponseExtended>();
                var mapLocation = new List<MapAddressDataModel>();
                // Locations are handled in the given order, and the geocoded ones keep that order
                // in responses.
                foreach (var loc in locationQuery)
                {
                    var process = MapHelper.RestServicesNeeded(loc);
                    // A forced refresh turns a stored-coordinate location into a geocoding call.
                    if (_updateExistingLocations && process == MappingAvailability.Local) process = MappingAvailability.Rest;

                    switch (process)
                    {
                        case MappingAvailability.Rest:
                            // Without Address1 the query is empty, and the geocoder gets no
                            // address for that location.
                            var query = string.IsNullOrEmpty(loc.Address1)
                                            ? ""
                                            : loc.Address1 + ", " + loc.City + ", " + loc.State;
                            // GetGeocodeUri escapes the query and shows its own error when
                            // building fails. A null URI then skips only this location.
                            var uri = GetGeocodeUri(query);
                            if (uri != null)
                            {
                                // Geocoding here blocks the caller, one request per location,
                                // before anything is drawn.
                                var firstPassResponse = GetSynchronousResponse(uri);
                                // A failed request skips that location without any message.
                                if (firstPassResponse.Exception == null)
                                {
                                    // The reply stream is read and disposed here, before the next
                                    // location is requested.
                                    using (var st = firstPassResponse.Stream)
                                    {
                                        // A reply that is not valid JSON throws. The catch below
                                        // reports it, and nothing is drawn because MapLocations is
                                        // never reached.
                                        var bingResult = new DataContractJsonSerializer(typeof(BingResponse)).ReadObject(st) as BingResponse;
                                        responses.Add(new BingResponseExtended
                                                      {BingResponse = bingResult, RequestObjects = new List<MapAddressDataModel> {loc}, RelatedData = loc});
                                    }
                                }
                            }
                            break;
                        case MappingAvailability.Local:
                            // These are plotted from their stored coordinates, with no geocode
                            // request and no save.
                            mapLocation.Add(loc);
                            break;
                        case MappingAvailability.Unavailable:
                            // Locations without an address line are skipped silently.
                            if (!string.IsNullOrEmpty(loc.Address1))
                            {
                                // The message includes the address line so the user can tell which
                                // location could not be mapped.
                                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapLocationXUnavailable) + ": " + loc.Address1);
                            }
                            break;
                    }
                }
                // Called once, after every location has been handled, so the map appears only when
                // all lookups are done.
                MapLocations(responses, mapLocation);
            }
            catch(Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle) + ": " + ex.Message );
                return;
            }
        }

        /// <summary>
        /// Builds the Locations geocoding query with the escaped address and the key. A null query
        /// is escaped as an empty string.
        /// </summary>
        private Uri GetGeocodeUri(string locationQuery)
        {
            try
            {
                // Create the Uri
                return new Uri(string.Format("http://dev.virtualearth.net/REST/v1/Locations?q={0}&key={1}", Uri.EscapeDataString(locationQuery ?? string.Empty), License.ApplicationId));
            }
            catch (Exception ex)
            {
                // On failure the error is shown and null is returned; callers treat null as a
                // skipped or invalid request.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle) + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Builds the two-point driving route URI from the two endpoint texts. rpo=Points asks for
        /// the route path that MapRoute draws, and du=mile sets the distance unit. If either field
        /// is empty the result is null, and GetDirections shows its invalid-request message.
        /// </summary>
        private Uri GetDirectionUri()
        {
            if (string.IsNullOrEmpty(FromLocation) || string.IsNullOrEmpty(ToLocation)) return null;

            try
            {
                // Create the Uri
                return new Uri(string.Format("http://dev.virtualearth.net/REST/V1/Routes/Driving?wp.0={0}&wp.1={1}&rpo=Points&du=mile&key={2}", FromLocation, ToLocation, License.ApplicationId));
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle) + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Example: stops with Sequence 2 and 1 become "wp.0=&lt;stop 1&gt;&amp;wp.1=&lt;stop
        /// 2&gt;&amp;rpo=Points&amp;du=mile&amp;key=…".
        /// </summary>
        private Uri GetDirectionUriMultiple(List<MapAddressDataModel> waypoints)
        {
            // An empty list gives null, and GetDirectionsMultiple then shows its invalid-request
            // message.
            if (!waypoints.Any()) return null;
            try
            {
                // Stops are sent in Sequence order, numbered from wp.0, and each stop's
                // Description is used before its address.
                waypoints = waypoints.OrderBy(p => p.Sequence).ToList();
                // The sort made a new list, so the caller's list, which is later passed on as
                // RequestObjects, keeps its original order.
                var waypoint = "";
                for (var i = 0; i < waypoints.Count; i++)
                {
                    var pt = waypoints[i];
                    var loc = string.IsNullOrEmpty(pt.Description) ? MapHelper.ConvertAddressForBingWayPoint(pt) : pt.Description;
                    // Each pair ends with "&", so the fixed tail of the URI can follow straight
                    // on.
                    waypoint += "wp." + i + "=" + loc + "&";
                }

                // Create the Uri
                return new Uri(string.Format("http://dev.virtualearth.net/REST/V1/Routes/Driving?{0}rpo=Points&du=mile&key={1}", waypoint, License.ApplicationId));
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle) + ": " + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Sends the two-point route request. MapRoute draws the route when the reply arrives.
        /// </summary>
        private void GetDirections()
        {
            var uri = GetDirectionUri();
            if (uri != null)
            {
                GetResponse(uri, MapRoute);
                return;
            }
            MessageBoxHelper.Show("Invalid Uri request.");
        }

        private void GetDirectionsMultiple(List<MapAddressDataModel> waypoints)
        {
            var uri = GetDirectionUriMultiple(waypoints);
            if (uri != null)
            {
                // The unsorted waypoint list goes along so MapRouteMultiple can match stops to
                // legs and give them their icons.
                GetResponse(uri, MapRouteMultiple, waypoints);
                return;
            }
            MessageBoxHelper.Show("Invalid Uri request.");
        }

        /// <summary>
        /// Opens the REST reply in the AsyncWorker work step, then parses it and passes it to
        /// callback in the completion step. It is static, so the only view state it reaches is
        /// through the callback, which is bound to the view instance.
        /// </summary>
        private static void GetResponse(Uri uri, Action<BingResponseExtended> callback, List<MapAddressDataModel> waypoints = null)
        {
            AsyncWorker.Execute<RestResponse>(() =>
                                              {
                                                  var response = new RestResponse();
                                                  try
                                                  {
                                                      var wc = new WebClient();
                                                      // The stream is opened on the worker, and it is read
                                                      // and disposed in the completion callback.
                                                      response.Stream = wc.OpenRead(uri);
                                                  }
                                                  catch (Exception ex)
                                                  {
                                                      // The exception is kept on the response rather than
                                                      // thrown, so the completion step decides whether to
                                                      // report it or retry.
                                                      response.Exception = ex;
                                                  }
                                                  return response;
                                              }, (response) =>
            {
                if(response.Exception == null)
                {
                    // RequestObjects carries the waypoints through to the callback so stops can be
                    // matched to legs; it stays null for single requests.
                    var brExt = new BingResponseExtended {RequestObjects = waypoints};
                    // The callback runs inside the using block, after the whole body has been
                    // parsed and before the stream is disposed.
                    using (var s = response.Stream)
                    {
                        var bingResult = new DataContractJsonSerializer(typeof(BingResponse)).ReadObject(s) as BingResponse;
                        brExt.BingResponse = bingResult;
                        callback(brExt);
                    }
                }
                else
                {
                    // Only a failure whose message mentions 404 or "not found" is reported; any
                    // other failure sends the same request again, with no limit on retries.
                    if(response.Exception.Message.Contains("404") || response.Exception.Message.ToLowerInvariant().Contains("not found"))
                    {
                        // The raw exception text is shown and the request is dropped; the callback
                        // is not called.
                        MessageBoxHelper.Show(response.Exception.Message);
                        return;
                    }

                    // Each retry starts a new AsyncWorker request with the same URI, callback and
                    // waypoints.
                    GetResponse(uri, callback, waypoints);
                }
            });
        }

        /// <summary>
        /// Makes the same request as GetResponse, but on the calling thread and without retry. A
        /// failure is returned in Exception instead of being thrown.
        /// </summary>
        private static RestResponse GetSynchronousResponse(Uri uri)
        {
            var response = new RestResponse();
            try
            {
                var wc = new WebClient();
                response.Stream = wc.OpenRead(uri);
            }
            catch (Exception ex)
            {
                response.Exception = ex;
            }
            return response;
        }

        #region Dispatch Mapping
        /// <summary>
        /// Uses the same null-response pattern as the update calls, for the yard-with-mapping read.
        /// </summary>
        private static GetYardWithMappingResponse GetYardWithMapping(GetYardWithMappingRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardWithMapping(request)) as GetYardWithMappingResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetYardWithMappingResponse>();
            return response;
        }

        /// <summary>
        /// Draws the loaded yard. Rest geocodes it and hands the reply to MapLocation, Local plots
        /// its stored coordinates, and Unavailable shows a message without the address.
        /// </summary>
        private void MapSingleLocation(MappingAvailability process, MapAddressDataModel addressData)
        {
            switch (process)
            {
                case MappingAvailability.Rest:
                    var query = string.IsNullOrEmpty(addressData.Address1)
                                    ? ""
                                    : addressData.Address1 + ", " + addressData.City + ", " + addressData.State;
                    var uri = GetGeocodeUri(query);
                    if (uri != null)
                    {
                        // MapLocation runs when the reply arrives and saves the geocoded point
                        // back to the yard.
                        GetResponse(uri, MapLocation);
                        return;
                    }
                    // Reached only when GetGeocodeUri failed, after it has already shown its own
                    // error.
                    MessageBoxHelper.Show("Invalid Uri request.");
                    break;
                case MappingAvailability.Local:
                    MapLocationStatic(addressData);
                    break;
                case MappingAvailability.Unavailable:
                    MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapLocationXUnavailable));
                    break;
            }
        }

        /// <summary>
        /// Plots one stored point at zoom 16 on a new map, using the item's icon when it has one.
        /// </summary>
        private void MapLocationStatic(MapAddressDataModel mapAddressData)
        {
            try
            {
                // With no coordinates nothing is drawn and the current map stays.
                if (mapAddressData == null || !mapAddressData.Latitude.HasValue || !mapAddressData.Longitude.HasValue) return;

                // The old map is cleared only once both coordinates are known to exist.
                ClearMap();
                var myMap = new Map
                                 {
                                     Mode = new RoadMode(),
                                     ZoomLevel = 16,
                                     CredentialsProvider = License
                                 };
                var locs = new LocationCollection();

                var loc = new Location((double)mapAddressData.Latitude.Value, (double)mapAddressData.Longitude.Value);
                UIElement pin1; 
                // Pins with an icon model are drawn as a styled rectangle filled with the icon;
                // otherwise a default pushpin is used. In both cases Tag holds the address line.
                if (mapAddressData.IconModel != null)
                {
                    var icon = mapAddressData.IconModel.Icon;
                    // FindResource throws when the style key is missing, and the catch below turns
                    // that into the error message.
                    pin1 = new Rectangle
                           {
                               Tag = mapAddressData.Address1,
                               ToolTip = mapAddressData.Description,
                               Style = Application.Current.FindResource("MapTruckRectangleStyle") as Style,
                               Fill = icon
                           };
                }
                else pin1 = new Pushpin {Tag = mapAddressData.Address1, ToolTip = mapAddressData.Description};
                
                MapLayer.SetPosition(pin1, loc);
                myMap.Children.Add(pin1);
                locs.Add(loc);

                // A new Map is assigned, not reused, so the bound view swaps to a fresh control.
                MapDisplay = myMap;
                // SetView centres the map on the point, and ZoomLevel is then set to 16,
                // overriding the zoom passed to SetView.
                MapDisplay.SetView(locs[0], 1, 1);
                MapDisplay.ZoomLevel = 16;
            }
            catch (Exception ex)
            {
                // Only the error title is shown; the exception text is not.
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
            }
        }

        /// <summary>
        /// Draws the geocoding results for the current yard, with pins named from a counter that
        /// starts at 1, and saves each result to the yard record.
        /// </summary>
        private void MapLocation(BingResponseExtended rs = null)
        {
            try
            {
                var bres = rs == null ? null : rs.BingResponse;
                if (bres != null && bres.ResourceSets != null && bres.ResourceSets.Length > 0 &&
                    bres.ResourceSets[0].Resources != null && bres.ResourceSets[0].Resources.Length > 0)
                {
                    // The old map is cleared only after the reply is known to hold resources; an
                    // empty reply keeps it and shows the no-locations message.
                    ClearMap();
                    var myMap = new Map
                                     {
                                         Mode = new RoadMode(),
                                         ZoomLevel = 16,
                                         CredentialsProvider = License
                                     };
                    var locs = new LocationCollection();
                    var idx = 1;
                    foreach (var result in bres.ResourceSets[0].Resources)
                    {
                        // Every geocoder result overwrites the yard coordinates and is saved, so
                        // with several results the last one is stored.
                        var item = result as Classes.Location;
                        // Resources that are not location entries are skipped without using up a
                        // pin name.
                        if (item == null) continue;

                        // Coordinates[0] is taken as latitude and Coordinates[1] as longitude, the
                        // order the map Location constructor expects.
                        var loc = new Location(item.Point.Coordinates[0], item.Point.Coordinates[1]);
                        _currentYardLocation.Latitude = (decimal)loc.Latitude;
                        _currentYardLocation.Longitude = (decimal)loc.Longitude;
                        UpdateLocation(AddressType.Yard, _currentYardLocation);
                        var pushpin = new Pushpin
                                      {
                                          Tag = item.Name,
                                          Name = MapHelper.IndexToLetters(idx),
                                          ToolTip = item.Name
                                      };
                        
                        idx++;
                        MapLayer.SetPosition(pushpin, loc);
                        myMap.Children.Add(pushpin);
                        locs.Add(loc);
                    }

                    MapDisplay = myMap;
                    // One point is centred at zoom 16. Several points wait for the first layout
                    // pass, because fitting a view needs the control's real size.
                    if (locs.Count == 1)
                    {
                        MapDisplay.SetView(locs[0], 1, 1);
                        MapDisplay.ZoomLevel = 16;
                    }
                    else
                    {
                        _locations = locs;
                        // MapLayoutUpdated removes itself after one pass, so the fit happens only
                        // once.
                        myMap.LayoutUpdated += MapLayoutUpdated;
                    }
                }
                else MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapNoLocationsFoundError));
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
            }
        }

        /// <summary>
        /// Builds one map from the geocode replies and the stored-coordinate locations. It saves
        /// each geocoded point, adds a toggleable info text at every pin, and fits all points.
        /// </summary>
        private void MapLocations(List<BingResponseExtended> rs, List<MapAddressDataModel> locs = null)
        {
            try
            {
                // A null list of stored locations is treated as empty.
                locs = locs ?? new List<MapAddressDataModel>();
                // No ClearMap here; the new map simply replaces the old one.
                var myMap = new Map
                            {
                                Mode = new RoadMode(),
                                ZoomLevel = 16,
                                CredentialsProvider = License
                            };
                var locs2 = new LocationCollection();
                foreach (var loc in rs)
                {
                    var bres = loc.BingResponse;
                    if (bres != null && bres.ResourceSets != null && bres.ResourceSets.Length > 0 &&
                        bres.ResourceSets[0].Resources != null && bres.ResourceSets[0].Resources.Length > 0)
                    {
                        // Pin letters restart at A for each response.
                        var idx = 1;
                        foreach (var result in bres.ResourceSets[0].Resources)
                        {
                            var item = result as Classes.Location;
                            if (item == null) continue;

                            // When one address returns several results, each one overwrites the
                            // same request object and is saved in turn. The last result's
                            // coordinates stay stored, and every result gets its own pin.
                            var newloc = new Location(item.Point.Coordinates[0], item.Point.Coordinates[1]);
                            
                            // The geocoded point is written into the request object before saving,
                            // so UpdateLocation sends the new coordinates.
                            UpdateResponse(loc, newloc);
                            UpdateLocation(_assetType, loc.RequestObjects[0]);
                            UIElement pin;
                            // The icon comes from the model's IconModel, prepared by LoadIconColor
                            // in the constructor.
                            if (loc.RequestObjects[0].IconModel != null)
                            {
                                var icon = loc.RequestObjects[0].IconModel.Icon;
                                pin = new Rectangle
                                      {
                                          Tag = item.Name,
                                          Name = MapHelper.IndexToLetters(idx),
                                          Style = Application.Current.FindResource("MapTruckRectangleStyle") as Style,
                                          Fill = icon,
                                          ToolTip = loc.RelatedData.Description
                                      };
                            }
                            else
                            {
                                pin = new Pushpin
                                      {
                                          Tag = item.Name,
                                          Name = MapHelper.IndexToLetters(idx),
                                          ToolTip = loc.RelatedData.Description
                                      };
                            }
                            // MapHelper builds this text from the model whose Description also
                            // becomes the pin tooltip, and it is placed at the same point as the
                            // pin.
                            var infoTextBlock = MapHelper.CreateMapInfo(loc.RelatedData);
                            // A click on a pin toggles its info text, matched by the tooltip text.
                            pin.MouseDown += PinMouseDown;

                            idx++;
                            MapLayer.SetPosition(pin, newloc);
                            MapLayer.SetPosition(infoTextBlock, newloc);
                            myMap.Children.Add(pin);
                            myMap.Children.Add(infoTextBlock);
                            locs2.Add(newloc);
                        }
                    }
                    else
                    {
                        // The no-result message shows only when a single location was requested.
                        if (rs.Count == 1) MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapNoLocationsFoundError));
                    }
                }

                // Stored-coordinate locations are drawn after the geocoded ones, and ones missing
                // either coordinate are skipped.
                foreach (var loc in locs)
                {
                    if (!loc.Latitude.HasValue) continue;
                    if (!loc.Longitude.HasValue) continue;

                    var pt = new Location((double) loc.Latitude.Value, (double) loc.Longitude.Value);
                    UIElement pin;
                    if (loc.IconModel != null)
                    {
                        var icon = loc.IconModel.Icon;
                        pin = new Rectangle
                              {
                                  Tag = loc.Address1,
                                  ToolTip = loc.Description,
                                  Style = Application.Current.FindResource("MapTruckRectangleStyle") as Style,
                                  Fill = icon
                              };
                    }
                    else
                    {
                        pin = new Pushpin
                              {
                                  Tag = loc.Address1,
                                  ToolTip = loc.Description
                              };
                    }
                    // Stored-coordinate pins get the same info text and click toggle as geocoded
                    // ones, but no Name.
                    var infoTextBlock = MapHelper.CreateMapInfo(loc);
                    pin.MouseDown += PinMouseDown;
                    MapLayer.SetPosition(pin, pt);
                    MapLayer.SetPosition(infoTextBlock, pt);
                    myMap.Children.Add(pin);
                    myMap.Children.Add(infoTextBlock);
                    locs2.Add(pt);
                }
                
                MapDisplay = myMap;
                // A single point is centred at zoom 16. Zero or several points go to
                // MapLayoutUpdated, which returns at once when there are none.
                if (locs2.Count == 1)
                {
                    MapDisplay.SetView(locs2[0], 1, 1);
                    MapDisplay.ZoomLevel = 16;
                }
                else
                {
                    _locations = locs2;
                    myMap.LayoutUpdated += MapLayoutUpdated;
                }
                // The flag is set after all pins are placed, but save callbacks that fail later
                // can still clear it.
                RestOperationCompleted = true;
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
                RestOperationCompleted = false;
                return;
            }
        }
        #endregion

        /// <summary>
        /// Draws a two-point route reply: the path polyline, start and end pins, and the itinerary
        /// items, with the path stored on item 0. It also splits the mileage per state from the
        /// admin-division warnings.
        /// </summary>
        private void MapRoute(BingResponseExtended rs)
        {
            try
            {
                var bres = rs.BingResponse;
                // Any missing level of the reply, or no resources, skips drawing and shows "No
                // routes found." while the old map stays.
                if (bres != null && bres.ResourceSets != null && bres.ResourceSets.Length > 0 &&
                    bres.ResourceSets[0].Resources != null && bres.ResourceSets[0].Resources.Length > 0)
                {
                    ClearMap();
                    var myMap = new Map
                                     {
                                         Mode = new RoadMode(),
                                         ZoomLevel = 16,
                                         CredentialsProvider = License
                                     };

                    // A new collection gets the handler again, so action states refresh whenever a
                    // state is added.
                    States = new ObservableCollection<RouteStateMileageInformation>();
                    States.CollectionChanged += StateCollectionChanged;
                    // Full state names are matched inside the warning texts, and abbreviations
                    // inside the start location name.
                    var states = EnumSupport.GetEnumForBinding<USTerritoriesandStates>();
                    var abbrStates = EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>();
                    // Only the first route resource and its first leg are used for a two-point
                    // route.
                    var result = bres.ResourceSets[0].Resources[0] as Route;
                    // When the first resource is not a route, the method returns after the map and
                    // States have already been reset.
                    if (result == null) return;

                    // Each path entry is one coordinate array, with latitude first and longitude
                    // second.
                    var linePts = result.RoutePath.Line.Coordinates;
                    var locs = new LocationCollection();

                    for (var i = 0; i < linePts.Length; i++)
                    {
                        // Path points with fewer than two values are dropped.
                        if (linePts[i].Length >= 2) locs.Add(new Location(linePts[i][0], linePts[i][1]));
                    }

                    // Each item's Sequence is its index in this leg. The state mileage code below
                    // uses that number as a position along the route.
                    var leg = result.RouteLegs[0];
                    for (var i = 0; i < leg.ItineraryItems.Length; i++)
                    {
                        var item = leg.ItineraryItems[i];
                        var dir = new DirectionsViewModel
                                  {
                                      Sequence = i,
                                      Directions = item.Instruction.Text,
                                      Distance = (decimal)item.TravelDistance,
                                      DistanceType = result.DistanceUnit.ToLowerInvariant().Contains("mile") ? DistanceType.Mi : DistanceType.Ki,
                                      ManeuverType = item.Instruction.ManeuverType,
                                      Latitude = (decimal)item.ManeuverPoint.Coordinates[0],
                                      Longitude = (decimal)item.ManeuverPoint.Coordinates[1]
                                  };
                        // The whole path is stored once, on item 0, as "lat,lon;" pairs, and
                        // MapSavedDirections reads it back from there.
                        if (i == 0)
                        {
                            var coords = string.Empty;
                            // Example: two path points give "47.6,-122.3;47.7,-122.4;".
                            for (var j = 0; j < locs.Count; j++) coords += locs[j].Latitude + "," + locs[j].Longitude + ";";
                            dir.Coordinates = coords;
                        }
                        Directions.Add(dir);
                    }

                    // Only itinerary items whose warnings hold an "AdminDivisionChange" take part
                    // in the per-state mileage split. A route with none yields a single
                    // start-state entry.
                    var changes = leg.ItineraryItems.Where(itm =>
                        {
                            return itm.Warning != null &&
                                   itm.Warning.ToList().Where(wn => wn.WarningType == "AdminDivisionChange").ToList().Any();
                        }).ToList();
                    // changes is a filtered copy, so this full list is needed to turn each change
                    // item back into its index.
                    var all = leg.ItineraryItems.ToList();
                    foreach (var i in changes)
                    {
                        // indx is the same number the item's DirectionsViewModel received as
                        // Sequence.
                        var indx = all.IndexOf(i);
                        // One item can carry several change warnings, and each one adds its own
                        // entry with the same Sequence.
                        foreach (var stchange in i.Warning.ToList().Where(wn => wn.WarningType == "AdminDivisionChange").ToList())
                        {
                            // The state is matched by the first enum display text contained in the
                            // warning text, so the enum order decides a tie between names that
                            // contain one another.
                            var stState = states.FirstOrDefault(st => stchange.Text.Contains(st.Display));
                            // Warnings whose text names no known state add no entry.
                            if(stState != null)
                            {
                                // Only changes recorded before this item count as already
                                // credited; within one item with several changes, the later ones
                                // see none of the earlier ones of the same item because they share
                                // the same Sequence.
                                var previousStates = States.Where(st => st.Sequence < indx).ToList();
                                decimal previous = 0;
                                if(previousStates.Any())
                                    previous = Directions.Where(d => d.Sequence <= previousStates.Select(st => st.Sequence).Max()).ToList().Sum(d => d.Distance);
                                // Mileage for the state entered at item indx is the running total
                                // through indx minus the total already credited through the last
                                // earlier change. Example: items of 10, 20 and 30 miles with
                                // changes at items 1 and 2 give 30 for the first change and 30 for
                                // the second.
                                var distance = Directions.Where(d => d.Sequence <= indx).ToList().Sum(d => d.Distance) - previous;
                                States.Add(new RouteStateMileageInformation {Id = Guid.NewGuid(), Sequence = indx, State = stState.Value, Mileage = distance});
                            }
                        }
                    }

                    var first = abbrStates.FirstOrDefault(st => leg.StartLocation.Name.Contains(st.Display));
                    // If no abbreviation is found in the start location name, no start entry is
                    // added.
                    if(first != null)
                    {
                        // With no state change the whole leg's distance goes to the start state;
                        // otherwise it gets the distance through the first recorded change.
                        // States.First() is the first change added above, because this entry is
                        // added after the loop.
                        var distance = !(changes.Any()) ? (decimal) leg.TravelDistance : Directions.Where(d => d.Sequence <= States.First().Sequence).ToList().Sum(d => d.Distance);
                        // Its Sequence is one less than the first change's index, or 0 when there
                        // is no change. Example: a first change at item 3 gives the start entry
                        // Sequence 2. AddPointer finds entries by these numbers.
                        States.Add(new RouteStateMileageInformation
                                   {
                                       Id = Guid.NewGuid(),
                                       Sequence = changes.Any() ? all.IndexOf(changes.First()) - 1 : 0,
                                       State = first.Value,
                                       Mileage = distance
                                   });
                    }

                    // The line's MouseDown handler, AddPointer, is what places boundary pins, so
                    // only this route line accepts them.
                    var routeLine = new MapPolyline
                                    {
                                        Stroke = new SolidColorBrush(Colors.Blue),
                                        Locations = locs,
                                        StrokeThickness = 5,
                                        Opacity = 0.7,
                                        ToolTip = Helper.GetTextOptionsText(TextBindingName.MapAddPointer)
                                    };
                    routeLine.MouseDown += AddPointer;
                    // Set current state boundarites after start state 
                    SetStateBoundaries();
                    myMap.Children.Add(routeLine);

                    // The start and end pins sit at the leg's actual start and end points, with
                    // the service's location names as tooltips.
                    var startPin = new Pushpin
                                   {
                                       Name = "Start",
                                       Background = new SolidColorBrush(Colors.Green),
                                       ToolTip = leg.StartLocation.Name
                                   };
                    myMap.Children.Add(startPin);
                    MapLayer.SetPosition(startPin,
                                         new Location(leg.ActualStart.Coordinates[0], leg.ActualStart.Coordinates[1]));
                    var endPin = new Pushpin
                                 {
                                     Name = "End",
                                     Background = new SolidColorBrush(Colors.Red),
                                     ToolTip = leg.EndLocation.Name
                                 };
                    myMap.Children.Add(endPin);
                    MapLayer.SetPosition(endPin, new Location(leg.ActualEnd.Coordinates[0], leg.ActualEnd.Coordinates[1]));

                    // Route, _locations and MapDisplay are set together. The totals are raised
                    // again because they are computed properties that read Route and Directions.
                    Route = result;
                    _locations = locs;
                    MapDisplay = myMap;
                    myMap.LayoutUpdated += MapLayoutUpdated;
                    // Directions is an auto-property that ClearMap replaced, so the view learns of
                    // the new collection only through this notice.
                    NotifyChanged("Directions");
                    NotifyChanged("TotalDistanceDisplay");
                    NotifyChanged("TotalDurationDisplay");
                }
                else MessageBoxHelper.Show("No routes found.");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
                return;
            }
        }

        /// <summary>
        /// Draws a multi-stop route: the path polyline, a stop pin at both ends of each leg, and
        /// the itinerary items of every leg. There is no state mileage and no boundary click here.
        /// </summary>
        private void MapRouteMultiple(BingResponseExtended rs)
        {
            try
            {
                var bres = rs.BingResponse;
                if (bres != null && bres.ResourceSets != null && bres.ResourceSets.Length > 0 &&
                    bres.ResourceSets[0].Resources != null && bres.ResourceSets[0].Resources.Length > 0)
                {
                    ClearMap();
                    var myMap = new Map
                                     {
                                         Mode = new RoadMode(),
                                         ZoomLevel = 16,
                                         CredentialsProvider = License
                                     };

                    var result = bres.ResourceSets[0].Resources[0] as Route;
                    if (result == null) return;

                    // The path is parsed as in MapRoute, but it is not saved onto any direction.
                    var linePts = result.RoutePath.Line.Coordinates;
                    var locs = new LocationCollection();

                    for (var i = 0; i < linePts.Length; i++)
                    {
                        if (linePts[i].Length >= 2) locs.Add(new Location(linePts[i][0], linePts[i][1]));
                    }

                    // Pins are added per leg, so each inner stop gets two pins: the end of one leg
                    // and the start of the next.
                    foreach (var leg in result.RouteLegs)
                    {
                        // Sequence restarts at 0 for each leg, so multi-stop directions repeat
                        // sequence numbers.
                        for (var i = 0; i < leg.ItineraryItems.Length; i++)
                        {
                            var item = leg.ItineraryItems[i];
                            var dir = new DirectionsViewModel
                                      {
                                          Sequence = i,
                                          Directions = item.Instruction.Text,
                                          Distance = (decimal)item.TravelDistance,
                                          DistanceType = result.DistanceUnit.ToLowerInvariant().Contains("mile") ? DistanceType.Mi : DistanceType.Ki,
                                          ManeuverType = item.Instruction.ManeuverType,
                                          Latitude = (decimal)item.ManeuverPoint.Coordinates[0],
                                          Longitude = (decimal)item.ManeuverPoint.Coordinates[1]
                                      };
                            // The items of all legs go into one Directions collection, in leg
                            // order.
                            Directions.Add(dir);
                        }

                        // assoc is the waypoint list passed through GetResponse, in its original
                        // unsorted order.
                        var assoc = rs.RequestObjects;
                        // A stop matches a leg end when both coordinates agree to four decimals,
                        // or when the name distance returns more than 60.
                        var start = assoc.FirstOrDefault(p => Math.Round(p.Latitude.HasValue ? p.Latitude.Value : decimal.Zero, 4) == Math.Round((decimal)leg.ActualStart.Coordinates[0], 4) &&
                                                              Math.Round(p.Longitude.HasValue ? p.Longitude.Value : decimal.Zero, 4) == Math.Round((decimal)leg.ActualStart.Coordinates[1], 4) ||
                                                              MapHelper.LevenshteinDistance(leg.StartLocation.Name, p.Description) > 60);
                        // Example: a stored 41.12351 and a leg value of 41.12348 both round to
                        // 41.1235 and match. A stop with no stored coordinate compares as 0.
                        var end = assoc.FirstOrDefault(p => Math.Round(p.Latitude.HasValue ? p.Latitude.Value : decimal.Zero, 4) == Math.Round((decimal)leg.ActualEnd.Coordinates[0], 4) &&
                                                            Math.Round(p.Longitude.HasValue ? p.Longitude.Value : decimal.Zero, 4) == Math.Round((decimal)leg.ActualEnd.Coordinates[1], 4) ||
                                                            MapHelper.LevenshteinDistance(leg.EndLocation.Name, p.Description) > 60);

                        UIElement startPin;
                        // Matched stops with an icon show it. Unmatched stops, and stops without
                        // an icon, get a light blue pushpin.
                        if(start != null && start.IconModel != null)
                        {
                            var icon = start.IconModel.Icon;
                            startPin = new Rectangle
                                       {
                                           Name = "Stop",
                                           ToolTip = leg.StartLocation.Name,
                                           Style = Application.Current.FindResource("MapTruckRectangleStyle") as Style,
                                           Fill = icon
                                       };
                        }
                        else
                        {
                            startPin = new Pushpin
                                       {
                                           Name = "Stop",
                                           Background = new SolidColorBrush(Colors.LightBlue),
                                           ToolTip = leg.StartLocation.Name
                                       };
                        }
                        myMap.Children.Add(startPin);
                        // The pin is placed at the leg's actual start, not at the matched stop's
                        // stored coordinates.
                        MapLayer.SetPosition(startPin, new Location(leg.ActualStart.Coordinates[0], leg.ActualStart.Coordinates[1]));

                        UIElement endPin;
                        if(end != null && end.IconModel != null)
                        {
                            var icon = end.IconModel.Icon;
                            endPin = new Rectangle
                                     {
                                         Name = "Stop",
                                         ToolTip = leg.EndLocation.Name,
                                         Style = Application.Current.FindResource("MapTruckRectangleStyle") as Style,
                                         Fill = icon
                                     };
                        }
                        else
                        {
                            endPin = new Pushpin
                                     {
                                         Name = "Stop",
                                         Background = new SolidColorBrush(Colors.LightBlue),
                                         ToolTip = leg.EndLocation.Name
                                     };
                        }
                        myMap.Children.Add(endPin);
                        MapLayer.SetPosition(endPin, new Location(leg.ActualEnd.Coordinates[0], leg.ActualEnd.Coordinates[1]));
                    }

                    var routeLine = new MapPolyline
                                    {
                                        Stroke = new SolidColorBrush(Colors.Blue),
                                        Locations = locs,
                                        StrokeThickness = 5,
                                        Opacity = 0.7,
                                        ToolTip = Helper.GetTextOptionsText(TextBindingName.MapAddPointer)
                                    };
                    // No MouseDown handler is attached, so clicks on this line add no boundary
                    // pins.
                    myMap.Children.Add(routeLine);
                    
                    Route = result;
                    _locations = locs;
                    MapDisplay = myMap;
                    myMap.LayoutUpdated += MapLayoutUpdated;
                    NotifyChanged("Directions");
                    NotifyChanged("TotalDistanceDisplay");
                    NotifyChanged("TotalDurationDisplay");
                }
                else MessageBoxHelper.Show("No routes found.");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
                return;
            }
        }

        /// <summary>
        /// Redraws a route from saved directions with no REST call. The path comes from the
        /// coordinate text on the first item, and the pins sit on the first and last maneuver
        /// points.
        /// </summary>
        private void MapSavedDirections(List<DirectionsViewModel> directions)
        {
            // An empty list leaves the starting map from Initialize and a null Directions, and the
            // Go action stays available because the list has no items.
            if (!directions.Any()) return;

            try
            {
                // Sorting by Sequence puts item 0, which holds the path, first, and makes the end
                // pin use the last item.
                directions = directions.OrderBy(d => d.Sequence).ToList();
                ClearMap();
                var myMap = new Map
                {
                    Mode = new RoadMode(),
                    ZoomLevel = 16,
                    CredentialsProvider = License
                };

                // Directions is cleared just before it is replaced, which fires the collection's
                // change events once more.
                Directions.Clear();
                Directions = new ObservableCollection<DirectionsViewModel>(directions);

                var locs = new LocationCollection();

                // Saved coordinates come only from the first direction; points that do not parse
                // are skipped, so a bad entry only shortens the line.
                foreach (var pt in directions.First().Coordinates.TrimEnd(';').Split(';').ToList())
                {
                    // A pair without a comma makes parts[1] throw, and the inner catch drops that
                    // pair like any other parse failure.
                    var parts = pt.Split(',');
                    try
                    {
                        // Invariant culture matches the way coordinates were joined when saved.
                        var lat = decimal.Parse(parts[0], CultureInfo.InvariantCulture);
                        var lon = decimal.Parse(parts[1], CultureInfo.InvariantCulture);
                        locs.Add(new Location((double)lat, (double)lon));
                    }
                    catch (Exception)
                    {
                    }
                }

                var routeLine = new MapPolyline
                                {
                                    Stroke = new SolidColorBrush(Colors.Blue),
                                    Locations = locs,
                                    StrokeThickness = 5,
                                    Opacity = 0.7
                                };
                // The click handler is attached, but States stays null after ClearMap, so CanFlag
                // makes AddPointer return at once.
                routeLine.MouseDown += AddPointer;
                myMap.Children.Add(routeLine);

                var startPin = new Pushpin
                               {
                                   Name = "Start",
                                   Background = new SolidColorBrush(Colors.Green),
                                   ToolTip = FromLocation
                               };
                myMap.Children.Add(startPin);
                // Start and end pins sit on the first and last maneuver points, not on the path
                // ends.
                MapLayer.SetPosition(startPin, new Location((double) directions[0].Latitude, (double) directions[0].Longitude));

                var endPin = new Pushpin
                             {
                                 Name = "End",
                                 Background = new SolidColorBrush(Colors.Red),
                                 ToolTip = ToLocation
                             };
                myMap.Children.Add(endPin);
                MapLayer.SetPosition(endPin, new Location((double)directions[directions.Count - 1].Latitude, (double)directions[directions.Count - 1].Longitude));

                _locations = locs;
                MapDisplay = myMap;
                myMap.LayoutUpdated += MapLayoutUpdated;
                // An empty name raises change notification for every bound property.
                NotifyChanged("");
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle));
            }
        }

        /// <summary>
        /// Handles a click on the route line: it drops a boundary pin there and recomputes the
        /// mileage of the state next to it, measured from the nearest maneuver point.
        /// </summary>
        private void AddPointer(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Boundary pins are taken only when the route crosses more than one state.
                if (MapDisplay == null || !CanFlag()) return;

                // Focus goes to the route line before the click is marked handled, so the map
                // itself does not also react to the click.
                MapDisplay.Children.OfType<MapPolyline>().First().Focus();
                e.Handled = true;
                // The position is taken relative to MapDisplay, the frame that
                // ViewportPointToLocation converts from.
                var p = e.GetPosition(MapDisplay);
                var loc = MapDisplay.ViewportPointToLocation(p);
                var pin = new Pushpin
                                  {
                                      ToolTip = Helper.GetTextOptionsText(TextBindingName.MapBoundaryToolTip),
                                      Background = new SolidColorBrush(Colors.DarkGray),
                                      Location = loc
                                  };
                MapDisplay.Children.Add(pin);
                // The pin is also kept in _stateBoundaries; CloseRouting asks about missing
                // boundaries only while this list is empty.
                _stateBoundaries.Add(pin);

                var pinCoord = new GeoCoordinate(pin.Location.Latitude, pin.Location.Longitude);

                // The maneuver point nearest to the clicked pin is used as an anchor on the route.
                // First() throws on empty Directions, and the outer catch turns that into an error
                // notification.
                var first = Directions
                            .Select(d => new { geo = MapHelper.ConvertGeo(d), d })
                            .OrderBy(d => d.geo.GetDistanceTo(pinCoord)).First();

                if(first == null)
                {
                    Controller.Notification(Helper.GetTextOptionsText(TextBindingName.MapNoStateFoundForPin).Replace("<br>", Environment.NewLine),"","","");
                    return;
                }

                // Example: with the nearest item at Sequence 5, a pin after it edits the state
                // entry at Sequence 4 and counts entries below 4 as earlier. A pin before it edits
                // the entry at 5 and counts entries below 3.
                var nearest = first.d;
                // The metre distance from the pin to the nearest maneuver is converted to the
                // route's own unit, so it can be added to the item distances.
                var nearestDistance = (decimal)MapHelper.ConvertMeters(first.geo.GetDistanceTo(pinCoord), nearest.DistanceType);
                var compareTo = MapHelper.ConvertGeo(Directions.Last());
                // The pin lies after the nearest maneuver when it is closer to the last maneuver
                // than that maneuver is. This picks whether the boundary is credited to the state
                // ending at the previous sequence or at the nearest one.
                var boundaryIsAfter = compareTo.GetDistanceTo(pinCoord) < compareTo.GetDistanceTo(first.geo);
                // Fall back to any state at the nearest sequence or the one before it when the
                // directional match finds none.
                var state = States.FirstOrDefault(st => boundaryIsAfter ? st.Sequence == nearest.Sequence - 1 : st.Sequence == nearest.Sequence) ??
                            States.FirstOrDefault(st => st.Sequence == nearest.Sequence || st.Sequence == nearest.Sequence - 1);

                if(state == null)
                {
                    // Shown when no state entry sits at or just before the nearest maneuver; the
                    // pin stays on the map and in the boundary list.
                    Controller.Notification(Helper.GetTextOptionsText(TextBindingName.MapNoStateFoundForPin).Replace("<br>", Environment.NewLine), "", "", "");
                    return;
                }

                // The cutoff is one sequence further back when the pin lies before the nearest
                // maneuver, so the state being edited is not counted among the earlier ones.
                var previousStates = States.Where(st => st.Sequence < (boundaryIsAfter ? nearest.Sequence - 1 : nearest.Sequence - 2)).ToList();
                decimal previous = 0;
                if (previousStates.Any())
                    previous = Directions.Where(d => d.Sequence <= previousStates.Select(st => st.Sequence).Max()).ToList().Sum(d => d.Distance);

                // After the maneuver, the pin's offset from it is added to the mileage up to it;
                // before the maneuver, that offset is taken away. Example: 40 miles before the
                // nearest item, a pin 2 miles past it and nothing earlier gives 42; a pin 2 miles
                // before it gives 38.
                if(boundaryIsAfter) nearestDistance = nearestDistance + (Directions.Where(d => d.Sequence < nearest.Sequence).ToList().Sum(d => d.Distance) - previous);
                else nearestDistance = Directions.Where(d => d.Sequence < nearest.Sequence).ToList().Sum(d => d.Distance) - nearestDistance - previous;
                // Only the chosen entry is changed; all other entries keep their values.
                state.Mileage = nearestDistance;
                
            }
            catch(Exception ex)
            {
                // Any exception ends in the generic map error notice, and a pin added before the
                // failure stays on the map.
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.MapErrorTitle), "", "", "");
            }
        }

        /// <summary>
        /// One-shot handler that each drawing method hooks on its new map. It fits _locations once
        /// the control has a size, then unhooks itself.
        /// </summary>
        private void MapLayoutUpdated(object sender, EventArgs e)
        {
            // With nothing to fit, the handler still removes itself, so an empty map does not keep
            // re-running it.
            if(!_locations.Any())
            {
                MapDisplay.LayoutUpdated -= MapLayoutUpdated;
                return;
            }
            
            // Fitting happens here because SetView with a location set needs the control's final
            // size; 50 pixels of margin keep pins off the edge.
            MapDisplay.SetView(_locations, new Thickness(50), MapDisplay.Heading);
            MapDisplay.LayoutUpdated -= MapLayoutUpdated;
        }

        /// <summary>
        /// Refreshes every action's state whenever the States collection changes, so the actions
        /// that depend on it are evaluated again.
        /// </summary>
        private void StateCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            InvalidateAllActions();
        }

        /// <summary>
        /// Toggles the info text that belongs to the clicked pin. The click is marked handled, so
        /// parent elements do not also handle it.
        /// </summary>
        private void PinMouseDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // The sender is either the icon rectangle or a pushpin, depending on how the pin was
            // built.
            var rect = sender as Rectangle;
            var pin = sender as Pushpin;
            // Only InfoTextBlock children are candidates; every other map child is ignored.
            var txts = MapDisplay.ChildrenOfType<InfoTextBlock>().ToList();
            TextBlock related = null;
            // Info text is found by tooltip, so two pins with the same description toggle the same
            // text block.
            if (rect != null) related = txts.FirstOrDefault(txt => txt.RelatedTag == rect.ToolTip.ToString());
            else if (pin != null) related = txts.FirstOrDefault(txt => txt.RelatedTag == pin.ToolTip.ToString());

            // Visible becomes Collapsed, and any other value becomes Visible, so a Hidden text is
            // shown on the next click.
            if(related != null) related.Visibility = related.Visibility == Visibility.Visible
                                                          ? Visibility.Collapsed
                                                          : Visibility.Visible;
            // MapDisplay is raised again so the bound map redraws the changed visibility.
            NotifyChanged("MapDisplay");
        }
    }
// ReSharper restore ConvertToAutoProperty
}
