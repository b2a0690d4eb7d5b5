/*
 * Edits one yard location in the back office. The constructor reads the mapping permission,
 * registers the map, refresh-map, save and cancel actions, and starts a chain of asynchronous
 * loads: permitted yards, then zone values, then either the stored location or fresh defaults.
 * Each step starts the next only when it succeeds, so a failure shows an error and leaves later
 * lists empty. Saving maps the view model into a YardLocationInformation, confirming first when
 * the location is marked default and a headquarters already exists. Mapping opens a geolocation
 * view, and when that view closes it either reloads coordinates from the server or copies the
 * chosen point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class EditYardLocationViewModel : StandardViewModel, IViewModelExtended
    {
        /// <summary>
        /// Set once from DispatchHelper.HasMapping in LoadRolePermissions; the two map actions read
        /// it in their can-execute checks, so it must be set before the actions are queried.
        /// </summary>
        private bool _hasMapping;
        /// <summary>
        /// Kept as the opposite of _isDisabled by both the IsActive and IsDisabled setters.
        /// </summary>
        private bool _isActive;
        private bool _isDisabled;
        private decimal _latitude;
        private decimal _longitude;
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        private ObservableCollection<UserDefinedComboListViewModel> _zoneList = new ObservableCollection<UserDefinedComboListViewModel>();
        private IconDataViewModel _iconModel;
        private bool _isDefault;

        /// <summary>
        /// LoadRolePermissions runs first so _hasMapping is ready for the map actions. LoadYardList
        /// only starts asynchronous work, so the actions are added while the yards, zones and
        /// location are still loading.
        /// </summary>
        public EditYardLocationViewModel(Guid id)
        {
            LoadRolePermissions();

            LoadYardList(id);

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.MapLocation), false,
                a => GetLocations(false),
                (a, o) => _hasMapping,
                imageSource: "CODE.Framework-Icon-Globe"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.RefreshMapping), false,
                a => GetLocations(true),
                (a, o) => _hasMapping,
                imageSource: "CODE.Framework-Icon-Globe"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false,
                a => ManageDefaultLocation(),
                imageSource: "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
                a => this.Cancel(),
                imageSource: "CODE.Framework-Icon-ClosePane"));
        }

        public string ActiveDisplay => Helper.GetTextOptionsText(TextBindingName.Active);

        public string InactiveDisplay => Helper.GetTextOptionsText(TextBindingName.NotActive);

        public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.EditYardLocation);

        public string SelectYardDisplay => Helper.GetTextOptionsText(TextBindingName.SelectYard);

        public string DescriptionDisplay => Helper.GetTextOptionsText(TextBindingName.YardLocation);

        public string Address1Display => Helper.GetTextOptionsText(TextBindingName.Address) + " 1";

        public string Address2Display => Helper.GetTextOptionsText(TextBindingName.Address) + " 2";

        public string CityDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text;

        public string StateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text;

        public string ZipDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text;

        /// <summary>
        /// Joins the three labels with single spaces, so labels "City", "State" and "Zip" give
        /// "City State Zip".
        /// </summary>
        public string CityStateZipDisplay => CityDisplay + " " + StateDisplay + " " + ZipDisplay;

        public string CountryDisplay => Helper.GetTextOptionsText(TextBindingName.Country);

        public string PhoneDisplay => Helper.GetTextOptionsText(TextBindingName.Phone);

        public string IsDisabledDisplay => Helper.GetTextOptionsText(TextBindingName.Disabled);

        public string LatitudeDisplay => Helper.GetTextOptionsText(TextBindingName.Latitude);

        public string LongitudeDisplay => Helper.GetTextOptionsText(TextBindingName.Longitude);

        public string IsDefaultDisplay => Helper.GetTextOptionsText(TextBindingName.IsDefault);

        public string LocationNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Location) + " #";

        public string MapLocationDisplay => Helper.GetTextOptionsText(TextBindingName.MapLocation);

        public string GeneralDisplay => Helper.GetTextOptionsText(TextBindingName.General);

        public string ZoneDisplay => Helper.GetTextOptionsText(TextBindingName.Zone);

        public string InternalNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Internal) + " #";

        public bool IsCancel { get; set; }
        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public string Description { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// Writes _isDisabled directly rather than through IsDisabled, and raises change notices
        /// for IsActive and InactiveVisible.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }
        /// <summary>
        /// Visible only while the location is inactive, for example when IsDisabled was loaded as
        /// true.
        /// </summary>
        public Visibility InactiveVisible => !IsActive ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Flips _isActive through the field, so only IsDisabled is announced here; LoadData
        /// assigns IsActive afterwards to announce the active state.
        /// </summary>
        public bool IsDisabled
        {
            get => _isDisabled;
            set
            {
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        public decimal Latitude
        {
            get => _latitude;
            set { _latitude = value; NotifyChanged("Latitude"); }
        }
        public decimal Longitude
        {
            get => _longitude;
            set { _longitude = value; NotifyChanged("Longitude"); }
        }
        /// <summary>
        /// Null means no zone is chosen, which is the value LoadDefaults gives a new location.
        /// </summary>
        public Guid? ZoneUdlvId { get; set; }
        public long YardLocationNumber { get; set; }
        public string InternalYardLocationNumber { get; set; }


        /// <summary>
        /// The loaders clear and fill this same collection in place, and the setter raises no
        /// notice, so bindings follow the collection's own change events.
        /// </summary>
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set
            {
                _yardList = value;
            }
        }
        public ObservableCollection<UserDefinedComboListViewModel> ZoneList
        {
            get { return _zoneList; }
            set
            {
                _zoneList = value;
            }
        }
        /// <summary>
        /// Setting the icon raises IconColor, which reads through IconModel; IconModel stays null
        /// until LoadDefaults or LoadData assigns it.
        /// </summary>
        public IconDataViewModel IconModel
        {
            get { return _iconModel; }
            set
            {
                _iconModel = value;
                NotifyChanged("IconColor");
            }
        }
        public string IconColor => IconModel.IconColor;
        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                NotifyChanged("IsDefault");
            }
        }

        /// <summary>
        /// If the service result is null or not a HasHeadQuarterBeenDefinedResponse, a response
        /// from ServiceHelper.PopulateNullResponse is returned instead. Each service wrapper in
        /// this class follows the same pattern.
        /// </summary>
        private static HasHeadQuarterBeenDefinedResponse HasHeadQuarterBeenDefined(HasHeadQuarterBeenDefinedRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.HasHeadQuarterBeenDefined(request)) as HasHeadQuarterBeenDefinedResponse ?? ServiceHelper.PopulateNullResponse<HasHeadQuarterBeenDefinedResponse>();
        }
        /// <summary>
        /// Save action. The headquarters check runs only when IsDefault is checked. If a
        /// headquarters exists, the user is asked to confirm: Yes keeps IsDefault true and No
        /// clears it, but both branches save, so the prompt never cancels the save. With no
        /// headquarters, the location is saved still marked default.
        /// </summary>
        private void ManageDefaultLocation()
        {
            if (IsDefault)
            {
                AsyncWorker.Execute(
                () => HasHeadQuarterBeenDefined(new HasHeadQuarterBeenDefinedRequest()),
                response =>
                {
                    if (response.HeadquartersExists)
                    {
                        MessageBoxHelper.Show("Are you sure to make this location the Default yard location?", "", MessageBoxButtons.YesNo, MessageBoxImages.Information, r =>
                                                    {
                                                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                        {
                                                            IsDefault = true;
                                                            SaveData();
                                                        }
                                                        else
                                                        {
                                                            IsDefault = false;
                                                            SaveData();
                                                        }
                                                    });
                    }
                    else
                    {
                        SaveData();
                    }
                }, this, ModelStatus.Loading);
            }
            else
            {
                SaveData();
            }
        }

        /// <summary>
        /// Builds a one-item list describing this location for the map view, and opens either the
        /// plain or the refresh map depending on refresh.
        /// </summary>
        private void GetLocations(bool refresh)
        {
            var maps = new List<MapAddressDataModel>();

            // A zero coordinate is sent as null, so the map treats it as unset. For example,
            // Latitude 0 becomes null while 41.5 is passed as 41.5.
            maps.Add(new MapAddressDataModel
            {
                Type = AddressType.YardLocation,
                Description = Description,
                ReferenceId = Id,
                MapReferenceId = Id,
                Address1 = Address1,
                Address2 = Address2,
                City = City,
                State = State,
                Zip = Zip,
                Country = Country,
                Latitude = Latitude.Equals(0) ? null : Latitude,
                Longitude = Longitude.Equals(0) ? null : Longitude,
                IconModel = new IconDataViewModel(AddressType.YardLocation)
            });

            var mappings = maps;

            // When MapHelper reports zero REST services needed for the address, the user is told
            // no re-mapping is needed and no map view opens.
            if (MapHelper.RestServicesNeeded(mappings.First()) == 0)
            {
                Classes.Helpers.MessageBoxHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.LocationDoesNotNeedReMapping));
                return;
            }

            // refresh selects the GeolocationMapRefresh action instead of GeolocationMap. Any
            // result that is not a ViewResult ends the method without attaching a close handler.
            var result =
                (refresh
                        ? Controller.Action("Dispatch", "GeolocationMapRefresh",
                            new { map = mappings })
                        : Controller.Action("Dispatch", "GeolocationMap", new { map = mappings }))
                    .Result as ViewResult;

            if (result == null)
                return;

            // Runs after the map view closes. If the view completed its REST operation, the
            // coordinates are reloaded from the server with LoadLocation and the local copy step
            // is skipped. Otherwise any location picked on the map is cast to decimal and written
            // to Latitude and Longitude, which raise their own notices.
            result.ViewClosed += (a, o) =>
            {
                var model = o.ViewResult.Model as MapViewModel;

                if (model != null && model.RestOperationCompleted)
                {
                    Classes.Helpers.StatusMessageHelper.Show(Classes.Helper.GetTextOptionsText(TextBindingName.MapLocationProcessedSuccessfully));

                    LoadLocation();
                    return;
                }

                if (model != null && model.MappedLocation != null)
                {
                    Latitude = (decimal)model.MappedLocation.Latitude;
                    Longitude = (decimal)model.MappedLocation.Longitude;
                }
            };
        }

        private static GetYardLocationResponse GetYardLocation(GetYardLocationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardLocation(request)) as GetYardLocationResponse ?? ServiceHelper.PopulateNullResponse<GetYardLocationResponse>();
        }
        /// <summary>
        /// Refreshes only Latitude and Longitude from the stored record, so other fields edited but
        /// not yet saved keep their values. A failed request shows the failure information and
        /// changes nothing.
        /// </summary>
        private void LoadLocation()
        {
            AsyncWorker.Execute(
                 () => GetYardLocation(new GetYardLocationRequest { LocationId = Id }),
                response =>
                {
                    if (response.Success)
                    {
                        Latitude = response.Location.Latitude;
                        Longitude = response.Location.Longitude;
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Loading);
        }

        private void LoadRolePermissions()
        {
            _hasMapping = DispatchHelper.HasMapping();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }
        /// <summary>
        /// First link of the load chain. Disabled yards are dropped and duplicate ids keep only
        /// their first entry; for example, yards A, A again and a disabled B leave just A.
        /// LoadComboList follows only on success, so after a failure the zones and location never
        /// load.
        /// </summary>
        private void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(
                () => GetYardsPermission(new GetYardsPermissionRequest()),
                response =>
                {
                    if (response.Success)
                    {
                        // Clearing before refilling keeps the list from collecting stale or
                        // repeated yards.
                        YardList.Clear();

                        var yards = response.Yards
                            .Where(y => !y.IsDisabled)
                            .GroupBy(y => y.Id)
                            .Select(y => y.First());
                        foreach (var yard in yards)
                        {
                            var item = new YardListDataViewModel();

                            Mapper.Map(yard, item);

                            YardList.Add(item);
                        }

                        LoadComboList(id);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Loading);
        }

        private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }
        /// <summary>
        /// Reached only from LoadYardList after the yards load. Each zone value becomes a combo
        /// entry of its Id and CodeValue, appended without clearing ZoneList, and LoadData follows
        /// only on success.
        /// </summary>
        private void LoadComboList(Guid id)
        {
            AsyncWorker.Execute(
                () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest { UserDefined = UserDefinedType.ZoneType }),
                response =>
                {
                    if (response.Success)
                    {
                        foreach (var values in response.UserDefinedListValues)
                        {
                            ZoneList.Add(new UserDefinedComboListViewModel { Id = values.Id, CodeValue = values.CodeValue });
                        }

                        LoadData(id);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Loading);
        }
        /// <summary>
        /// Prepares a new, unsaved location. A fresh Guid becomes its Id, so saving it creates a
        /// separate record, and the yard comes from YardOptions.YardId.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            YardId = YardOptions.YardId;
            Description = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            Phone = string.Empty;
            DateCreated = DateTime.Now;
            // Going through the IsDisabled setter also sets _isActive to true.
            IsDisabled = false;
            Latitude = 0;
            Longitude = 0;
            ZoneUdlvId = null;
            YardLocationNumber = 0;
            InternalYardLocationNumber = string.Empty;
            IconModel = new IconDataViewModel(AddressType.YardLocation);

            // Actions are re-evaluated and every property is announced at once, because the
            // auto-properties assigned above raise no change notices themselves.
            InvalidateAllActions();

            // An empty property name is the WPF convention for all properties changed.
            NotifyChanged(string.Empty);
        }

        private void LoadData(Guid id)
        {
            // Guid.Empty marks a new location and falls through to LoadDefaults; any other id is
            // fetched from the server.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(
                    () => GetYardLocation(new GetYardLocationRequest { LocationId = id }),
                    response =>
                    {
                        if (response.Success)
                        {
                            // Mapper copies the stored location onto this view model. IsActive is
                            // then recomputed from the mapped IsDisabled so both fields and
                            // InactiveVisible agree, and a new icon carries the stored color.
                            Mapper.Map(response.Location, this);
                            IsActive = !IsDisabled;
                            IconModel = new IconDataViewModel(AddressType.YardLocation) { IconColor = response.Location.IconColor };

                            InvalidateAllActions();

                            // Needed because most mapped properties are plain auto-properties that
                            // do not notify the view.
                            NotifyChanged(string.Empty);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this, ModelStatus.Loading);
            }
            else
            {
                LoadDefaults();
            }
        }

        private static SaveYardLocationResponse SaveYardLocation(SaveYardLocationRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveYardLocation(request)) as SaveYardLocationResponse ?? ServiceHelper.PopulateNullResponse<SaveYardLocationResponse>();
        }
        /// <summary>
        /// Copies the current view model into a YardLocationInformation through Mapper, then sends
        /// it to the back office. On success the view for this model closes; on failure the error
        /// is shown and the view stays open, so the user can retry.
        /// </summary>
        private void SaveData()
        {
            var location = new YardLocationInformation();
            Mapper.Map(this, location);

            AsyncWorker.Execute(
                () => SaveYardLocation(new SaveYardLocationRequest { Location = location }),
                response =>
                {
                    if (response.Success)
                    {
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this, ModelStatus.Loading);
        }
    }
}
