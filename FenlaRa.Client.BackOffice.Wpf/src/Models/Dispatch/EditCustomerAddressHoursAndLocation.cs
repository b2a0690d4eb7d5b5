/*
 * Backs a WPF view where a user picks one of a customer's addresses and edits its opening hours
 * and stored map coordinates. The constructor starts one batched AsyncWorker load of the customer,
 * the address list, the zone list, and the hours and map data. Its callback fills the bindable
 * properties and selects the address whose id was requested. Choosing another address copies its
 * fields and reloads hours and map data through LoadAddressData, asking first whether to save
 * while the current address is unsaved. The globe actions open a geolocation view and copy any
 * location picked there back into CustomerMapDirections, and SaveData writes hours and map data
 * through two service calls.
 */
using Microsoft.Maps.MapControl.WPF;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
  public class EditCustomerAddressHoursAndLocation : ViewModel, IViewModelExtended
  {
    /// <summary>
    /// True when DispatchHelper.HasMapping allows mapping; the can-execute lambdas of the three
    /// globe actions read it each time they are evaluated.
    /// </summary>
    private bool _hasMapping;
    /// <summary>
    /// Set by the constructor and cleared at the end of SetMapAddress; while it is set,
    /// SetAddressInformation skips its own extra LoadAddressData call.
    /// </summary>
    private bool _isFirstLoad;
    /// <summary>
    /// Cleared whenever SetAddressInformation applies an address and set only after the
    /// map-direction save succeeds; the SelectedAddress setter prompts to save while it is false.
    /// </summary>
    private bool _currentIsSaved;
    /// <summary>
    /// Backing field for CustomerAddressId; Guid.Empty means no address, and the hours and map
    /// fetchers then return empty data without calling the service.
    /// </summary>
    private Guid _customerAddressId;

    private string _customer;
    private string _customerNumber;
    private string _customerLocation;
    private string _customerAddress1;
    private string _customerAddress2;
    private string _customerCity;
    private string _customerState;
    private string _customerZip;
    private string _cityStateZipDisplay;

    private ObservableCollection<CustomerAddressDataViewModel> _customerAddressList = new ObservableCollection<CustomerAddressDataViewModel>();
    private CustomerAddressDataViewModel _selectedAddress;
    private ObservableCollection<UserDefinedComboListViewModel> _zoneList = new ObservableCollection<UserDefinedComboListViewModel>();

    public EditCustomerAddressHoursAndLocation(Guid addressid, Guid customerId)
    {
      // Assigning the property runs its setter, so a non-empty id already starts LoadAddressData
      // before the full load below; _isFirstLoad is set only after this assignment.
      CustomerAddressId = addressid;
      CustomerId = customerId;
      _isFirstLoad = true;

      // The permission flag is read before the actions are built, although their can-execute
      // lambdas read it again each time they are evaluated.
      LoadRolePermissions();
      LoadCustomerAndAddress(addressid);

      // Each ViewAction takes the localized caption, the execute lambda and an optional
      // can-execute lambda; Save and both closing actions pass null there, while the three globe
      // actions depend on _hasMapping.
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SaveButton), false, (action, o) => {SaveData(); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
      // Display passes false to GetLocations, and the Refresh action below passes true so that the
      // refresh controller action is used instead.
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.MapDisplayButton), false, (action, o) => { GetLocations(false); }, (a, o) => _hasMapping, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.MapRefreshButton), false, (action, o) => { GetLocations(true); }, (a, o) => _hasMapping, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.DirectionsDisplayButton), false, (action, o) => {GetDirections(); }, (a, o) => _hasMapping, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CancelButton), false, (action, o) => { this.Cancel(null); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
      // Close asks the controller to close the view bound to this model, while Cancel above goes
      // through this.Cancel with a null argument.
      Actions.Add(new ViewAction(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Close), false, (action, o) => { Controller.CloseViewForModel(this); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

    }

    /// <summary>
    /// Caption and label properties are localized lookups through GetTextOptionsText, recomputed on
    /// every read.
    /// </summary>
    public string ViewTitle { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.SetAddressHoursAndLocation); } }

    public string MapDirectionsDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.MapDisplay); } }
    public string AddressDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CustomerAddress) + " 1"; } }
    public string LatitudeDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Latitude); } }
    public string LongitudeDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Longitude); } }
    public string GpsDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Set); } }
    public string ZoneDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Zone); } }

    /// <summary>
    /// Address1Display and Address2Display share one localized word and differ only in the appended
    /// " 1" or " 2".
    /// </summary>
    public string Address1Display { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Address) + " 1"; } }
    public string Address2Display { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Address) + " 2"; } }
    /// <summary>
    /// Joins three lookups with ", ", so the texts "City", "State" and "Zip" would give "City,
    /// State, Zip".
    /// </summary>
    public string CityStateZipDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.City) + ", " + FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.State) + ", " + FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PostalCode); } }
    public string CustomerNumberDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Customer) + " #"; } }
    public string CustomerDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Customer); } }
    public string LocationDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Location); } }

    public string DirectionsDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.DirectionsDisplay); } }

    public string HoursOfOperationDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.HoursOfOperation); } }
    public string OpenDaysDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.OpenDays); } }
    public string OpenTimeDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.OpenTime); } }
    public string CloseTimeDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.CloseTime); } }
    public string ClosedForDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.ClosedForLunch); } }
    public string LunchDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Lunch); } }
    /// <summary>
    /// Weekday labels keep the first three characters of each localized name, so "Monday" becomes
    /// "Mon"; a localized name shorter than three characters makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    public string MondayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Monday).Substring(0, 3); } }
    public string TuesdayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Tuesday).Substring(0, 3); } }
    public string WednesdayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Wednesday).Substring(0, 3); } }
    public string ThursdayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Thursday).Substring(0, 3); } }
    public string FridayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Friday).Substring(0, 3); } }
    public string SaturdayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Saturday).Substring(0, 3); } }
    public string SundayDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Sunday).Substring(0, 3); } }

    /// <summary>
    /// Replaced as a whole by SetHours on every load; SaveData maps it back into the service
    /// contract.
    /// </summary>
    public CustomerAddressHoursDataModel CustomerHours { get; set; }
    /// <summary>
    /// Replaced as a whole by SetMapAddress on every load; GetLocations reads it and writes any
    /// latitude and longitude picked on the map back into it.
    /// </summary>
    public CustomerAddressMapDirectionsDataModel CustomerMapDirections { get; set; }

    public bool IsCancel { get; set; }

    public Guid CustomerId { get; set; }

    public Guid CustomerAddressId
    {
      get { return _customerAddressId; }
      // A non-empty id starts LoadAddressData for that address and then raises the change
      // notification; Guid.Empty is stored, but it neither loads nor notifies.
      set
      {
        _customerAddressId = value; 
        if(value == Guid.Empty)
          return;

        LoadAddressData();

        NotifyChanged("CustomerAddressId");
      }
    }
    public String Customer
    {
      get { return _customer; }
      set
      {
        _customer = value;
        NotifyChanged("Customer");
      }
    }
    public String CustomerNumber
    {
      get { return _customerNumber; }
      set
      {
        _customerNumber = value;
        NotifyChanged("CustomerNumber");
      }
    }
    public String CustomerLocation
    {
      get { return _customerLocation; }
      set
      {
        _customerLocation = value;
        NotifyChanged("CustomerLocation");
      }
    }
    public string CustomerAddress1
    {
      get { return _customerAddress1; }
      set
      {
        _customerAddress1 = value;
        NotifyChanged("CustomerAddress1");
      }
    }
    public string CustomerAddress2
    {
      get { return _customerAddress2; }
      set
      {
        _customerAddress2 = value;
        NotifyChanged("CustomerAddress2");
      }
    }
    public string CustomerCity
    {
      get { return _customerCity; }
      set
      {
        _customerCity = value;
        NotifyChanged("CustomerCity");
        // Also raises the combined display property, so a binding to CustomerCityStateZipDisplay
        // refreshes when any of its three parts changes.
        NotifyChanged("CustomerCityStateZipDisplay");
      }
    }
    public string CustomerState
    {
      get { return _customerState; }
      set
      {
        _customerState = value;
        NotifyChanged("CustomerState");
        NotifyChanged("CustomerCityStateZipDisplay");
      }
    }
    public string CustomerZip
    {
      get { return _customerZip; }
      set
      {
        _customerZip = value;
        NotifyChanged("CustomerZip");
        NotifyChanged("CustomerCityStateZipDisplay");
      }
    }
    public string CustomerCityStateZipDisplay
    {
      // Joins the parts with single spaces, so "Springfield", "IL" and "62701" give "Springfield
      // IL 62701"; a null part leaves an empty slot between the spaces.
      get { return CustomerCity + " " + CustomerState + " " + CustomerZip; }
      set { _cityStateZipDisplay = value; }
    }

    public CustomerAddressDataViewModel SelectedAddress
    {
      get { return _selectedAddress; }
      set
      {
        // Null is ignored, so clearing the binding keeps the previous selection.
        if (value == null)
          return;

        // Id is nullable, so an address without an id also counts as different here. When
        // switching away from an unsaved address, the field stays as it was and the setter returns
        // at once; only a Yes answer saves and then applies the new address, while No or Cancel
        // keep the old selection.
        if(value.Id  != CustomerAddressId && !_currentIsSaved)
        {
          MessageBoxHelper.ShowWarning(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.WantToSaveChanges), FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.NotSaved), MessageBoxButtons.YesNoCancel, m => {
            if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
            {
              // SaveData only starts the asynchronous saves, so the new address is applied before
              // their results arrive.
              SaveData();
              _selectedAddress = value;
              SetAddressInformation();
            }
          });

          return;
        }
        
        // Reached for the same address or when the current one is already saved, so the address is
        // applied without a prompt.
        _selectedAddress = value;
        SetAddressInformation();
      }
    }

    /// <summary>
    /// SetCustomerAddressCollection refills this instance in place; replacing the collection
    /// through the setter raises no change notification.
    /// </summary>
    public ObservableCollection<CustomerAddressDataViewModel> CustomerAddressList
    {
      get
      { return _customerAddressList; }
      set
      {
        _customerAddressList = value;
      }
    }
    /// <summary>
    /// Filled by LoadComboListData from the zone-type user-defined list values.
    /// </summary>
    public ObservableCollection<UserDefinedComboListViewModel> ZoneList
    {
      get
      {
        return _zoneList;
      }
      set { _zoneList = value; }
    }

    /// <summary>
    /// Copies the selected address into the editable fields and loads its hours and map data.
    /// </summary>
    private void SetAddressInformation()
    {
      if (SelectedAddress == null || !_selectedAddress.Id.HasValue)
        return;

      // Each newly applied address starts as unsaved until the map-direction save in SaveData
      // succeeds.
      _currentIsSaved = false;

      if (!_selectedAddress.Id.HasValue)
        return;

      // This assignment goes through the CustomerAddressId setter, which itself starts
      // LoadAddressData for a non-empty id.
      CustomerAddressId = _selectedAddress.Id.Value;
      CustomerLocation = _selectedAddress.AddressType;
      CustomerAddress1 = _selectedAddress.Address1;
      CustomerAddress2 = _selectedAddress.Address2;
      CustomerCity = _selectedAddress.City;
      CustomerState = _selectedAddress.State;
      CustomerZip = _selectedAddress.Zip;

      // Once the first load has finished, a second LoadAddressData call follows the one the setter
      // started above.
      if(!_isFirstLoad)
        LoadAddressData();

      // Raised last, so the selection notification comes after all the updated fields.
      NotifyChanged("SelectedAddress");
    }
    private void LoadRolePermissions()
    {
      // Evaluated once at construction, so later permission changes are not seen by this model.
      _hasMapping = DispatchHelper.HasMapping();
    }

    /// <summary>
    /// Opens the geolocation map for the current address; refresh selects the GeolocationMapRefresh
    /// action instead of GeolocationMap. CustomerMapDirections must already be set by
    /// SetMapAddress, because the list initializer reads its members.
    /// </summary>
    private void GetLocations(bool refresh)
    {
      // load up cust address as location

      List<MapAddressDataModel> addresses = new List<MapAddressDataModel>
      {
        new MapAddressDataModel
        {
          // ReferenceId and MapReferenceId both carry the address id; a stored latitude or
          // longitude equal to 0.0 is passed as null, so zero is treated as no coordinate.
          Type = AddressType.Customer, 
          Description = string.Empty, 
          ReferenceId = CustomerAddressId, 
          MapReferenceId = CustomerAddressId, 
          Address1 = CustomerMapDirections.Address1, 
          Address2 = CustomerMapDirections.Address2, 
          City = CustomerMapDirections.City,
          State = CustomerMapDirections.State,
          Zip = CustomerMapDirections.Zip, 
          Country = CustomerMapDirections.Country,
          Latitude = CustomerMapDirections.Latitude.Equals(0.0M) ? null : CustomerMapDirections.Latitude,
          Longitude = CustomerMapDirections.Longitude.Equals(0.0M) ? null : CustomerMapDirections.Longitude,
          IconModel = new IconDataViewModel(AddressType.Customer)
        }
      };

      var coordinates = addresses;

      // When the helper reports Unavailable, the user gets a warning and no map window opens.
      if (
        MapHelper.RestServicesNeeded(coordinates.First()) == MappingAvailability.Unavailable)
      {
        MessageBoxHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.NeedAddressToDisplayMap), "", MessageBoxButtons.OK, MessageBoxImages.Warning);
        return;
      }

      // Controller.Action returns an action result; only a ViewResult gets a close handler, and
      // any other result ends the method with nothing more done.
      var returnValue = refresh ? Controller.Action("Dispatch", "GeolocationMapRefresh", new BindingModel<List<MapAddressDataModel>>(coordinates)) : Controller.Action("Dispatch", "GeolocationMap", new BindingModel<List<MapAddressDataModel>>(coordinates));
      var viewResult = returnValue.Result as ViewResult;

      if (viewResult == null)
        return;

      // Runs when the map view closes. A completed REST operation shows a status message, and a
      // mapped location overwrites the coordinates in CustomerMapDirections after a cast to
      // decimal. Nothing is saved here; the new coordinates reach the service only through a later
      // SaveData.
      viewResult.ViewClosed += (a, o) =>
      {
        var mapViewModel = o.ViewResult.Model as MapViewModel;

        if (mapViewModel != null && mapViewModel.RestOperationCompleted)
        {
          StatusMessageHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PositionAddedToMap));
        }

        if(mapViewModel != null && mapViewModel.MappedLocation != null)
        {
          CustomerMapDirections.Latitude = (decimal)mapViewModel.MappedLocation.Latitude;
          CustomerMapDirections.Longitude = (decimal)mapViewModel.MappedLocation.Longitude;
        }
      };
    }
    private void GetDirections()
    {

    }

    private void LoadCustomerAndAddress(Guid addressid)
    {
      // AsyncWorker.Execute runs the five request lambdas and then hands their five responses, in
      // the same order, to the final lambda; the request ids come from the state the constructor
      // set.
      AsyncWorker.Execute(
      //Method 1 - Get Customer Information
      () => GetCustomerListInformation(new GetCustomerListInformationRequest
      {
        Id = CustomerId,
        IsActiveOnly = true
      }),
      //Method 2 - Get Customer Location Information
      () => GetCustomerAddresses(new GetCustomerAddressesRequest
      {
        CustomerId = CustomerId,
        IncludeDefault = false
      }),
      //Method 3 - Get User Defined - Zones
      () => GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
      {
        UserDefined = UserDefinedType.ZoneType
      }),
      //Method 4 - Get Customer Address Hours
      () => GetCustomerAddressHours(new GetCustomerAddressHoursRequest
      {
        CustomerAddressId = addressid
      }),
      //Method 5 - Get Customer Address Map
      () => GetCustomerAddressMapDirection(new GetCustomerAddressMapDirectionRequest
      {
        CustomerAddressId = addressid
      }),
      (r1, r2, r3, r4, r5) =>
      {
        // Failures of the customer, address list and zone requests only show a status message, and
        // the affected properties keep their previous values.
        if (r1.Success)
          SetCustomerInformation(r1.Customer);
        else
          StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Failure);
        // Update the List view model from Service response (for Step 2)
        if (r2.Success)
          SetCustomerAddressCollection(r2.Addresses);
        else
          StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Failure);

        if (r3.Success)
          LoadComboListData(r3.UserDefinedListValues);
        else
          StatusMessageHelper.Show(r3.FailureInformation, ApplicationStatus.Failure);

        // A failed hours fetch is replaced by empty hours stamped with the current
        // CustomerAddressId, so SetHours runs on both branches.
        if (r4.Success)
          SetHours(r4.Hours);
        else
        {
          var emptyHours = new CustomerAddressHoursInformation();
          Mapper.Map(new CustomerAddressHoursDataModel { CustomerAddressId = CustomerAddressId }, emptyHours);
          SetHours(emptyHours);
        }

        // Map data falls back the same way; SetMapAddress runs last, and its blanket notification
        // also covers the hours set just above.
        if (r5.Success)
          SetMapAddress(r5.MapDirection);
        else
          SetMapAddress(new CustomerAddressMapDirectionsInformation { CustomerAddressId = CustomerAddressId });
      });
    }
    /// <summary>
    /// Reloads only the hours and map data for the current CustomerAddressId, with the same empty
    /// fallbacks as the full load; its completion also clears _isFirstLoad through SetMapAddress.
    /// </summary>
    private void LoadAddressData()
    {
      AsyncWorker.Execute(
      //Method 4 - Get Customer Address Hours
      () => GetCustomerAddressHours(new GetCustomerAddressHoursRequest
      {
        CustomerAddressId = CustomerAddressId
      }),
      //Method 5 - Get Customer Address Map
      () => GetCustomerAddressMapDirection(new GetCustomerAddressMapDirectionRequest
      {
        CustomerAddressId = CustomerAddressId
      }),
      (r1, r2) =>
      {
        if (r1.Success)
          SetHours(r1.Hours);
        else
        {
          var emptyHours = new CustomerAddressHoursInformation();
          Mapper.Map(new CustomerAddressHoursDataModel { CustomerAddressId = CustomerAddressId }, emptyHours);
          SetHours(emptyHours);
        }


        if (r2.Success)
          SetMapAddress(r2.MapDirection);
        else
          SetMapAddress(new CustomerAddressMapDirectionsInformation { CustomerAddressId = CustomerAddressId });
      });

    }

    /// <summary>
    /// Each fetcher calls IBackOfficeService through ServiceHelper; a result that is null or not of
    /// the expected response type is replaced by ServiceHelper.PopulateNullResponse.
    /// </summary>
    private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
    }
    private static GetCustomerAddressesResponse GetCustomerAddresses(GetCustomerAddressesRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request)) as GetCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();
    }
    private static GetCustomerAddressHoursResponse GetCustomerAddressHours(GetCustomerAddressHoursRequest request)
    {
      // Guid.Empty short-circuits to a successful response with blank hours and no service call.
      if (request.CustomerAddressId != Guid.Empty)
      {
        return new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetCustomerAddressHours(request)) as GetCustomerAddressHoursResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressHoursResponse>();
      }
      else
      {
        return new GetCustomerAddressHoursResponse
        {
          Hours = new CustomerAddressHoursInformation(),
          Success = true
        };
      }
    }
    private static GetCustomerAddressMapDirectionResponse GetCustomerAddressMapDirection(GetCustomerAddressMapDirectionRequest request)
    {
      // Uses the same empty-id shortcut as GetCustomerAddressHours and returns blank map data
      // marked successful.
      if (request.CustomerAddressId != Guid.Empty)
      {
        return new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetCustomerAddressMapDirection(request)) as GetCustomerAddressMapDirectionResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressMapDirectionResponse>();
      }
      else
      {
        return new GetCustomerAddressMapDirectionResponse
        {
          MapDirection = new CustomerAddressMapDirectionsInformation(),
          Success = true
        };
      }
    }
    private static GetUserDefinedListValuesQuickInformationResponse GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetUserDefinedListValuesQuickInformation(request)) as GetUserDefinedListValuesQuickInformationResponse ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
    }

    /// <summary>
    /// Rebuilds the address list: entries with a duplicate Id keep only the first, an Id of
    /// Guid.Empty becomes null, and the result is sorted by Address1. For the input ids A, A, B the
    /// list holds two entries.
    /// </summary>
    private void SetCustomerAddressCollection(IEnumerable<CustomerAddressInformation> locations)
    {
      CustomerAddressList.Clear();

      foreach (var loc in locations.GroupBy(itm => itm.Id).Select(itm => itm.First()))
      {
        var customerAddress = new CustomerAddressDataViewModel();
        Mapper.Map(loc, customerAddress);
        // An entry whose Id ends up null is still listed, but SetAddressInformation ignores it
        // when it is chosen.
        customerAddress.Id = (customerAddress.Id != Guid.Empty) ? customerAddress.Id : null;
        CustomerAddressList.Add(customerAddress);
      }

      // Sorts by copying the entries out and refilling the same instance, so bindings to
      // CustomerAddressList stay attached; a null Address1 sorts first.
      var sortedAddresses = CustomerAddressList.OrderBy(cust => cust.Address1).ToList();
      CustomerAddressList.Clear();
      foreach (var sortedAddress in sortedAddresses)
        CustomerAddressList.Add(sortedAddress);
      // Selecting through the property runs SetAddressInformation. The matching entry has the
      // current id, so no save prompt appears, and a missing match gives null, which the setter
      // ignores.
      SelectedAddress = CustomerAddressList.FirstOrDefault(cust => cust.Id == CustomerAddressId);
    }
    private void SetCustomerInformation(CustomerListInformation customer)
    {
      // Company is used when present; otherwise first and last name are joined with a space, so an
      // empty Company with "A" and "B" gives "A B".
      Customer = String.IsNullOrEmpty(customer.Company) ? customer.FirstName + " " + customer.LastName : customer.Company;
      CustomerNumber = customer.CustomerNumber;
    }
    /// <summary>
    /// Appends to ZoneList without clearing it; in this code only the constructor's load calls it.
    /// </summary>
    private void LoadComboListData(IEnumerable<UserDefinedListValueQuickInformation> values)
    {
      foreach (var value in values)
      {
        ZoneList.Add(new UserDefinedComboListViewModel
        {
          Id = value.Id,
          CodeValue = value.CodeValue
        });
      }

    }
    /// <summary>
    /// Maps the contract hours into a fresh model and derives the seven open flags from
    /// OpenDaysFlag positions 0 to 6, Monday through Sunday; only a value equal to 1 counts as
    /// open. OpenDaysFlag needs at least seven entries, or indexing past its end throws.
    /// </summary>
    private void SetHours(CustomerAddressHoursInformation hours)
    {
      CustomerHours = new CustomerAddressHoursDataModel();
      Mapper.Map(hours, CustomerHours);
      CustomerHours.MondayIsOpen = CustomerHours.OpenDaysFlag[0] == 1 ? true : false;
      CustomerHours.TuesdayIsOpen = CustomerHours.OpenDaysFlag[1] == 1 ? true : false;
      CustomerHours.WednesdayIsOpen = CustomerHours.OpenDaysFlag[2] == 1 ? true : false;
      CustomerHours.ThursdayIsOpen = CustomerHours.OpenDaysFlag[3] == 1 ? true : false;
      CustomerHours.FridayIsOpen = CustomerHours.OpenDaysFlag[4] == 1 ? true : false;
      CustomerHours.SaturdayIsOpen = CustomerHours.OpenDaysFlag[5] == 1 ? true : false;
      CustomerHours.SundayIsOpen = CustomerHours.OpenDaysFlag[6] == 1 ? true : false;
    }
    private void SetMapAddress(CustomerAddressMapDirectionsInformation mapdirections)
    {
      // A new model is built on each call instead of updating the old one, and the icon model is
      // set after mapping so that it carries the contract's IconColor.
      CustomerMapDirections = new CustomerAddressMapDirectionsDataModel();
      Mapper.Map(mapdirections, CustomerMapDirections);
      CustomerMapDirections.IconModel = new IconDataViewModel(AddressType.Customer)
      {
        IconColor = mapdirections.IconColor
      };
      // An empty property name tells WPF bindings that every property changed, which refreshes
      // CustomerHours and CustomerMapDirections, since neither raises a notification of its own.
      NotifyChanged("");
      // The first completed load clears the flag, so later address switches trigger the extra
      // LoadAddressData in SetAddressInformation.
      _isFirstLoad = false;
    }

    /// <summary>
    /// Copies the current models into fresh contract objects stamped with CustomerAddressId, then
    /// saves hours and map data in one AsyncWorker batch.
    /// </summary>
    private void SaveData()
    {
      CustomerAddressHoursInformation hours = new CustomerAddressHoursInformation();
      CustomerAddressMapDirectionsInformation mapdirection = new CustomerAddressMapDirectionsInformation();

      Mapper.Map(CustomerHours, hours);
      Mapper.Map(CustomerMapDirections, mapdirection);

      hours.CustomerAddressId = CustomerAddressId;
      mapdirection.CustomerAddressId = CustomerAddressId;

      AsyncWorker.Execute(
        //Method 1 - Save Hours    
        () => SaveCustomerAddressHours(new SaveCustomerAddressHoursRequest
        {
          Hours = hours
        }),
      //Method 2 - Save Mappings
      () => SaveCustomerAddressMapDirection(new SaveCustomerAddressMapDirectionRequest
      {
        MapDirection = mapdirection
      }),
     (r1, r2) =>
      {
        // Each save reports separately, so when both succeed the Saved message is shown twice.
        if (r1.Success)
        {
          StatusMessageHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Saved));
        }
        else
        {
          StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Failure);
        }

        // Only the map-direction result sets _currentIsSaved; a failed hours save together with a
        // successful map save still marks the address as saved.
        if (r2.Success)
        {
          StatusMessageHelper.Show(FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.Saved));
          _currentIsSaved = true;
        }
        else
          StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Failure);
      });
    }
    /// <summary>
    /// Both save wrappers follow the same ServiceHelper pattern as the fetchers, and
    /// PopulateNullResponse replaces a null or mistyped result.
    /// </summary>
    private static SaveCustomerAddressHoursResponse SaveCustomerAddressHours(SaveCustomerAddressHoursRequest request)
    {
      // Call the service method to save the customer address hours
      return new ServiceHelper().Call<FenlaRa.Service.Contracts.BackOffice.IBackOfficeService>(service => service.SaveCustomerAddressHours(request)) as SaveCustomerAddressHoursResponse ?? ServiceHelper.PopulateNullResponse<SaveCustomerAddressHoursResponse>();
    }
    private static SaveCustomerAddressMapDirectionResponse SaveCustomerAddressMapDirection(SaveCustomerAddressMapDirectionRequest request)
    {
      // Call the service method to save the customer address map directions
      return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCustomerAddressMapDirection(request)) as SaveCustomerAddressMapDirectionResponse ?? ServiceHelper.PopulateNullResponse<SaveCustomerAddressMapDirectionResponse>();
    }

  }
}
