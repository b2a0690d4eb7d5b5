/*
 * Drives a WPF back-office screen that creates or edits one dispatch container and assigns it a
 * location, either from a yard lookup or from a customer address lookup. The constructor first
 * fills defaults, optionally pre-filling the location from a supplied location id through a
 * blocking service call. It then starts an asynchronous chain: yard permissions, then container
 * types, yard locations and customer addresses, and finally the container record itself.
 * CanEditLocation and LocationId together gate the toolbar actions, and each of their setters
 * re-evaluates those actions. Saving validates the yard and type, maps the model into a service
 * contract, and closes the view on success. Closing the view clears the service-side session.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Windows;

  using CODE.Framework.Core.Utilities;
  using CODE.Framework.Services.Client;
  using CODE.Framework.Wpf.Mvvm;

  using FenlaRa.Client.BackOffice.Wpf.Classes;
  using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
  using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
  using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
  using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
  using FenlaRa.Client.BackOffice.Wpf.Models.Report;
  using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
  using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
  using FenlaRa.Client.BackOffice.Wpf.Models.User;
  using FenlaRa.Service.Contracts.BackOffice;
  using FenlaRa.Service.Contracts.Security;

  using BackOfficeServices = FenlaRa.Service.Contracts.BackOffice;
  using TextOptions = FenlaRa.Client.BackOffice.Wpf.TextOptions;
  using CustomerAddressDataViewModel = FenlaRa.Client.BackOffice.Wpf.Models.Shared.CustomerAddressDataViewModel;

  #endregion
  public class EditDispatchContainerViewModel : IdentifiableViewModel, IViewModelExtended
  {
    #region Constructor

    /// <summary>
    /// The call order matters: LoadRolePermissions sets _hasMapping before the map actions'
    /// predicates can read it. LoadDefaults runs before LoadYardList, so any values LoadData maps
    /// in later overwrite the defaults. The action lambdas read the instance's current state each
    /// time they are evaluated.
    /// </summary>
    public EditDispatchContainerViewModel(Guid id, Guid? locationId = null)
    {
      this.LoadRolePermissions();
      this.LoadDefaults(locationId);
      this.LoadYardList(id);

      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Print), false, (action, o) => this.Print(), brushResourceKey: "CODE.Framework-Icon-Print"));

      // Edit is enabled only while the location is locked (CanEditLocation false), which happens
      // after a lookup or a pre-filled location. Confirming it unlocks the fields without clearing
      // them.
      Actions.Add(new ViewAction(
        Helper.GetTextOptionsText(TextBindingName.Edit),
        false,
        (action, o) => this.EditLocation(),
        (action, o) => { return !this.CanEditLocation; },
        brushResourceKey: "CODE.Framework-Icon-Edit"));
 // Clear is enabled whenever a location id is set; the LocationId setter re-evaluates this
 // predicate.
 Actions.Add(
        new ViewAction(
          Helper.GetTextOptionsText(TextBindingName.Clear),
          false,
          (action, o) => this.ClearLocation(),
          (action, o) => { return this.LocationId != Guid.Empty; },
          brushResourceKey: "CODE.Framework-Icon-Remove"));
        
      // Both map actions need the mapping permission and a locked location. The argument picks the
      // map view: false opens the plain map, true opens the refresh variant.
      Actions.Add(new ViewAction(
        Helper.GetTextOptionsText(TextBindingName.MapCurrentLocation),
        false,
        (action, o) => this.GetLocations(false),
        (action, o) => { return this._hasMapping && !this.CanEditLocation; },
        brushResourceKey: "CODE.Framework-Icon-Globe"));

      Actions.Add(new ViewAction(
        Helper.GetTextOptionsText(TextBindingName.RefreshMapCurrentLocation),
        false,
        (action, o) => this.GetLocations(true),
        (action, o) => { return this._hasMapping && !this.CanEditLocation; },
        brushResourceKey: "CODE.Framework-Icon-Globe"));

      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SaveAction), false, (action, o) => this.PreSave(), brushResourceKey: "CODE.Framework-Icon-Save"));

      Actions.Add(new ViewAction(
        Helper.GetTextOptionsText(TextBindingName.Cancel),
        false,
        (action, o) => this.Cancel(),
        brushResourceKey: "CODE.Framework-Icon-ClosePane"));

      // These two lookup commands are exposed as properties for the view to bind, rather than
      // added to Actions, and have no can-execute predicate.
      this.YardLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectYardLocation), false, (action, o) => YardLocationLookup());
      this.CustomerLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectCustomerLocation), false, (action, o) => CustomerLocationLookup());

      // On close, the current session is run through SessionHelper.ProcessSession with its own
      // item ids, wrapped in a save-request object, and handed to PostServiceClearSession together
      // with the session's model and session ids.
      this.Closed += (sender, args) =>
          {
            BackOfficeServices.SaveDispatchContainerRequest request = new BackOfficeServices.SaveDispatchContainerRequest
            {
              CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
            };

            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
          };
    }
    #endregion

    #region Public Properties

    /// <summary>
    /// These display properties read localized label text on every get and never raise change
    /// notifications; they only change if the text list itself changes.
    /// </summary>
    public string ActiveDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Active);
      }
    }

    public string InactiveDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Inactive);
      }
    }

    public string ViewTitle
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.TrailerTitle);
      }
    }

    public string YardLocationDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.YardLocation);
      }
    }

    public string CustomerLocationDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.CustomerLocation);
      }
    }

    public string GeneralDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.General);
      }
    }

    public string MaintenanceDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Maintenance);
      }
    }

    public string SelectYardDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.YardSelect);
      }
    }

    public string TypeDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Type);
      }
    }

    public string FuelTypeDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.FuelType);
      }
    }
    public string StatusDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Status);
      }
    }

    public string ContainerNumberDisplay
    {
      get
      {
        // The label gets " #" appended, so a text of "Container" is shown as "Container #".
        return Helper.GetTextOptionsText(TextBindingName.ContainerNumber) + " #";
      }
    }

    public string VinNumberDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.VinNumber) + " #";
      }
    }

    public string CommodityDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Commodity);
      }
    }
    public string TagNumberDisplay
    {
      get
      {
        // Reads the text list directly instead of going through Helper, taking the first entry
        // whose binding code is TagNumber.
        return (from t in TextOptions.TextList where t.BindingCodeEnum == TextBindingName.TagNumber select t.Text).First();
      }
    }

    public string TagExpirationDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.TagExpiration);
      }
    }
    public string TagRenewalDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.TagRenewalDate);
      }
    }

    public string InServiceDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.InServiceDate);
      }
    }
    public string DescriptionDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Description);
      }
    }
  public string GpsUnitIdDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.GpsUnitId);
      }
    }
    public string DotInspectionExpirationDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.DotInspectionExpiration);
      }
    }
    public string DotInspectionRenewalDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.DotInspectionRenewalDate);
      }
    }
    public string LocationDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Location);
      }
    }
  

    public string LatitudeDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Latitude);
      }
    }

    public string LongitudeDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Longitude);
      }
    }

    public string NotesDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Notes);
      }
    }
    public string IsDisabledDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.IsDisabled);
      }
    }

    public string SelectOneDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.SelectOne);
      }
    }

    public ViewAction YardLocationLookupCommand { get; set; }
    public ViewAction CustomerLocationLookupCommand { get; set; }

    public Guid Id { get; set; }
    /// <summary>
    /// Setting a non-empty yard id immediately starts an asynchronous commodity load for that yard.
    /// Guid.Empty is stored but skips the load, leaving CommodityList as it was.
    /// </summary>
    public Guid OriginatingYardId
    {
      get
      {
        return this._originatingYardId;
      }

      set
      {
        this._originatingYardId = value;
        if (value == Guid.Empty)
        {
          return;
        }

        this.LoadCommodity();
      }
    }

    public Guid DispatchContainerTypeId { get; set; }
    public FenlaRa.Service.Contracts.BackOffice.DispatchContainerStatus DispatchContainerStatus { get; set; }
    public string Description { get; set; }
    public Guid? CommodityId { get; set; }
    public long DispatchContainerNumber { get; set; }

    /// <summary>
    /// A free-text number; when it is non-empty, GetLocations uses it instead of
    /// DispatchContainerNumber in the map marker description.
    /// </summary>
    public string UserDispatchContainerNumber { get; set; }
    
    public string GpsUnitId { get; set; }
    public DateTime InServiceDate
    {
      get
      {
        return this._inServiceDate;
      }

      set
      {
        this._inServiceDate = value;
        this.NotifyChanged("InServiceDate");
      }
    }
    public string TagNumber { get; set; }
    public DateTime? TagExpiration
    {
      get
      {
        return this._tagExpiration;
      }

      set
      {
        this._tagExpiration = value;
        this.NotifyChanged("TagExpiration");
      }
    }
    public DateTime? TagRenewalDate
    {
      get
      {
        return this._tagRenewalDate;
      }

      set
      {
        this._tagRenewalDate = value;
        this.NotifyChanged("TagRenewalDate");
      }
    }
    public DateTime? DotInspectionExpiration
    {
      get
      {
        return this._dotInspectionExpiration;
      }

      set
      {
        this._dotInspectionExpiration = value;
        this.NotifyChanged("DotInspectionExpiration");
      }
    }
    public DateTime? DotInspectionRenewalDate
    {
      get
      {
        return this._dotInspectionRenewalDate;
      }

      set
      {
        this._dotInspectionRenewalDate = value;
        this.NotifyChanged("DotInspectionRenewalDate");
      }
    }
    public string VehicleIdentificationNumber { get; set; }
    /// <summary>
    /// Raises no property-changed event of its own; instead it re-evaluates all actions, because
    /// the Clear action's enabled state depends on it being non-empty.
    /// </summary>
    public Guid LocationId
    {
      get
      {
        return this._locationId;
      }

      set
      {
        this._locationId = value;
        this.InvalidateAllActions();
      }
    }

    public string Location
    {
      get
      {
        return this._location;
      }

      set
      {
        this._location = value;

        this.NotifyChanged("Location");
      }
    }

    public string Address1 { get; set; }
    public string Address2 { get; set; }

    public string YardLocation
    {
      get
      {
        return this._yardLocation;
      }

      set
      {
        this._yardLocation = value;
        this.NotifyChanged("YardLocation");
      }
    }
    public string CustomerLocation
    {
      get
      {
        return this._customerLocation;
      }

      set
      {
        this._customerLocation = value;
        this.NotifyChanged("CustomerLocation");
      }
    }
    public string City { get; set; }
    public string State { get; set; }
    public string Zip { get; set; }
    public string Country { get; set; }
    public string Notes { get; set; }

    public string CustomerNumber
    {
      get
      {
        return this._customerNumber;
      }

      set
      {
        this._customerNumber = value;
        this.NotifyChanged("CustomerNumber");
      }
    }

    public string Company
    {
      get
      {
        return this._company;
      }

      set
      {
        this._company = value;
        this.NotifyChanged("Company");
      }
    }

    public decimal Latitude
    {
      get
      {
        return this._latitude;
      }

      set
      {
        this._latitude = value;
        this.NotifyChanged("Latitude");
      }
    }

    public decimal Longitude
    {
      get
      {
        return this._longitude;
      }

      set
      {
        this._longitude = value;
        this.NotifyChanged("Longitude");
      }
    }

    public DateTime DateCreated { get; set; }

    public bool IsActive
    {
      get
      {
        return this._isActive;
      }

      set
      {
        this._isActive = value;
        // The two flags are mirrored through their backing fields, so they always hold opposite
        // values. Only this setter also raises InactiveVisible, so code that needs the inactive
        // banner refreshed should go through IsActive.
        this._isDisabled = !value;

        this.NotifyChanged("IsActive");
        this.NotifyChanged("InactiveVisible");
      }
    }

    /// <summary>
    /// Shown only when the container is inactive: IsActive false yields Visible.
    /// </summary>
    public Visibility InactiveVisible => this.IsActive ? Visibility.Collapsed : Visibility.Visible;

    public bool IsDisabled
    {
      get
      {
        return this._isDisabled;
      }

      set
      {
        // Flips _isActive directly without going through the IsActive setter, so only IsDisabled
        // is announced here.
        this._isDisabled = value;
        this._isActive = !value;

        this.NotifyChanged("IsDisabled");
      }
    }

    /// <summary>
    /// Replacing a collection through these setters raises no notification. The load methods
    /// therefore clear and refill the existing instances that the field initializers created.
    /// </summary>
    public ObservableCollection<YardListDataViewModel> YardList
    {
      get
      {
        return this._yardList;
      }

      set
      {
        this._yardList = value;
      }
    }
  public ObservableCollection<YardLocationListDataViewModel> YardLocationList
    {
      get
      {
        return this._yardLocationList;
      }

      set
      {
        this._yardLocationList = value;
      }
    }
    public ObservableCollection<CustomerAddressDataViewModel> CustomerAddressList
    {
      get
      {
        return this._customerAddressList;
      }

      set
      {
        this._customerAddressList = value;
      }
    }
    public ObservableCollection<CommodityListDataViewModel> CommodityList
    {
      get
      {
        return this._commodityList;
      }

      set
      {
        this._commodityList = value;
      }
    }

    public ObservableCollection<ContainerTypeDataViewModel> DispatchContainerTypes
    {
      get
      {
        return this._dispatchContainerTypes;
      }

      set
      {
        this._dispatchContainerTypes = value;
      }
    }

    public List<DispatchContainerStatus> StatusList
    {
      get
      {
        // Builds a new list of every DispatchContainerStatus value on each read, taking ItemType
        // from each entry EnumSupport returns.
        return EnumSupport.GetEnumForBinding<DispatchContainerStatus>().Select(items => items.ItemType).ToList();

      }
    }

    public bool IsCancel { get; set; }

    /// <summary>
    /// True means the location fields are free to edit and no location is locked in. Changing it
    /// re-evaluates Edit and the map actions, which are enabled only when it is false.
    /// </summary>
    public bool CanEditLocation
    {
      get
      {
        return this._canEditLocation;
      }

      set
      {
        this._canEditLocation = value;
        this.InvalidateAllActions();
        this.NotifyChanged("CanEditLocation");
      }
    }

    #endregion
    #region Private Methods
    /// <summary>
    /// Printing needs both a tag report id and a tag printer in the computer settings; either one
    /// missing shows a message and prints nothing.
    /// </summary>
    private void Print()
    {
      if (ComputerSettings.DispatchContainerTagRepordId == null)
      {
        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MissingComputerSettings));
        return;
      }

      var reportId = ComputerSettings.DispatchContainerTagRepordId.Value;

      var printer = ComputerSettings.DispatchContainerTagPrinter;
      if (printer == null || String.IsNullOrEmpty(printer))
      {
        MessageBoxHelper.Show("Printer configuration for container tag is invalid");
        return;
      }

      // The report gets two parameters: the container Id as a Guid filter, and the printer name
      // tagged with Text1 "containertag".
      var rps = new List<ReportParameterViewModel>
        {
          new ReportParameterViewModel
          {
            ParameterName = "DispatchContainerId",
            GuidValue = Id,
            IsFilter = true,
            ParameterType = ReportParameterControlTypes.Guid
          },
          new ReportParameterViewModel
          {
            ParameterName = "Printer",
            TextValue = printer,
            Text1 = "containertag",
            ParameterType = ReportParameterControlTypes.PrinterName
          },
        };

      Helper.PrintReportById(reportId, rps, true);
    }
    private void GetLocations(bool refresh)
    {

      var ids = new List<MapAddressDataModel>();
      // The marker description joins the container description with its number. For example,
      // Description "Flatbed" with an empty user number and DispatchContainerNumber 42 gives
      // "Flatbed-42". Zero coordinates are sent as null, so a container without stored coordinates
      // is treated as having no position.
      ids.Add(new MapAddressDataModel
      {
        Type = AddressType.Container,
        Description = $"{Description}-{(string.IsNullOrEmpty(UserDispatchContainerNumber) ? DispatchContainerNumber.ToString() : UserDispatchContainerNumber)}",
        ReferenceId = Id,
        MapReferenceId = Id,
        Address1 = Address1,
        Address2 = Address2,
        City = City,
        State = State,
        Zip = Zip,
        Country = Country,
        Latitude = Latitude.Equals(decimal.Zero) ? null : Latitude,
        Longitude = Longitude.Equals(decimal.Zero) ? null : Longitude,
        IconModel = new IconDataViewModel(AddressType.Container)
      });
      
      // Only the single entry built above is checked, since the list holds exactly one address.
      var restNotNeeded = MapHelper.RestServicesNeeded(ids.First());

      // When the helper reports the location unavailable, only a message is shown and the map does
      // not open.
      if (restNotNeeded == MappingAvailability.Unavailable)
      {
        MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoMapMarkerMayExistYet));
        return;
      }
      
      // Controller.Action returns the action result; anything that is not a ViewResult becomes
      // null, and the method stops without subscribing.
      var result = (refresh
        ? Controller.Action(
          "Dispatch",
          "GeolocationMapRefresh",
          new BackOfficeMessage<List<MapAddressDataModel>>(ids))
        : Controller.Action(
          "Dispatch",
          "GeolocationMap",
          new BackOfficeMessage<List<MapAddressDataModel>>(ids))).Result as ViewResult;

      if (result == null)
      {
        return;
      }

      // When the map closes there are two outcomes. If the map's REST operation completed, a
      // success message is shown and the stored coordinates are reloaded from the service.
      // Otherwise, coordinates the user picked on the map, cast to decimal, are copied into the
      // model.
      result.ViewClosed += (a, o) =>
        {
          MapViewModel model = o.ViewResult.Model as MapViewModel;
          if (model != null && model.RestOperationCompleted)
          {
            StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SuccessfulGeocode));
            this.LoadLocation();
          }
          else if (model != null && model.MappedLocation != null)
          {
              this.Latitude = (decimal)model.MappedLocation.Latitude;
              this.Longitude = (decimal)model.MappedLocation.Longitude;
          }
        };
    }

    /// <summary>
    /// A null or wrongly typed service result is replaced by the response PopulateNullResponse
    /// builds, so callers test Success on that object instead of receiving null. The other static
    /// service wrappers below follow the same pattern.
    /// </summary>
    private static BackOfficeServices.GetDispatchContainerResponse GetDispatchContainer(BackOfficeServices.GetDispatchContainerRequest request)
    {
      return new ServiceHelper().Call<BackOfficeServices.IBackOfficeService>(service => service.GetDispatchContainer(request)) as BackOfficeServices.GetDispatchContainerResponse ?? ServiceHelper.PopulateNullResponse<BackOfficeServices.GetDispatchContainerResponse>();
    }

    /// <summary>
    /// Re-reads the container by Id with session validation skipped, and copies only Latitude and
    /// Longitude back. Every other field the user has edited stays untouched.
    /// </summary>
    private void LoadLocation()
    {
      AsyncWorker.Execute(() => GetDispatchContainer(new BackOfficeServices.GetDispatchContainerRequest { ContainerId = this.Id, SkipSessionValidation = true }),
         response =>
         {
           if (response.Success)
           {
                this.Latitude = response.Container.Latitude;
                this.Longitude = response.Container.Longitude;
           }
           else
           {
             MessageBoxHelper.ShowError(response.FailureInformation);
           }
         },
                    this);
    }

    /// <summary>
    /// Runs first in the constructor, so _hasMapping is already set when the map actions are
    /// evaluated.
    /// </summary>
    private void LoadRolePermissions()
    {
      this._hasMapping = DispatchHelper.HasMapping();
    }
    private void YardLocationLookup()
    {
      // Opens the yard location lookup with no message; the result is handled when the lookup view
      // closes.
      Controller.Action("Dispatch", "YardLocationLookup", null, new ViewResultEventSinks { ViewClosed = GetYardLocationClosed });
    }

    /// <summary>
    /// A null model, a cancelled lookup or no selection changes nothing. If a location is already
    /// set, the user is asked whether to clear it.
    /// </summary>
    private void GetYardLocationClosed(object sender, ViewResultEventArgs args)
    {
      var lookupViewModel = args.ViewResult.Model as YardLocationLookupViewModel;
      if (lookupViewModel == null || lookupViewModel.IsCancel || lookupViewModel.SelectedYardLocation == null)
      {
        if (this.LocationId != Guid.Empty)
        {
          this.ClearLocation();
        }
        
        return;
      }

      // Clearing first wipes any customer fields (CustomerNumber, Company, CustomerLocation) left
      // from an earlier customer pick, so only yard data remains. It also sets CanEditLocation to
      // true, which the last line reverses.
      this.ClearLocationImplementation();

      var selected = lookupViewModel.SelectedYardLocation;
      LocationId = selected.Id;
      this.Location = String.IsNullOrEmpty(selected.Description) ? selected.Address1 : selected.Description;
      Address1 = selected.Address1;
      Address2 = selected.Address2;
      City = selected.City;
      State = selected.State;
      Zip = selected.Zip;
      Latitude = selected.Latitude;
      Longitude = selected.Longitude;
      // With a description, the yard name is appended: Description "North Gate" and YardName
      // "Main" give "North Gate - Main". With no description, only Address1 is shown, without the
      // yard name. Country is not copied, so it stays empty after the clear.
      YardLocation = String.IsNullOrEmpty(selected.Description) ? selected.Address1 : selected.Description + " - " + selected.YardName;
      this.CanEditLocation = false;
    }

    private void CustomerLocationLookup()
    {
      // The customer lookup is opened filtered to active customers.
      Controller.Action("Customer", "CustomerLookupAddressFilter", new BackOfficeMessage<ContactLookupType>(ContactLookupType.ActiveCustomers), new ViewResultEventSinks { ViewClosed = GetCustomerLocationClosed });
    }

    /// <summary>
    /// Unlike the yard lookup, there is no IsCancel check here; a missing model or no selected
    /// address is the only no-selection case.
    /// </summary>
    private void GetCustomerLocationClosed(object sender, ViewResultEventArgs args)
    {
      var lookupViewModel = args.ViewResult.Model as CustomerLookupViewModel;
      if (lookupViewModel == null || lookupViewModel.SelectedAddress == null)
      {
        if (this.LocationId != Guid.Empty)
        {
          this.ClearLocation();
        }

        return;
      }

      this.ClearLocationImplementation();
      
      // When the address has no id of its own, the customer id becomes the location id.
      LocationId = lookupViewModel.SelectedAddress.Id ?? lookupViewModel.SelectedAddress.CustomerId;
      this.Location = lookupViewModel.SelectedAddress.Address1;
      Address1 = lookupViewModel.SelectedAddress.Address1;
      Address2 = lookupViewModel.SelectedAddress.Address2;
      City = lookupViewModel.SelectedAddress.City;
      State = lookupViewModel.SelectedAddress.State;
      Zip = lookupViewModel.SelectedAddress.Zip;
      CustomerNumber = lookupViewModel.SelectedAddress.CustomerNumber;
      Company = lookupViewModel.SelectedAddress.Company;
      // Combines number and company, for example "1001 - Alpha". Latitude and Longitude are not
      // set by this path, so they stay zero after the clear.
      CustomerLocation = lookupViewModel.SelectedAddress.CustomerNumber + " - " + lookupViewModel.SelectedAddress.Company;
      this.CanEditLocation = false;
    }

    /// <summary>
    /// Clearing needs a Yes answer in the confirmation box; any other answer leaves the location as
    /// it is.
    /// </summary>
    private void ClearLocation()
    {
      MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearLocation).Text, "", MessageBoxButtons.YesNo, MessageBoxImages.Question, r =>
      {
        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
        {
          ClearLocationImplementation();
          
        }
      });
    }

    /// <summary>
    /// Resets every location field to empty, with coordinates at zero. Setting CanEditLocation to
    /// true unlocks manual entry and disables Edit and both map actions. LocationId becoming empty
    /// disables Clear.
    /// </summary>
    private void ClearLocationImplementation()
    {
      this.LocationId = Guid.Empty;
      this.Location = "";
      Address1 = "";
      Address2 = "";
      City = "";
      State = "";
      Zip = "";
      CustomerNumber = "";
      Company = "";
      Latitude = 0;
      Longitude = 0;
      CustomerLocation = "";
      YardLocation = "";

      this.CanEditLocation = true;
    }


    /// <summary>
    /// Needs a Yes confirmation; unlike Clear, it only unlocks the fields and keeps their current
    /// values.
    /// </summary>
    private void EditLocation()
    {
      MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditLocation).Text, "", MessageBoxButtons.YesNo, MessageBoxImages.Question, r =>
      {
        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
        {
          EditLocationImplementation();
        }
      });

    }
    private void EditLocationImplementation()
    {
      this.CanEditLocation = true;
    }


    private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
    {
      return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();

    }

    /// <summary>
    /// The first link of the load chain. Only on success does it continue to the preliminary lists
    /// and then the container data. A failure shows an error and stops there, so neither the lists
    /// nor the record load.
    /// </summary>
    private void LoadYardList(Guid id)
    {
      AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                          response =>
                          {
                            if (response.Success)
                            {
                              this.YardList.Clear();
                              // Disabled yards are skipped, and duplicates by Id keep their first
                              // occurrence in the response order.
                              foreach (var info in response.Yards.Where(y => y.IsDisabled == false).GroupBy(y => y.Id).Select(y => y.First()))
                              {
                                var _listInformation = new YardListDataViewModel();
                                Mapper.Map(info, _listInformation);
                                this.YardList.Add(_listInformation);
                              }

                              LoadPreliminaryLists(id);
                            }
                            else
                            {
                              MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                          },
                          this);
    }
    private void LoadPreliminaryLists(Guid id)
    {

      // The three list requests are handed to AsyncWorker together, and one callback receives all
      // three responses. A failed list only posts an error status; the others are still applied.
      AsyncWorker.Execute(
        () => GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest()),
        () => GetYardLocationList(new GetYardLocationListRequest()),
        () => GetAllCustomerAddresses(new GetAllCustomerAddressesRequest()),
        (r1, r2, r3) =>
        {
          if (r1.Success)
          {
            this.SetContainerTypeCollection(r1.ContainerTypes);
          }
          else
          {
            StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Error);
          }

          if (r2.Success)
          {
            this.SetYardLocationCollection(r2.Locations);
          }
          else
          {
            StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Error);
          }

          if (r3.Success)
          {
            this.SetCustomerAddressCollection(r3.Addresses);
          }
          else
          {
            StatusMessageHelper.Show(r3.FailureInformation, ApplicationStatus.Error);
          }

          // The container record loads after the lists whatever their outcome, so the combo boxes
          // can show its stored values.
          this.LoadData(id);
        },
        null);
    }

    private static GetYardLocationListResponse GetYardLocationList(GetYardLocationListRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetYardLocationList(request)) as GetYardLocationListResponse ?? ServiceHelper.PopulateNullResponse<GetYardLocationListResponse>();

    }
    private static GetAllCustomerAddressesResponse GetAllCustomerAddresses(GetAllCustomerAddressesRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetAllCustomerAddresses(request)) as GetAllCustomerAddressesResponse ?? ServiceHelper.PopulateNullResponse<GetAllCustomerAddressesResponse>();

    }

    private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();

    }

    private static GetCommodityListResponse GetCommodityList(GetCommodityListRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCommodityList(request)) as GetCommodityListResponse ?? ServiceHelper.PopulateNullResponse<GetCommodityListResponse>();

    }

    /// <summary>
    /// Requests commodities for just the one current originating yard. The callback replaces
    /// CommodityList on success or shows the failure.
    /// </summary>
    private void LoadCommodity()
    {
      AsyncWorker.Execute(() => GetCommodityList(new GetCommodityListRequest { YardList = new List<BackOfficeServices.YardListInformation> { new BackOfficeServices.YardListInformation { Id = OriginatingYardId } } }),
                        response =>
                        {
                          if (response.Success)
                          {
                            this.SetCommodityCollection(response.CommodityList);
                          }
                          else
                          {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                          }
                        });
    }

    /// <summary>
    /// Duplicates by Id keep their first occurrence, and the result is sorted by Description before
    /// it refills the bound collection.
    /// </summary>
    private void SetContainerTypeCollection(IEnumerable<ContainerTypeInformation> containerTypeCollection)
    {
      this.DispatchContainerTypes.Clear();
      foreach (var info in containerTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
      {
        var listInformation = new ContainerTypeDataViewModel();
        Mapper.Map(info, listInformation);
        this.DispatchContainerTypes.Add(listInformation);
      }
    }

    private void SetCommodityCollection(IEnumerable<CommodityListInformation> commodities)
    {
      this.CommodityList.Clear();
      // Same de-duplication as the other lists, but sorted by Code. A full CommodityList change
      // notification follows the refill.
      foreach (var info in commodities.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Code))
      {
        var listInformation = new CommodityListDataViewModel();
        Mapper.Map(info, listInformation);
        this.CommodityList.Add(listInformation);
      }

      this.NotifyChanged("CommodityList");
    }
    
    private void SetYardLocationCollection(IEnumerable<YardLocationListInformation> locations)
    {
      this.YardLocationList.Clear();
      foreach (var info in locations.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
      {
        var listInformation = new YardLocationListDataViewModel();
        Mapper.Map(info, listInformation);
        this.YardLocationList.Add(listInformation);
      }

      
    }
    private void SetCustomerAddressCollection(IEnumerable<CustomerAddressInformation> locations)
    {
      this.CustomerAddressList.Clear();
      // Addresses are first added in response order after de-duplication. They are then sorted by
      // Company, and the collection is cleared and refilled, so the final bound order is by
      // Company.
      foreach (var info in locations.GroupBy(itm => itm.Id).Select(itm => itm.First()))
      {
        var listInformation = new CustomerAddressDataViewModel();
        Mapper.Map(info, listInformation);
        this.CustomerAddressList.Add(listInformation);
      }

      var sortedAddresses = this.CustomerAddressList.OrderBy(cust => cust.Company).ToList();
      this.CustomerAddressList.Clear();
      foreach (var address in sortedAddresses)
      {
        this.CustomerAddressList.Add(address);
      }
    }

    /// <summary>
    /// Sets the values for a new container. Because the constructor runs this before LoadYardList,
    /// all lists are still empty at this point.
    /// </summary>
    private void LoadDefaults(Guid? locationId)
    {
      // A new container gets a fresh id; LoadData can replace the field values, including this
      // one, from the stored record when an existing id is supplied.
      this.Id = Guid.NewGuid();
      // Goes through the OriginatingYardId setter, so a non-empty configured yard starts the
      // commodity load from inside the constructor.
      this.OriginatingYardId = YardOptions.YardId;
      // The type list is still empty here, so this always evaluates to Guid.Empty. PreSave then
      // blocks saving until a type is chosen.
      this.DispatchContainerTypeId = !this.DispatchContainerTypes.Any() ? Guid.Empty : this.DispatchContainerTypeId = this.DispatchContainerTypes.First().Id;
      this.DispatchContainerStatus = DispatchContainerStatus.InRepair;
      this.Description = string.Empty;
      this.CommodityId = null;
      this.DispatchContainerNumber = 0;
      this.UserDispatchContainerNumber = string.Empty;
      this.GpsUnitId = string.Empty;
      this.InServiceDate = DateTime.Now;
      this.TagNumber = string.Empty;
      this.TagExpiration = null;
      this.TagRenewalDate = null;
      this.DotInspectionExpiration = null;
      this.DotInspectionRenewalDate = null;
      this.VehicleIdentificationNumber = string.Empty;
      LocationId = Guid.Empty;
      this.Location = string.Empty;
      Latitude = 0;
      Longitude = 0;
      Address1 = string.Empty;
      Address2 = string.Empty;
      City = string.Empty;
      State = string.Empty;
      Zip = string.Empty;
      Country = string.Empty;
      Notes = string.Empty;
      // Goes through IsDisabled, which also sets the active backing field to true.
      IsDisabled = false;
      DateCreated = DateTime.Now;
      this.CanEditLocation = true;
      // An empty property name tells bindings to re-read every property after the bulk reset.
      this.NotifyChanged(string.Empty);

      // A non-empty locationId pre-fills and locks the location. This service call is synchronous,
      // unlike the other loads, so the constructor waits for it.
      if (locationId != null && locationId != Guid.Empty)
      {
        var locationResponse = GetDispatchLocation(new GetDispatchLocationRequest{ LocationId = (Guid)locationId});
        if (locationResponse.Success)
        {
          // The branch depends on the location's Type string. "Primary" is handled like a customer
          // address: Location is Address1, CustomerLocation is number plus company, and
          // coordinates stay at zero.
          if (locationResponse.DispatchLocationInformation.Type == "Primary")
          {
            LocationId = locationResponse.DispatchLocationInformation.Id;
            this.Location = locationResponse.DispatchLocationInformation.Address1;
            Address1 = locationResponse.DispatchLocationInformation.Address1;
            Address2 = locationResponse.DispatchLocationInformation.Address2;
            City = locationResponse.DispatchLocationInformation.City;
            State = locationResponse.DispatchLocationInformation.State;
            Zip = locationResponse.DispatchLocationInformation.Zip;
            Country = locationResponse.DispatchLocationInformation.Country;
            CustomerNumber = locationResponse.DispatchLocationInformation.RelatedNumber;
            Company = locationResponse.DispatchLocationInformation.Company;
            CustomerLocation = locationResponse.DispatchLocationInformation.RelatedNumber + " - " + locationResponse.DispatchLocationInformation.Company;
            this.CanEditLocation = false;
          }
          else if (locationResponse.DispatchLocationInformation.Type == "Yard")
          {
            // A yard location carries coordinates, and a null latitude or longitude becomes 0.
            // Location and YardLocation use the description, or Address1 when the description is
            // empty.
            LocationId = locationResponse.DispatchLocationInformation.Id;
            this.Location = String.IsNullOrEmpty(locationResponse.DispatchLocationInformation.Description) ? locationResponse.DispatchLocationInformation.Address1 : locationResponse.DispatchLocationInformation.Description;
            Address1 = locationResponse.DispatchLocationInformation.Address1;
            Address2 = locationResponse.DispatchLocationInformation.Address2;
            City = locationResponse.DispatchLocationInformation.City;
            State = locationResponse.DispatchLocationInformation.State;
            Zip = locationResponse.DispatchLocationInformation.Zip;
            Country = locationResponse.DispatchLocationInformation.Country;
            Latitude = locationResponse.DispatchLocationInformation.Latitude ?? 0;
            Longitude = locationResponse.DispatchLocationInformation.Longitude ?? 0;
            YardLocation = String.IsNullOrEmpty(locationResponse.DispatchLocationInformation.Description) ? locationResponse.DispatchLocationInformation.Address1 : locationResponse.DispatchLocationInformation.Description;
            this.CanEditLocation = false;
          }
          else
          {
            // Any other type is filled like a customer location but takes Location from
            // Description. CanEditLocation ends false in all three branches.
            LocationId = locationResponse.DispatchLocationInformation.Id;
            this.Location = locationResponse.DispatchLocationInformation.Description;
            Address1 = locationResponse.DispatchLocationInformation.Address1;
            Address2 = locationResponse.DispatchLocationInformation.Address2;
            City = locationResponse.DispatchLocationInformation.City;
            State = locationResponse.DispatchLocationInformation.State;
            Zip = locationResponse.DispatchLocationInformation.Zip;
            Country = locationResponse.DispatchLocationInformation.Country;
            CustomerNumber = locationResponse.DispatchLocationInformation.RelatedNumber;
            Company = locationResponse.DispatchLocationInformation.Company;
            CustomerLocation = locationResponse.DispatchLocationInformation.RelatedNumber + " - " + locationResponse.DispatchLocationInformation.Company;
            this.CanEditLocation = false;
          }
        }
        else
        {
          // When the pre-fill fails, the error is shown and the defaults set above remain, with
          // the location editable.
          MessageBoxHelper.ShowError(locationResponse.FailureInformation, "Error loading container location.");
        }

      }
      
    }

    private static GetDispatchLocationResponse GetDispatchLocation(GetDispatchLocationRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchLocation(request)) as GetDispatchLocationResponse ?? ServiceHelper.PopulateNullResponse<GetDispatchLocationResponse>();

    }
    private void LoadData(Guid id)
    {
      // An empty id means a new container: nothing is fetched and the defaults from LoadDefaults
      // stand.
      if (id == Guid.Empty)
      {
        return;
      }

      AsyncWorker.Execute(() =>
                  {
                    BackOfficeServices.GetDispatchContainerRequest request = new BackOfficeServices.GetDispatchContainerRequest();
                    request.ContainerId = id;
                    // This request is made inside the session that ProcessSession prepares for
                    // this container id.
                    request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this);

                    return EditDispatchContainerViewModel.GetDispatchContainer(request);
                  },
                  response =>
                  {
                    if (response.Success)
                    {
                      // Mapper.Map writes straight into this view model's properties. IsActive is
                      // then rewritten from IsDisabled to keep the pair consistent and raise
                      // InactiveVisible, and every binding is refreshed.
                      Mapper.Map(response.Container, this);
                      this.IsActive = !this.IsDisabled;

                      this.NotifyChanged(string.Empty);
                    }
                    else
                    {
                        // A failure whose SuppressMessage flag is set fails silently.
                        if (!response.SuppressMessage)
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }
                  },
                  this);
    }
    /// <summary>
    /// Saving is blocked, with a warning, when no yard is chosen; the type is checked only after
    /// the yard passes. Both must be non-empty Guids before SaveData runs.
    /// </summary>
    private void PreSave()
    {
      if (OriginatingYardId == Guid.Empty)
      {
        MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yard).Text, "", MessageBoxButtons.OK, MessageBoxImages.Warning);
      }
      else if (this.DispatchContainerTypeId == Guid.Empty)
      {
        MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerTypeId).Text, "", MessageBoxButtons.OK, MessageBoxImages.Warning);
      }
      else
      {
        this.SaveData();
      }
    }

    /// <summary>
    /// The model is mapped into the contract object on the calling thread before the background
    /// call starts, so later edits do not reach this request.
    /// </summary>
    private void SaveData()
    {
      var dispatchContainer = new DispatchContainerInformation();
      Mapper.Map(this, dispatchContainer);

      AsyncWorker.Execute(
        () =>
        {
          BackOfficeServices.SaveDispatchContainerRequest request = new BackOfficeServices.SaveDispatchContainerRequest();
          request.Container = dispatchContainer;
          // The request also carries the current user id and the session prepared for the
          // container's id.
          request.UserId = FenlaRaPrincipal.CurrentUserId;
          request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, dispatchContainer.Id, this);

          return EditDispatchContainerViewModel.SaveDispatchContainer(request);
        },
        response =>
        {
          if (response.Success)
          {
            // Only a successful save closes the view. On failure the screen stays open with its
            // values so the user can correct and retry.
            Controller.CloseViewForModel(this);
          }
          else
          {
            if (!response.SuppressMessage)
            {
              MessageBoxHelper.ShowError(response.FailureInformation);
            }

          }
        },
        this);
    }

    private static BackOfficeServices.SaveDispatchContainerResponse SaveDispatchContainer(BackOfficeServices.SaveDispatchContainerRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveDispatchContainer(request)) as BackOfficeServices.SaveDispatchContainerResponse ?? ServiceHelper.PopulateNullResponse<BackOfficeServices.SaveDispatchContainerResponse>();
    }
    #endregion

    #region Private Fields

    /// <summary>
    /// Mapping permission, read once in the constructor; it gates both map actions.
    /// </summary>
    private bool _hasMapping;
    private Guid _originatingYardId;

    private Guid _locationId;

    private string _location;

    private string _yardLocation;

    private string _customerLocation;

    private string _customerNumber;

    private string _company;

    private decimal _latitude;

    private decimal _longitude;

    private bool _isActive;

    private bool _isDisabled;

    private bool _canEditLocation;
    private DateTime _inServiceDate;
    private DateTime? _tagExpiration;
    private DateTime? _tagRenewalDate;
    private DateTime? _dotInspectionExpiration;
    private DateTime? _dotInspectionRenewalDate;

    /// <summary>
    /// The collections are created at declaration so they exist before LoadDefaults reads
    /// DispatchContainerTypes and before the asynchronous callbacks clear and refill them.
    /// </summary>
    private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
    private ObservableCollection<YardLocationListDataViewModel> _yardLocationList  = new ObservableCollection<YardLocationListDataViewModel>();
    private ObservableCollection<CustomerAddressDataViewModel> _customerAddressList = new ObservableCollection<CustomerAddressDataViewModel>();

  private ObservableCollection<CommodityListDataViewModel> _commodityList = new ObservableCollection<CommodityListDataViewModel>();

    private ObservableCollection<ContainerTypeDataViewModel> _dispatchContainerTypes = new ObservableCollection<ContainerTypeDataViewModel>();

    #endregion

  }
}
