/*
 * A WPF view model for a touch screen dispatch menu. The user picks a customer, and the model then
 * loads that customer's containers, service requests, agreements or locations from the back-office
 * service, showing one list at a time. The constructor builds the collections and the filtered
 * container view, reads permissions, loads task functions and creates the commands. Most commands
 * open a modal through Controller.Action with a ViewClosed handler that either reloads the
 * affected list or sends a location or agreement update. Service calls run either as awaited
 * Task.Run calls or through AsyncWorker.Execute with a completion delegate. A five-minute timer
 * refreshes the trips-in-process count until the view closes.
 */
using System;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Customer;
using FenlaRa.Service.Contracts.Security;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Data;
using System.Windows.Threading;
using AddressType = FenlaRa.Service.Contracts.BackOffice.AddressType;
using Timer = System.Timers.Timer;
using CustomerAddressDataViewModel = FenlaRa.Client.BackOffice.Wpf.Models.Shared.CustomerAddressDataViewModel;
using SecurityPermission = FenlaRa.Service.Contracts.BackOffice.RoleType;
using DispatchTaskType = FenlaRa.Service.Contracts.BackOffice.InternalTaskType;
using DispatchWorkOrderStatus = FenlaRa.Service.Contracts.BackOffice.WorkOrderStatus;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
  /// <summary>
  /// Holds the selected customer and the selected item of each list, plus four flags that mark
  /// which list is shown. Most loads finish by setting the flag for their own list, which clears
  /// the other three.
  /// </summary>
  public class DispatchTouchMenuViewModel : IdentifiableViewModel
  {
    private bool _agreementsIsSelected;
    /// <summary>
    /// Set only from the Back_Office_Menu permission in LoadRolePermissions and read by
    /// MasterVisibility; it stays false unless that permission is returned as granted.
    /// </summary>
    private bool _backoffice;
    private bool _containersIsSelected;
    private bool _locationsIsSelected;
    /// <summary>
    /// Set from DispatchHelper.HasMapping in LoadRolePermissions. MappingVisibility also needs a
    /// selected customer.
    /// </summary>
    private bool _mapping;
    /// <summary>
    /// Set only from the BackOfficeProcessing permission and read by ProcessingVisibility.
    /// </summary>
    private bool _processing;
    private CustomerListDataViewModel _selectedCustomer;
    private CustomerAddressDataViewModel _selectedCustomerAddress;
    /// <summary>
    /// Locations offered above the container grid: the customer itself first, then its addresses.
    /// LoadContainersImplementation rebuilds it in place.
    /// </summary>
    private ObservableCollection<CustomerAddressDataViewModel> _selectedCustomerAddressList;
    private CustomerAddressDispatchHoursDataModel _selectedLocation;
    /// <summary>
    /// Created in AutoLoadTripsInProcessCount during Initialize and released by OnClose, which
    /// leaves it null.
    /// </summary>
    private Timer _t;
    private ObservableCollection<DispatchTaskTypeFunctionInformation> _taskTypeFunctions;
    private bool _workOrdersIsSelected;
    private ObservableCollection<DispatchContainerListForCustomerInformation> _containers;
    private string _currentListDisplay;

    /// <summary>
    /// Initialize must run first because it creates the collections that the later steps fill,
    /// including TaskTypeFunctions, which LoadTaskTypeFunctions clears once its awaited call
    /// returns. LoadTaskTypeFunctions is async void, so the constructor carries on to
    /// InitializeButtons without waiting for it.
    /// </summary>
    public DispatchTouchMenuViewModel()
    {
      Initialize();
      LoadRolePermissions();
      LoadTaskTypeFunctions();
      InitializeButtons();

      // The close handler is what stops the trips-in-process timer.
      Closed += (sender, args) => { OnClose(); };
    }

    public ViewAction AddContainerCmd { get; set; }

    /// <summary>
    /// Collapsed rather than Hidden, so the address line takes no layout space while the locations
    /// list is not shown or no location is picked.
    /// </summary>
    public Visibility AddressDisplayVisibility
    {
      get
      {
        if (SelectedLocation != null && LocationsIsSelected)
          return Visibility.Visible;
        return Visibility.Collapsed;
      }
    }

    public ObservableCollection<DispatchAgreementListInformation> Agreements { get; set; }

    /// <summary>
    /// The four IsSelected flags act as a single choice: setting one to true clears the other
    /// three, and each setter raises the change for its own visibility property.
    /// </summary>
    public bool AgreementsIsSelected
    {
      get { return _agreementsIsSelected; }
      set
      {
        _agreementsIsSelected = value;
        // The flags clear each other only when one is set to true. Setting the others to false
        // enters their setters with false, so the clearing does not bounce back and forth.
        if (_agreementsIsSelected)
        {
          WorkOrdersIsSelected = false;
          ContainersIsSelected = false;
          LocationsIsSelected = false;
        }
        NotifyChanged("AgreementsVisibility");
      }
    }

    /// <summary>
    /// Hidden rather than Collapsed: the area keeps its layout space while another list is shown.
    /// </summary>
    public Visibility AgreementsVisibility
    {
      get
      {
        if (!AgreementsIsSelected)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    public ViewAction ChangeCustomerCmd { get; set; }

    /// <summary>
    /// SelectedCustomer's setter raises the change for this text, so the button switches from the
    /// select text to the change text as soon as a customer is assigned.
    /// </summary>
    public string ChangeCustomerDisplay
    {
      get
      {
        if (SelectedCustomer != null)
          return Helper.GetTextOptionsText(TextBindingName.DispatchCustomerChange);
        return Helper.GetTextOptionsText(TextBindingName.DispatchCustomerSelect);
      }
    }

    /// <summary>
    /// The filter and sort live on the view that Initialize builds from the first instance, so
    /// loads clear and refill this collection instead of assigning a new one.
    /// </summary>
    public ObservableCollection<DispatchContainerListForCustomerInformation> Containers
    {
      get { return _containers; }
      set
      {
        _containers = value;
        NotifyChanged("Containers");
      }
    }

    public bool ContainersIsSelected
    {
      get { return _containersIsSelected; }
      set
      {
        _containersIsSelected = value;
        if (_containersIsSelected)
        {
          WorkOrdersIsSelected = false;
          AgreementsIsSelected = false;
          LocationsIsSelected = false;
        }
        NotifyChanged("ContainersVisibility");
      }
    }

    public ICollectionView ContainersView { get; set; }

    public Visibility ContainersVisibility
    {
      get
      {
        if (!ContainersIsSelected)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Title of the shown list. Each load sets it on success, just before it sets that list's
    /// IsSelected flag.
    /// </summary>
    public string CurrentListDisplay
    {
      get { return _currentListDisplay; }
      set
      {
        _currentListDisplay = value;
        NotifyChanged("CurrentListDisplay");
      }
    }

    /// <summary>
    /// An auto-property that raises no change itself; GetCustomerDispatchMenuInfo raises
    /// "CustomerDispatchInfo" by name after storing a successful result.
    /// </summary>
    public GetCustomerDispatchMenuInformation CustomerDispatchInfo { get; set; }

    /// <summary>
    /// Number and display text joined by a colon: a customer numbered 1042 whose GetCustomerDisplay
    /// returns "Acme Yard" is shown as "1042:Acme Yard". With no customer, the no-customers text is
    /// shown.
    /// </summary>
    public string CustomerDisplay
    {
      get
      {
        if (SelectedCustomer != null)
          return string.Format("{0}:{1}", SelectedCustomer.CustomerNumber, SelectedCustomer.GetCustomerDisplay());
        return Helper.GetTextOptionsText(TextBindingName.DispatchNoCustomersAvail);
      }
    }

    public ObservableCollection<CustomerAddressDispatchHoursDataModel> CustomerLocations { get; set; }

    /// <summary>
    /// Hidden while no customer is chosen. The SelectedCustomer setter raises this change.
    /// </summary>
    public Visibility CustomerSelectedVisibility
    {
      get
      {
        if (SelectedCustomer == null)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    public ViewAction EditAgreementCmd { get; set; }

    public ViewAction EditContainerCmd { get; set; }

    public ViewAction EditCustomerAddressesCmd { get; set; }

    public ViewAction EditCustomerCmd { get; set; }

    public ViewAction EditLocationCmd { get; set; }

    public ViewAction EditWorkOrderCmd { get; set; }

    public ViewAction EditWorkOrderContainerCmd { get; set; }

    public ViewAction GetDispatchContainerDetailsCmd { get; set; }

    public ViewAction GetDispatchMasterCmd { get; set; }

    public ViewAction GetTripSchedulerCmd { get; set; }

    public ViewAction GetTripStatusCmd { get; set; }

    /// <summary>
    /// Created once in Initialize and never replaced.
    /// </summary>
    public DispatchTouchMenuViewModelLabels Labels { get; set; }

    public ViewAction LoadAgreementsCmd { get; set; }

    public ViewAction LoadContainersCmd { get; set; }

    public ViewAction LoadLocationsCmd { get; set; }

    public ViewAction LoadWorkOrdersCmd { get; set; }

    /// <summary>
    /// Besides its own visibility, this also raises the change for the address display properties,
    /// because both of those depend on LocationsIsSelected.
    /// </summary>
    public bool LocationsIsSelected
    {
      get { return _locationsIsSelected; }
      set
      {
        _locationsIsSelected = value;
        if (_locationsIsSelected)
        {
          WorkOrdersIsSelected = false;
          ContainersIsSelected = false;
          AgreementsIsSelected = false;
        }
        NotifyChanged("LocationsVisibility");
        NotifyChanged("SelectedAddressDisplay");
        NotifyChanged("AddressDisplayVisibility");
      }
    }

    public Visibility LocationsVisibility
    {
      get
      {
        if (!LocationsIsSelected)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    public ViewAction LookupAgreementCmd { get; set; }

    public ViewAction LookupCustomerAddressForAgreementCmd { get; set; }

    public ViewAction LookupCustomerAddressForContainerCmd { get; set; }

    public ViewAction LookupCustomerAddressForWorkOrderCmd { get; set; }

    public ViewAction LookupWorkOrderCmd { get; set; }
    public ViewAction MapCustomerCmd { get; set; }

    public Visibility MappingVisibility
    {
      get
      {
        // The map option is shown only when mapping is available and a customer is selected.
        if (!_mapping || SelectedCustomer == null)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Reflects only the permission read once in the constructor. The value is not re-read later.
    /// </summary>
    public Visibility MasterVisibility
    {
      get
      {
        if (!_backoffice)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    public ViewAction NewAgreementCmd { get; set; }

    public ViewAction NewContainerCmd { get; set; }

    public ViewAction NewWorkOrderCmd { get; set; }

    public ViewAction NewWorkOrderContainerCmd { get; set; }

    /// <summary>
    /// Like MasterVisibility, this is fixed after LoadRolePermissions runs in the constructor.
    /// </summary>
    public Visibility ProcessingVisibility
    {
      get
      {
        if (!_processing)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Returns null unless both a location is picked and the locations list is shown, so the text
    /// and AddressDisplayVisibility change together.
    /// </summary>
    public string SelectedAddressDisplay
    {
      get
      {
        if (SelectedLocation != null && LocationsIsSelected)
          return SelectedLocation.CustomerAddressDisplay;
        return null;
      }
    }

    /// <summary>
    /// SelectedAgreement, SelectedContainer and SelectedWorkOrder raise no change on set.
    /// UpdateLocation and UpdateWorkOrderAgreement raise their changes by name after they edit the
    /// selected item.
    /// </summary>
    public DispatchAgreementListInformation SelectedAgreement { get; set; }

    public DispatchContainerListForCustomerInformation SelectedContainer { get; set; }

    public CustomerListDataViewModel SelectedCustomer
    {
      get { return _selectedCustomer; }
      set
      {
        // Setting a customer that is not null starts an asynchronous load of its dispatch menu
        // info, and that load then reloads the containers.
        _selectedCustomer = value;
        if (_selectedCustomer != null)
        {
          // The load returns at once and finishes later, so the notifications below go out before
          // CustomerDispatchInfo is filled. Assigning null skips the load and leaves the lists as
          // they were.
          GetCustomerDispatchMenuInfo(_selectedCustomer.Id);
        }
        NotifyChanged("SelectedCustomer");
        NotifyChanged("CustomerSelectedVisibility");
        NotifyChanged("ChangeCustomerDisplay");
        NotifyChanged("CustomerDisplay");
        NotifyChanged("MappingVisibility");
      }
    }

    public CustomerAddressDataViewModel SelectedCustomerAddress
    {
      get
      {
        return _selectedCustomerAddress;
      }
      set
      {
        _selectedCustomerAddress = value;
        NotifyChanged("SelectedCustomerAddress");
        // The container filter reads SelectedCustomerAddress, so the view has to be refreshed
        // whenever the selection changes, or the grid keeps showing the previous location's
        // containers.
        if (ContainersView != null)
          ContainersView.Refresh();
      }
    }

    public ObservableCollection<CustomerAddressDataViewModel> SelectedCustomerAddressList
    {
      get { return _selectedCustomerAddressList; }
      set
      {
        _selectedCustomerAddressList = value;
        NotifyChanged("SelectedCustomerAddressList");
        // The view is refreshed here too, because replacing the location list can change which
        // location the filter matches.
        if (ContainersView != null)
          ContainersView.Refresh();
      }
    }

    /// <summary>
    /// Raises only the two display properties that are derived from it, not "SelectedLocation"
    /// itself.
    /// </summary>
    public CustomerAddressDispatchHoursDataModel SelectedLocation
    {
      get { return _selectedLocation; }
      set
      {
        _selectedLocation = value;
        NotifyChanged("SelectedAddressDisplay");
        NotifyChanged("AddressDisplayVisibility");
      }
    }

    public WorkOrderListInformation SelectedWorkOrder { get; set; }

    public ObservableCollection<DispatchTaskTypeFunctionInformation> TaskTypeFunctions
    {
      get { return _taskTypeFunctions; }
      set
      {
        _taskTypeFunctions = value;
        NotifyChanged("TaskTypeFunctions");
      }
    }

    /// <summary>
    /// An auto-property with no notification. LoadTripsInProcessCount raises its change by name
    /// after each successful count.
    /// </summary>
    public string TripsInProcessCountDisplay { get; set; }

    /// <summary>
    /// Unlike the other lists, LoadWorkOrdersImplementation replaces this collection rather than
    /// refilling it and then raises "WorkOrders". ResetMain clears whichever instance is current.
    /// </summary>
    public ObservableCollection<WorkOrderListInformation> WorkOrders { get; set; }

    public bool WorkOrdersIsSelected
    {
      get { return _workOrdersIsSelected; }
      set
      {
        _workOrdersIsSelected = value;
        if (_workOrdersIsSelected)
        {
          ContainersIsSelected = false;
          AgreementsIsSelected = false;
          LocationsIsSelected = false;
        }
        NotifyChanged("WorkOrdersVisibility");
      }
    }

    public Visibility WorkOrdersVisibility
    {
      get
      {
        if (!WorkOrdersIsSelected)
          return Visibility.Hidden;
        return Visibility.Visible;
      }
    }

    /// <summary>
    /// Needs both a customer and a selected location. The lookup lists containers for that
    /// location's Id, and AddContainerClosed moves the picked container to the location.
    /// </summary>
    private void AddContainer()
    {
      if (SelectedCustomer == null || SelectedCustomerAddress == null)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += AddContainerClosed;
      // A selected location without an Id is passed as Guid.Empty.
      Controller.Action("Dispatch", "DispatchContainerLookup", new { locationId = SelectedCustomerAddress.Id.HasValue ? SelectedCustomerAddress.Id.Value : Guid.Empty }, sinks);
    }

    /// <summary>
    /// Steps out early on a cancel, on an empty pick, or when the selected location has no Id. The
    /// container is moved only when it is not already at the selected location, and the containers
    /// are reloaded afterwards in either case.
    /// </summary>
    private async void AddContainerClosed(object sender, ViewResultEventArgs args)
    {
      // A result whose model is not a LookupDispatchContainerViewModel is ignored without a
      // reload.
      var model = args.ViewResult.Model as LookupDispatchContainerViewModel;
      if (model == null)
        return;

      if (model.IsCancel || model.SelectedDispatchContainer == null)
        return;

      // SelectedCustomerAddress is read again when the lookup closes, not captured when it opened,
      // so the location selected at close time receives the container.
      if (!SelectedCustomerAddress.Id.HasValue)
        return;

      // A container that already sits at this location is not sent to the service, but the
      // containers are still reloaded below.
      if (model.SelectedDispatchContainer.LocationId != SelectedCustomerAddress.Id.Value)
      {
        var request = new UpdateDispatchContainerLocationRequest()
        {
          ContainerId = model.SelectedDispatchContainer.Id,
          LocationId = SelectedCustomerAddress.Id.Value,
          UserId = FenlaRaPrincipal.CurrentUserId,
          CurrentSession = SessionHelper.ProcessSession(new CurrentSession(){ModelId = Guid.NewGuid()}, model.SelectedDispatchContainer.Id, this, 1)
        };

        var response = await UpdateDispatchContainerLocation(request);
        // The error is only reported. The reload below still runs, so the grid shows the location
        // the service actually holds.
        if (!response.Success)
          StatusMessageHelper.Show("Error changing location for selected container", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
      }

      LoadContainers();
    }

    /// <summary>
    /// Runs the blocking service call on a thread-pool task. A null or mismatched reply turns into
    /// the as-cast's null and is replaced by PopulateNullResponse, so callers test Success instead
    /// of null.
    /// </summary>
    private Task<UpdateDispatchContainerLocationResponse> UpdateDispatchContainerLocation(
      UpdateDispatchContainerLocationRequest request)
    {
      return Task.Run(() =>
      {
        var response =
          new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateDispatchContainerLocation(request)) as UpdateDispatchContainerLocationResponse ??
          ServiceHelper.PopulateNullResponse<UpdateDispatchContainerLocationResponse>();
        return response;
      });
    }

    /// <summary>
    /// The modal's result is not examined. Containers are reloaded because that rebuilds
    /// SelectedCustomerAddressList from the customer's current addresses.
    /// </summary>
    private void AddCustomerAddressClosed(object sender, ViewResultEventArgs e)
    {
      LoadContainers();
    }

    /// <summary>
    /// Loads the count once right away, then every five minutes: 5 × 60 × 1000 = 300000 ms.
    /// AutoReset keeps the timer repeating.
    /// </summary>
    private void AutoLoadTripsInProcessCount()
    {
      LoadTripsInProcessCount();
      _t = new System.Timers.Timer(TimeSpan.FromMinutes(5).TotalMilliseconds) { AutoReset = true };
      _t.Elapsed += UpdateTripsInProcessCount;
      _t.Start();
    }

    /// <summary>
    /// The lookup shows active customers only, in dispatch lookup mode, and ChangeCustomerClosed
    /// handles the pick.
    /// </summary>
    private void ChangeCustomer()
    {
      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += ChangeCustomerClosed;
      Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Dispatch }, sinks);
    }
    
    private void ChangeCustomerClosed(object sender, ViewResultEventArgs args)
    {
      // The on-screen keyboard is closed on every close, even when nothing was picked.
      KeyboardHelper.GetInstance().CloseKeyBoard();
      var lookup = args.ViewResult.Model as CustomerLookupViewModel;
      if (lookup == null)
        return;

      if (lookup.SelectedCustomer == null)
        return;

      // The old customer's lists are cleared only when the pick is a different customer. Picking
      // the same customer again keeps them.
      if (SelectedCustomer != null && SelectedCustomer.Id != lookup.SelectedCustomer.Id)
      {
        ClearCustomerData();
      }

      // This assignment starts the dispatch info load, which in turn reloads the containers.
      SelectedCustomer = lookup.SelectedCustomer;

      // The dispatch question runs asynchronously. ReloadCustomerData below runs without waiting
      // for the answer.
      if (!SelectedCustomer.IsDispatch)
      {
        MessageBoxHelper.ShowQuestion(
          "Customer is currently not a Dispatch customer.  Would you like to add the selected customer to be one?",
          "Add To Dispatch",
          buttons: MessageBoxButtons.YesNoCancel,
          callback: async x =>
          {
            if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
            {
            var request = new UpdateCustomerIsDispatchRequest()
            {
              CustomerId = SelectedCustomer.Id,
              IsDispatch = true
            };

            var response = await UpdateCustomerIsDispatch(request);
            if (response.Success)
            {
              // The local flag is set only after the service confirms the change.
              SelectedCustomer.IsDispatch = true;
              StatusMessageHelper.Show("Customer succesfully saved for Dispatch Use", ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
            }
            else
            {
              StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }
          }
          });
      }

      // Reloads the list whose flag is set at this moment. When that is the containers list, this
      // is a second container load next to the one started by the SelectedCustomer setter.
      ReloadCustomerData();
    }

    /// <summary>
    /// Empties all five customer lists. The selected customer and the selected items are not
    /// touched.
    /// </summary>
    private void ClearCustomerData()
    {
      ResetMain();
    }

    /// <summary>
    /// Filter for ContainersView: only containers whose LocationId matches the selected location
    /// are shown, and nothing is shown while no location is selected.
    /// </summary>
    private bool ContainersViewFilter(object obj)
    {
      var item = obj as DispatchContainerListForCustomerInformation;
      if (item == null)
      {
        return false;
      }
      if (SelectedCustomerAddress == null)
      {
        return false;
      }
      // The primary entry in SelectedCustomerAddressList uses the customer Id as its Id, so
      // containers whose LocationId equals the customer Id show under that first entry.
      if (item.LocationId == SelectedCustomerAddress.Id)
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Opens the agreement edit modal with both the agreement and customer Ids; agreements are
    /// reloaded on every close, whether or not anything was saved.
    /// </summary>
    private void EditAgreement()
    {
      if (SelectedAgreement == null)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditAgreementClosed;
      Controller.Action("Dispatch", "AgreementEditModal", new { id = SelectedAgreement.Id, customerId = SelectedCustomer.Id }, sinks);
    }

    private void EditAgreementClosed(object sender, ViewResultEventArgs args)
    {
      LoadAgreements();
    }

    private void EditContainer()
    {
      if (SelectedContainer == null)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditContainerClosed;
      // The Id comes from the nested Container, not from the list item itself.
      Controller.Action("Dispatch", "DispatchContainerEditModal", new { id = SelectedContainer.Container.Id }, sinks);
    }

    private void EditContainerClosed(object sender, ViewResultEventArgs args)
    {
      LoadContainers();
    }
        
    /// <summary>
    /// Without a customer this shows the select-customer notice instead of opening the modal.
    /// </summary>
    private void EditCustomer()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditCustomerClosed;
      Controller.Action("Customer", "EditModal", new { id = SelectedCustomer.Id }, sinks);
    }

    /// <summary>
    /// Opens the same customer edit modal on its Addresses tab. Without a customer it returns
    /// without any notice, unlike EditCustomer.
    /// </summary>
    private void EditCustomerAddresses()
    {
      if (SelectedCustomer == null)
      {
        return;
      }

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += AddCustomerAddressClosed;
      Controller.Action("Customer", "EditModal", new { id = SelectedCustomer.Id, tab = "Addresses" }, sinks);
    }

    /// <summary>
    /// The edited customer is converted to a list item and assigned again, which triggers a fresh
    /// load of its dispatch info.
    /// </summary>
    private void EditCustomerClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerEditViewModel;
      if (model == null)
        return;

      var dataModel = model.ConvertToType<CustomerEditViewModel, CustomerListDataViewModel>();
      SelectedCustomer = dataModel;
    }

    /// <summary>
    /// Needs a customer (otherwise the notice is shown) and then a selected location, and it passes
    /// the location's CustomerAddress Id to the hours edit modal.
    /// </summary>
    private void EditLocation()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      if (SelectedLocation == null)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditLocationClosed;
      Controller.Action("Dispatch", "CustomerHoursLocationEditModal", new { customerAddressId = SelectedLocation.CustomerAddress.Id, customerId = SelectedCustomer.Id }, sinks);
    }

    private void EditLocationClosed(object sender, ViewResultEventArgs args)
    {
      LoadLocations();
    }

    private void EditWorkOrder()
    {
      if (SelectedWorkOrder == null)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditWorkOrderClosed;
      Controller.Action("Dispatch", "WorkOrderEditModal", new { id = SelectedWorkOrder.Id, customerId = SelectedCustomer.Id }, sinks);
    }

    private void EditWorkOrderClosed(object sender, ViewResultEventArgs args)
    {
      LoadWorkOrders();
    }

    private void EditWorkOrderFromContainer()
    {
      // Both a null and an empty work order Id on the container mean that there is no service
      // request to open.
      if (SelectedCustomer == null || SelectedContainer?.WorkOrderId == null || SelectedContainer.WorkOrderId == Guid.Empty)
        return;

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += EditWorkOrderFromContainerClosed;
      Controller.Action("Dispatch", "WorkOrderEditModal", new { id = SelectedContainer.WorkOrderId, customerId = SelectedCustomer.Id }, sinks);
    }

    /// <summary>
    /// The service request was opened from the container grid, so the containers reload on close
    /// rather than the work orders.
    /// </summary>
    private void EditWorkOrderFromContainerClosed(object sender, ViewResultEventArgs args)
    {
      LoadContainers();
    }

    /// <summary>
    /// Same Task.Run pattern as UpdateDispatchContainerLocation. It is awaited first in
    /// LoadContainersImplementation.
    /// </summary>
    private Task<GetCustomerAddressesResponse> GetCustomerAddresses(GetCustomerAddressesRequest request)
    {
      return Task.Run(() =>
      {
        var response =
          new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddresses(request)) as GetCustomerAddressesResponse ??
          ServiceHelper.PopulateNullResponse<GetCustomerAddressesResponse>();
        return response;
      });
    }

    /// <summary>
    /// Synchronous. It runs inside the first delegate of AsyncWorker.Execute, whose result is
    /// handed to the completion delegate.
    /// </summary>
    private static GetCustomerAddressHoursListResponse GetCustomerAddressHoursList(
      GetCustomerAddressHoursListRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddressHoursList(request)) as GetCustomerAddressHoursListResponse ??
        ServiceHelper.PopulateNullResponse<GetCustomerAddressHoursListResponse>();
      return response;
    }

    private static GetCustomerDispatchMenuInfoResponse GetCustomerDispatchMenuInfo(
      GetCustomerDispatchMenuInfoRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerDispatchMenuInfo(request)) as GetCustomerDispatchMenuInfoResponse ??
        ServiceHelper.PopulateNullResponse<GetCustomerDispatchMenuInfoResponse>();
      return response;
    }

    /// <summary>
    /// On success the info is stored and then the containers are reloaded, so picking a customer
    /// ends with the containers list once that load also succeeds. A failure shows an error box and
    /// leaves CustomerDispatchInfo unchanged.
    /// </summary>
    private void GetCustomerDispatchMenuInfo(Guid custId)
    {
      AsyncWorker.Execute(
        () => { return GetCustomerDispatchMenuInfo(new GetCustomerDispatchMenuInfoRequest() { CustomerId = custId }); },
        response =>
        {
          if (response.Success)
          {
            CustomerDispatchInfo = response.Info;
            LoadContainers();
            NotifyChanged("CustomerDispatchInfo");
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    private static GetDispatchAgreementListResponse GetDispatchAgreementList(GetDispatchAgreementListRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchAgreementList(request)) as GetDispatchAgreementListResponse ??
        ServiceHelper.PopulateNullResponse<GetDispatchAgreementListResponse>();
      return response;
    }

    /// <summary>
    /// Navigates through FenlaRaController to the container list with no parameters and no close
    /// handler. GetDispatchMaster, GetTripStatus and GetTripScheduler navigate the same way.
    /// </summary>
    private void GetDispatchContainerDetails()
    {
      FenlaRaController.Action("Dispatch", "DispatchContainerList");
    }

    private Task<GetDispatchContainerListForCustomerResponse> GetDispatchContainerListForCustomer(GetDispatchContainerListForCustomerRequest request)
    {
      return Task.Run(() =>
      {
        var response =
          new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerListForCustomer(request)) as GetDispatchContainerListForCustomerResponse ??
          ServiceHelper.PopulateNullResponse<GetDispatchContainerListForCustomerResponse>();
        return response;
      });
    }

    private void GetDispatchMaster()
    {
      FenlaRaController.Action("SubMenu", "DispatchMenu");
    }

    /// <summary>
    /// Wrapped in Task.Run because LoadTaskTypeFunctions awaits it rather than going through
    /// AsyncWorker.
    /// </summary>
    private Task<GetTaskFunctionListResponse> GetTaskFunctionList(GetTaskFunctionListRequest request)
    {
      return Task.Run(() =>
      {
        var response =
          new ServiceHelper().Call<IBackOfficeService>(service => service.GetTaskFunctionList(request)) as GetTaskFunctionListResponse ??
          ServiceHelper.PopulateNullResponse<GetTaskFunctionListResponse>();
        return response;
      });
    }

    private void GetTripScheduler()
    {
      FenlaRaController.Action("Dispatch", "TripPlanScheduler");
    }

    /// <summary>
    /// Synchronous and static. LoadTripsInProcessCount runs it through AsyncWorker, both at start
    /// and on each timer tick.
    /// </summary>
    private static GetTripsInProcessCountResponse GetTripsInProcessCount(
      GetTripsInProcessCountRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripsInProcessCount(request)) as GetTripsInProcessCountResponse ??
        ServiceHelper.PopulateNullResponse<GetTripsInProcessCountResponse>();
      return response;
    }

    private void GetTripStatus()
    {
      FenlaRaController.Action("Dispatch", "TripTaskStatus");
    }
    
    private static GetWorkOrderListResponse GetWorkOrderList(GetWorkOrderListRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrderList(request)) as GetWorkOrderListResponse ??
        ServiceHelper.PopulateNullResponse<GetWorkOrderListResponse>();
      return response;
    }

    private void Initialize()
    {
      // Every collection here is created once and later cleared and refilled, except WorkOrders,
      // which is replaced on each load.
      Labels = new DispatchTouchMenuViewModelLabels();
      TaskTypeFunctions = new ObservableCollection<DispatchTaskTypeFunctionInformation>();
      WorkOrders = new ObservableCollection<WorkOrderListInformation>();
      Agreements = new ObservableCollection<DispatchAgreementListInformation>();
      CustomerLocations = new ObservableCollection<CustomerAddressDispatchHoursDataModel>();
      SelectedCustomerAddressList = new ObservableCollection<CustomerAddressDataViewModel>();
      Containers = new ObservableCollection<DispatchContainerListForCustomerInformation>();
      // ContainersView wraps this Containers instance. Containers should be cleared and refilled
      // rather than replaced, so that the filter and the sort stay attached.
      ContainersView = CollectionViewSource.GetDefaultView(Containers);
      ContainersView.Filter += ContainersViewFilter;
      // Containers are shown oldest DatePlaced first.
      ContainersView.SortDescriptions.Add(new SortDescription("DatePlaced", ListSortDirection.Ascending));
      // This starts the trips-in-process timer. It is stopped and disposed in OnClose when the
      // view is closed.
      AutoLoadTripsInProcessCount();
    }

    /// <summary>
    /// Close is the only command added to Actions. Every other command is exposed as its own
    /// property, and MapCustomerCmd and EditCustomerCmd use the same label text.
    /// </summary>
    private void InitializeButtons()
    {
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ButtonText_Close), false, (a, o) => { Controller.CloseViewForModel(this); }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
      MapCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchCustomerOptions),
        false, (a, o) => { MapCustomer(); });
      EditCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchCustomerOptions),
        false, (a, o) => { EditCustomer(); });
      LookupWorkOrderCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WorkOrder_SingularFirst),
        false, (a, o) => { LookupWorkOrder(); });
      LookupCustomerAddressForContainerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Location_SingularFirst),
        false, (a, o) => { LookupCustomerAddressForContainer(); });
      LookupCustomerAddressForWorkOrderCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Location_SingularFirst),
        false, (a, o) => { LookupCustomerAddressForWorkOrder(); });
      LookupCustomerAddressForAgreementCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Location_SingularFirst),
        false, (a, o) => { LookupCustomerAddressForAgreement(); });
      LookupAgreementCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Agreement_SingularFirst),
        false, (a, o) => { LookupAgreement(); });
      LoadContainersCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchContainer_PluralFirst),
        false, (a, o) => { LoadContainers(); });
      LoadWorkOrdersCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchWorkOrder_Plural),
        false, (a, o) => { LoadWorkOrders(); });
      LoadAgreementsCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchAgreement_Plural),
        false, (a, o) => { LoadAgreements(); });
      LoadLocationsCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchLocation_Plural),
        false, (a, o) => { LoadLocations(); });
      GetDispatchMasterCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ButtonText_DispatchMaster),
        false, (a, o) => { GetDispatchMaster(); });
      GetDispatchContainerDetailsCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchContainer_PluralSecond),
        false, (a, o) => { GetDispatchContainerDetails(); });
      ChangeCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchCustomerChange),
        false, (a, o) => { ChangeCustomer(); });
      NewAgreementCmd =
        new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchAgreement_PluralFirst),
          false, (a, o) => { NewAgreement(); });
      NewWorkOrderCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchWorkOrder_SingularFirst),
          false, (a, o) => { NewWorkOrder(); });
      NewContainerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchContainer_SingularFirst),
        false, (a, o) => { NewContainer(); });
      GetTripStatusCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchTripsInProcess),
        false, (a, o) => { GetTripStatus(); });
      GetTripSchedulerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.DispatchTripScheduler),
        false, (a, o) => { GetTripScheduler(); });
      EditAgreementCmd = new ViewAction("Edit Agreement",
        false, (a, o) => { EditAgreement(); });
      EditWorkOrderCmd = new ViewAction("Edit Service Request",
        false, (a, o) => { EditWorkOrder(); });
      EditContainerCmd = new ViewAction("Edit Container",
        false, (a, o) => { EditContainer(); });
      EditLocationCmd = new ViewAction("Edit Location",
        false, (a, o) => { EditLocation(); });
      // Opens the same add modal as NewWorkOrderCmd, but with fromContainer set, so the selected
      // container's details are passed along.
      NewWorkOrderContainerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.WorkOrder_SingularFirstContainer),
          false, (a, o) => { NewWorkOrder(true); });
      EditWorkOrderContainerCmd = new ViewAction("Edit S.R.",
          false, (a, o) => { EditWorkOrderFromContainer(); });
      AddContainerCmd = new ViewAction("Add Container",
        false, (a, o) => { AddContainer(); });
      EditCustomerAddressesCmd = new ViewAction("Add or Edit Locations",
        false, (a, o) => { EditCustomerAddresses(); });
    }

    private void LoadAgreements()
    {
      LoadAgreementsImplementation();
    }
    
    /// <summary>
    /// The request names only the customer, with CustomerAddressId left null. Nothing happens
    /// without a selected customer.
    /// </summary>
    private void LoadAgreementsImplementation()
    {
      if (SelectedCustomer == null)
        return;

      AsyncWorker.Execute(
        () =>
        {
          return GetDispatchAgreementList(new GetDispatchAgreementListRequest()
          {
            CustomerId = SelectedCustomer.Id,
            CustomerAddressId = null
          });
        },
        response =>
        {
          if (response.Success)
          {
            Agreements.Clear();
            // Agreements are shown newest BeginDate first.
            Agreements.AddRange(response.DispatchAgreements.OrderByDescending(i => i.BeginDate));
            CurrentListDisplay = Helper.GetTextOptionsText(TextBindingName.DispatchAgreement_Plural);
            // The list is filled before its flag is set, so the other three lists are hidden only
            // once the new rows are in place.
            AgreementsIsSelected = true;
            NotifyChanged("Agreements");
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    private void LoadContainers()
    {
      LoadContainersImplementation();
    }

    /// <summary>
    /// Two awaited calls run in order: first the customer's addresses rebuild the location list,
    /// then the containers are fetched. A failed address call is reported and the containers still
    /// load against the old location list.
    /// </summary>
    private async void LoadContainersImplementation()
    {
      if (SelectedCustomer == null)
        return;

      var custAddrResponse = await GetCustomerAddresses(new GetCustomerAddressesRequest() { CustomerId = SelectedCustomer.Id });
      if (custAddrResponse.Success)
      {
        // The selected Id is captured before the list is cleared, because clearing and rebuilding
        // the list can change or clear the current selection.
        var currentSelectedId = SelectedCustomerAddress?.Id;
        SelectedCustomerAddressList.Clear();
        // The customer itself is added as the first location, using the customer Id as its
        // location Id and "Primary" when it has no company name.
        SelectedCustomerAddressList.Add(new CustomerAddressDataViewModel() { Id = SelectedCustomer.Id, CustomerNumber = SelectedCustomer.CustomerNumber, Company = (string.IsNullOrEmpty(SelectedCustomer.Company) ? "Primary" : SelectedCustomer.Company), Address1 = SelectedCustomer.Address1, Address2 = SelectedCustomer.Address2, State = SelectedCustomer.State, Zip = SelectedCustomer.Zip, Country = SelectedCustomer.Country });
        foreach (CustomerAddressInformation address in custAddrResponse.Addresses)
        {
          var model = new CustomerAddressDataViewModel();
          Mapper.Map(address, model);
          SelectedCustomerAddressList.Add(model);
        }
        // Keeps the location that was selected before the reload if it is still in the list;
        // otherwise falls back to the first entry, which is the customer's own primary location.
        SelectedCustomerAddress = currentSelectedId == null ? SelectedCustomerAddressList.FirstOrDefault() : (SelectedCustomerAddressList.FirstOrDefault(x => x.Id == currentSelectedId) ?? SelectedCustomerAddressList.FirstOrDefault());
      }
      else
      {
        StatusMessageHelper.Show("Error Loading Customer Addresses", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
      }

      // SelectedCustomer is read again after the first await, so a customer changed in between is
      // the one whose containers are fetched.
      var response = await GetDispatchContainerListForCustomer(new GetDispatchContainerListForCustomerRequest()
      {
        CustomerId = SelectedCustomer.Id,
      });

      if (response.Success)
      {
        // Cleared and refilled rather than replaced, so ContainersView keeps its filter and
        // DatePlaced sort.
        Containers.Clear();
        Containers.AddRange(response.Containers);
        CurrentListDisplay = Helper.GetTextOptionsText(TextBindingName.DispatchContainer_PluralFirst);
        ContainersIsSelected = true;
        // The view is refreshed after the flag is set, so the filter runs against the location
        // chosen during the address step.
        if (ContainersView != null)
          ContainersView.Refresh();
      }
      else
      {
        StatusMessageHelper.Show("Error Loading Customer Dispatch Containers", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
      }

    }

    private void LoadLocations()
    {
      LoadLocationsImplementation();
    }
    
    /// <summary>
    /// With a callback, the loaded locations go to the callback and the shown list is left as it
    /// is. Without one, the locations list is shown.
    /// </summary>
    private void LoadLocationsImplementation(Action<List<CustomerAddressDispatchHoursDataModel>> callback = null)
    {
      // Nothing happens without a customer, and in that case a callback passed from MapCustomer is
      // never called.
      if (SelectedCustomer == null)
        return;

      AsyncWorker.Execute(
        () =>
        {
          return GetCustomerAddressHoursList(new GetCustomerAddressHoursListRequest()
          {
            CustomerId = SelectedCustomer.Id
          });
        },
        response =>
        {
          if (response.Success)
          {
            CustomerLocations.Clear();
            // Locations are ordered by company name. Each one gets a fresh model whose
            // CustomerAddress is filled by Mapper.Map.
            foreach (var cont in response.AddressHours.OrderBy(i => i.CustomerAddress.Company))
            {
              var model = new CustomerAddressDispatchHoursDataModel();
              model.CustomerAddressDisplay = cont.CustomerAddressDisplay;
              Mapper.Map(cont.CustomerAddress, model.CustomerAddress);
              // Hours are optional. When present they are converted to the client model and
              // SetDisplay is run on them before they are attached.
              if (cont.AddressHour != null)
              {
                var ah = cont.AddressHour.ConvertToType<CustomerAddressHoursInformation, CustomerAddressHoursDataModel>();
                ah.SetDisplay();
                model.AddressHour = ah;
              }
              CustomerLocations.Add(model);
            }
            if (callback == null)
            {
              CurrentListDisplay = Helper.GetTextOptionsText(TextBindingName.DispatchLocation_Plural);
              LocationsIsSelected = true;
              NotifyChanged("CustomerLocations");
            }
            else
              callback.Invoke(CustomerLocations.ToList());
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    /// <summary>
    /// Reads the two back-office permissions and whether mapping is available. These drive the
    /// master, processing and mapping visibility, and the actions are revalidated afterwards.
    /// </summary>
    private void LoadRolePermissions()
    {
      var rolesToCheck = new List<int>();
      rolesToCheck.Add((int)SecurityPermission.BackOfficeProcessing);
      rolesToCheck.Add((int)SecurityPermission.Back_Office_Menu);

      var rolesReceived = Helper.LoadRolesPermissions(rolesToCheck);
      foreach (var rolePermissionItem in rolesReceived)
      {
        // A permission that is not returned leaves its flag at false, so the matching area stays
        // hidden.
        switch ((RoleType)rolePermissionItem.RoleIdentifier)
        {
          case RoleType.Back_Office_Menu:
            _backoffice = rolePermissionItem.RolePermission;
            NotifyChanged("MasterVisibility");
            break;
          case RoleType.BackOfficeProcessing:
            _processing = rolePermissionItem.RolePermission;
            NotifyChanged("ProcessingVisibility");
            break;
        }
      }

      _mapping = DispatchHelper.HasMapping();
      NotifyChanged("MappingVisibility");

      InvalidateAllActions();
    }

    /// <summary>
    /// Asks for the functions of task type None only. Because this is async void, TaskTypeFunctions
    /// stays empty until the awaited call returns.
    /// </summary>
    private async void LoadTaskTypeFunctions()
    {
      var response =
        await GetTaskFunctionList(new GetTaskFunctionListRequest() { TaskTypes = new List<int> { (int)DispatchTaskType.None } });
      if (response.Success)
      {
        TaskTypeFunctions.Clear();
        // The entry with an empty Guid goes first, as a blank choice. The functions returned by
        // the service are then reduced to one per Id and sorted by Name.
        TaskTypeFunctions.Add(new DispatchTaskTypeFunctionInformation() { Id = Guid.Empty });
        // Duplicates keep the first one returned: Ids A, B, A named "Tow", "Dump", "Tow 2" leave A
        // "Tow" and B "Dump", which are then ordered "Dump", "Tow" after the blank entry.
        TaskTypeFunctions.AddRange(response.TaskFunctions.GroupBy(x => x.Id).Select(y => y.First()).OrderBy(z => z.Name));
      }
      else
      {
        StatusMessageHelper.Show("Error getting Dispatch Task Functions", ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
      }
    }

    /// <summary>
    /// Counts trips for YardOptions.YardId and shows them as the label text, a colon and the
    /// number, for example "&lt;label&gt;: 3". A failure shows an error box, and with the timer
    /// that can repeat on every tick.
    /// </summary>
    private void LoadTripsInProcessCount()
    {
      AsyncWorker.Execute(
        () => { return GetTripsInProcessCount(new GetTripsInProcessCountRequest() { YardId = YardOptions.YardId }); },
        response =>
        {
          if (response.Success)
          {
            TripsInProcessCountDisplay =
              $"{Helper.GetTextOptionsText(TextBindingName.DispatchTripsInProcessNum)}: {response.Count}";
            NotifyChanged("TripsInProcessCountDisplay");
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    private void LoadWorkOrders()
    {
      LoadWorkOrdersImplementation();
    }

    private void LoadWorkOrdersImplementation()
    {
      if (SelectedCustomer == null)
        return;

      AsyncWorker.Execute(
        () =>
        {
          // The date range from DateTime.MinValue to 20 years ahead takes in practically every
          // scheduled service request for this yard.
          return GetWorkOrderList(new GetWorkOrderListRequest()
          {
            CustomerId = SelectedCustomer.Id,
            StartDate = DateTime.MinValue,
            EndDate = DateTime.Now.AddYears(20),
            SourceYardIds = new List<Guid> {YardOptions.YardId},
            FromTouchMenu = true
          });
        },
        response =>
        {
          if (response.Success)
          {
            // Completed and closed service requests are left out. The rest are shown newest
            // DateScheduled first.
            WorkOrders = new ObservableCollection<WorkOrderListInformation>(
              response.WorkOrders.Where(x => x.WorkOrderStatus != (int)DispatchWorkOrderStatus.Completed && x.WorkOrderStatus != (int)DispatchWorkOrderStatus.Closed)
                .OrderByDescending(
                  i => i.DateScheduled));
            CurrentListDisplay = Helper.GetTextOptionsText(TextBindingName.DispatchWorkOrder_Plural);
            WorkOrdersIsSelected = true;
            NotifyChanged("WorkOrders");
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    /// <summary>
    /// Without a company, the customer name sent to the lookup is the first and last name joined by
    /// a space. LookupWorkOrder and LookupCustomerAddress build the name the same way.
    /// </summary>
    private void LookupAgreement()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += LookupAgreementClosed;
      Controller.Action("Dispatch", "AgreementLookup", new { customerId = SelectedCustomer.Id, customerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? string.Format("{0} {1}", SelectedCustomer.FirstName, SelectedCustomer.LastName) : SelectedCustomer.Company }, sinks);
    }

    private void LookupAgreementClosed(object sender, ViewResultEventArgs args)
    {
      // Only a result that is not a LookupAgreementViewModel is ignored. Any other close goes on
      // to UpdateWorkOrderAgreement, which returns without a selected service request.
      var model = args.ViewResult.Model as LookupAgreementViewModel;
      if (model == null)
        return;

      // Clearing the pick sends a null agreement Id and a null number, which unlinks the agreement
      // from the selected service request.
      UpdateWorkOrderAgreement(model.SelectedAgreement != null ? model.SelectedAgreement.Id : new Guid?(), model.SelectedAgreement != null ? model.SelectedAgreement.DispatchAgreementNumber : new long?());
    }

    /// <summary>
    /// Before the lookup opens, the item that matches the type must be selected, or a notice is
    /// shown. The close lambda captures type, so one handler serves all three kinds.
    /// </summary>
    private void LookupCustomerAddress(DispatchCustomerAddressLookupType type)
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      switch (type)
      {
        case DispatchCustomerAddressLookupType.WorkOrder:
          if (SelectedWorkOrder == null)
          {
            Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DispatchNoWorkOrderSelected));
            return;
          }
          break;
        case DispatchCustomerAddressLookupType.Agreement:
          if (SelectedAgreement == null)
          {
            Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DispatchNoAgreementSelected));
            return;
          }
          break;
        case DispatchCustomerAddressLookupType.Container:
          if (SelectedContainer == null)
          {
            Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DispatchNoContainerSelected));
            return;
          }
          break;
      }

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += (a, o) => LookupCustomerAddressClosed(type, o);
      Controller.Action("Customer", "CustomerAddressLookup", new { customerId = SelectedCustomer.Id, name = (string.IsNullOrEmpty(SelectedCustomer.Company) ? string.Format("{0} {1}", SelectedCustomer.FirstName, SelectedCustomer.LastName) : SelectedCustomer.Company) }, sinks);
    }

    /// <summary>
    /// The selected service request, agreement or container is read at close time, and its Id
    /// becomes the LookupTypeId sent to the service.
    /// </summary>
    private void LookupCustomerAddressClosed(DispatchCustomerAddressLookupType type, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerAddressLookupViewModel;
      if (model == null || model.SelectedAddress == null)
        return;

      switch (type)
      {
        // Any lookup type other than the three handled below is ignored.
        default:
          return;
        case DispatchCustomerAddressLookupType.WorkOrder:
          // A selected address without its own Id stands for the customer's primary address, so
          // the customer Id is used as the location Id.
          UpdateLocation(type, SelectedWorkOrder.Id, !model.SelectedAddress.Id.HasValue ? model.SelectedAddress.CustomerId : model.SelectedAddress.Id.Value, model.SelectedAddress.AddressType);
          break;
        case DispatchCustomerAddressLookupType.Agreement:
          UpdateLocation(type, SelectedAgreement.Id, !model.SelectedAddress.Id.HasValue ? model.SelectedAddress.CustomerId : model.SelectedAddress.Id.Value, model.SelectedAddress.AddressType);
          break;
        case DispatchCustomerAddressLookupType.Container:
          UpdateLocation(type, SelectedContainer.Container.Id, !model.SelectedAddress.Id.HasValue ? model.SelectedAddress.CustomerId : model.SelectedAddress.Id.Value, model.SelectedAddress.AddressType);
          break;
      }
    }

    private void LookupCustomerAddressForAgreement()
    {
      LookupCustomerAddress(DispatchCustomerAddressLookupType.Agreement);
    }

    private void LookupCustomerAddressForContainer()
    {
      LookupCustomerAddress(DispatchCustomerAddressLookupType.Container);
    }

    private void LookupCustomerAddressForWorkOrder()
    {
      LookupCustomerAddress(DispatchCustomerAddressLookupType.WorkOrder);
    }

    private void LookupWorkOrder()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += LookupWorkOrderClosed;
      Controller.Action("Dispatch", "WorkOrderLookup", new { customerId = SelectedCustomer.Id, customerName = string.IsNullOrEmpty(SelectedCustomer.Company) ? string.Format("{0} {1}", SelectedCustomer.FirstName, SelectedCustomer.LastName) : SelectedCustomer.Company }, sinks);
    }

    private void LookupWorkOrderClosed(object sender, ViewResultEventArgs args)
    {
    }

    private void MapCustomer()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      // Locations are loaded first if none are cached. After that, the cached list is mapped as it
      // is, without a reload.
      if (!CustomerLocations.Any())
      {
        // The load hands its result to MapCustomerImplementation, so the locations list is filled
        // but not switched into view.
        LoadLocationsImplementation(MapCustomerImplementation);
      }
      else
        MapCustomerImplementation(CustomerLocations);
    }

    /// <summary>
    /// ReferenceId and MapReferenceId both carry the address Id. Every marker uses the customer
    /// address type and its icon.
    /// </summary>
    private void MapCustomerImplementation(IEnumerable<CustomerAddressDispatchHoursDataModel> locations)
    {
      // A latitude or longitude of 0 is sent as null, which marks the coordinate as unknown rather
      // than a real zero.
      var mapData = locations.Select(cont => new MapAddressDataModel()
      {
        Type = AddressType.Customer,
        Description = cont.CustomerAddress.Address1,
        ReferenceId = cont.CustomerAddress.Id,
        MapReferenceId = cont.CustomerAddress.Id,
        Latitude = (!cont.CustomerAddress.Latitude.Equals(0)) ? cont.CustomerAddress.Latitude : null,
        Longitude = (!cont.CustomerAddress.Longitude.Equals(0)) ? cont.CustomerAddress.Longitude : null,
        Address1 = cont.CustomerAddress.Address1,
        Address2 = cont.CustomerAddress.Address2,
        City = cont.CustomerAddress.City,
        State = cont.CustomerAddress.State,
        Zip = cont.CustomerAddress.Zip,
        Country = cont.CustomerAddress.Country,
        IconModel = new IconDataViewModel(AddressType.Customer)
      }).ToList();

      // The map is opened with no close handler, so nothing reloads when it closes.
      Controller.Action("Dispatch", "GeolocationMap", new { addresses = mapData }, null);
    }

    private void NewAgreement()
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      // The .Result call blocks until the Action task finishes. The reload is hooked up only when
      // the result is a ViewResult.
      var action = Controller.Action("Dispatch", "AgreementAddModal", new { customerId = SelectedCustomer.Id }, null).Result as ViewResult;
      if (action != null)
        action.ViewClosed += (s, e) =>
        {
          // ReloadCustomerData reloads whichever list is shown at close time, which need not be
          // agreements.
          ReloadCustomerData();
        };
    }
    
    /// <summary>
    /// Unlike the other add commands, this one does not require a selected customer.
    /// </summary>
    private void NewContainer()
    {
      // A new container is started with an empty location Id, so it is not tied to the selected
      // location.
      var action = Controller.Action("Dispatch", "DispatchContainerAddModal", new { locationId = Guid.Empty }, null).Result as ViewResult;
      if (action != null)
        action.ViewClosed += (s, e) =>
        {
          ReloadCustomerData();
        };
    }

    private void NewWorkOrder(bool fromContainer = false)
    {
      if (SelectedCustomer == null)
      {
        SelectCustomerDisplay();
        return;
      }

      // A service request created from a container needs a selected container. Its task function
      // and commodity are passed as Guid.Empty when they are not set.
      if (fromContainer && SelectedContainer == null)
      {
        SelectContainerDisplay();
        return;
      }

      ViewResult action;
      if (!fromContainer)
        action = Controller.Action("Dispatch", "WorkOrderAddModal", new { customerId = SelectedCustomer.Id }, null).Result as ViewResult;
      else
        action = Controller.Action("Dispatch", "WorkOrderAddModal", new { customerId = SelectedCustomer.Id, containerId = SelectedContainer.Container.Id, customerAddressId = SelectedCustomerAddress.Id, taskTypeFunctionId = SelectedContainer.TaskTypeFunctionId ?? Guid.Empty, commodityId = SelectedContainer.Container.CommodityId ?? Guid.Empty }, null).Result as ViewResult;

      if (action != null)
        action.ViewClosed += (s, e) =>
        {
          ReloadCustomerData();
        };
    }

    /// <summary>
    /// Stops and releases the five-minute timer, so the count is not refreshed after the view has
    /// closed. Setting the field to null makes a second close do nothing.
    /// </summary>
    private void OnClose()
    {
      if (_t != null)
      {
        _t.Stop();
        _t.Dispose();
        _t = null;
      }
    }

    /// <summary>
    /// Reloads only the list that is currently shown. If no list is selected, nothing is reloaded.
    /// </summary>
    private void ReloadCustomerData()
    {
      if (ContainersIsSelected)
        LoadContainers();
      else if (WorkOrdersIsSelected)
        LoadWorkOrders();
      else if (LocationsIsSelected)
        LoadLocations();
      else if (AgreementsIsSelected)
        LoadAgreements();
    }

    /// <summary>
    /// Containers is cleared rather than replaced, so ContainersView stays attached to it.
    /// </summary>
    private void ResetMain()
    {
      WorkOrders.Clear();
      Agreements.Clear();
      CustomerLocations.Clear();
      SelectedCustomerAddressList.Clear();
      Containers.Clear();
    }

    /// <summary>
    /// Shows the same no-container notice that LookupCustomerAddress uses for the container type.
    /// </summary>
    private void SelectContainerDisplay()
    {
      Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DispatchNoContainerSelected));
    }

    private void SelectCustomerDisplay()
    {
      Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DispatchCustomerSelect));
    }
    
    /// <summary>
    /// Awaited inside the message box callback in ChangeCustomerClosed, so the service call does
    /// not run on the thread that raised the callback.
    /// </summary>
    private Task<UpdateCustomerIsDispatchResponse> UpdateCustomerIsDispatch(UpdateCustomerIsDispatchRequest request)
    {
      return Task.Run(() =>
      {
        var response =
          new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCustomerIsDispatch(request)) as UpdateCustomerIsDispatchResponse ??
          ServiceHelper.PopulateNullResponse<UpdateCustomerIsDispatchResponse>();
        return response;
      });
    }

    private static UpdateDispatchLocationIdResponse UpdateDispatchLocationId(UpdateDispatchLocationIdRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateDispatchLocationId(request)) as UpdateDispatchLocationIdResponse ??
        ServiceHelper.PopulateNullResponse<UpdateDispatchLocationIdResponse>();
      return response;
    }

    /// <summary>
    /// The last argument from LookupCustomerAddressClosed is the picked address's AddressType, and
    /// that text is what gets copied onto the item's address field after success.
    /// </summary>
    private void UpdateLocation(DispatchCustomerAddressLookupType type, Guid lookupTypeId, Guid locationId, string locationDesc)
    {
      AsyncWorker.Execute(
        () =>
        {
          return UpdateDispatchLocationId(new UpdateDispatchLocationIdRequest()
          {
            LookupType = type,
            LocationId = locationId,
            LookupTypeId = lookupTypeId,
            UserId = FenlaRaPrincipal.CurrentUserId
          });
        },
        response =>
        {
          if (response.Success)
          {
            // After the service confirms, the new location is copied onto the matching local item,
            // so the grid updates without a reload. If the item was deselected in the meantime,
            // nothing is copied.
            switch (type)
            {
              // Other lookup types change nothing locally, even after a successful update.
              default: return;
              case DispatchCustomerAddressLookupType.WorkOrder:
              if (SelectedWorkOrder == null)
                break;
              SelectedWorkOrder.CustomerAddressId = locationId;
              SelectedWorkOrder.CustomerAddress = locationDesc;
              NotifyChanged("SelectedWorkOrder");
              break;
              case DispatchCustomerAddressLookupType.Agreement:
              if (SelectedAgreement == null)
                break;
              SelectedAgreement.CustomerAddressId = locationId;
              SelectedAgreement.CustomerAddress = locationDesc;
              NotifyChanged("SelectedAgreement");
              break;
              case DispatchCustomerAddressLookupType.Container:
              if (SelectedContainer == null)
                break;
              SelectedContainer.Container.LocationId = locationId;
              SelectedContainer.Location = locationDesc;
              NotifyChanged("SelectedContainer");
              break;
            }
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }

    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI thread.
    /// </summary>
    private void UpdateTripsInProcessCount(object sender, ElapsedEventArgs e)
    {
      LoadTripsInProcessCount();
    }

    private static UpdateWorkOrderAgreementResponse UpdateWorkOrderAgreement(UpdateWorkOrderAgreementRequest request)
    {
      var response =
        new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateWorkOrderAgreement(request)) as UpdateWorkOrderAgreementResponse ??
        ServiceHelper.PopulateNullResponse<UpdateWorkOrderAgreementResponse>();
      return response;
    }

    /// <summary>
    /// The work order is captured before the call, so the result is written to that item even if
    /// the selection changes while the call runs. Only the agreement Id is sent; agrNum is stored
    /// locally after success.
    /// </summary>
    private void UpdateWorkOrderAgreement(Guid? agreementId, long? agrNum)
    {
      var workOrder = SelectedWorkOrder;
      if (workOrder == null)
        return;

      AsyncWorker.Execute(
        () =>
        {
          return UpdateWorkOrderAgreement(new UpdateWorkOrderAgreementRequest()
          {
            WorkOrderId = workOrder.Id,
            AgreementId = agreementId
          });
        },
        response =>
        {
          if (response.Success)
          {
            workOrder.AgreementId = agreementId;
            workOrder.RelatedAgreementNumber = agrNum;
            NotifyChanged("SelectedWorkOrder");
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        },
        this,
        status: ModelStatus.Updating);
    }
  }
}
