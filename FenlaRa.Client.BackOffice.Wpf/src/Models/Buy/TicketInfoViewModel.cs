/*
 * Backs a WPF back-office ticket-details screen. It copies a ticket into bindable properties and
 * lets the user pick customer, pay-to and carrier contacts, a vehicle and trailer, a related
 * service request and ticket approvals, and it launches camera, scan and fingerprint capture. The
 * constructor starts a background load that maps the ticket into this object, then builds the
 * toolbar actions and the four tabs. Each lookup opens another view through Controller.Action and
 * writes its result back into these properties from a ViewClosed callback. Static wrappers make
 * the service calls and replace a null reply with a helper-built response, and approval changes
 * are saved by sending the whole Approvals list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
  /// <summary>
  /// Derives from the framework ViewModel, whose Actions list, NotifyChanged and
  /// InvalidateAllActions this class uses. Notifying setters pass their own property name so WPF
  /// bindings refresh, while auto-properties change silently until a NotifyChanged("") refresh.
  /// </summary>
  public class TicketInfoViewModel : ViewModel
  {
    /// <summary>
    /// Permission flags filled by LoadRolePermissions. They start false, so the Remove and Edit
    /// approval buttons stay collapsed until a role granting them is read.
    /// </summary>
    private bool _canRemoveApproval;
    private bool _canEditApproval;
    /// <summary>
    /// Backing value of FreightTicketCost. When it is non-zero it takes precedence over FreightCost
    /// in FreightDisplay and locks FreightCost editing.
    /// </summary>
    private decimal _freightTicketCost;
    private bool _freightCostEnabled;
    private string _vehicleColor;
    private string _vehicleYear;
    private string _vehicleMake;
    private string _vehicleModel;
    private string _vehicleBody;
    private string _vehiclePlate;
    private string _vehicleState;
    private string _trailerMake;
    private string _trailerModel;
    private string _trailerBody;
    private string _trailerPlate;
    private string _trailerState;
    private bool _printPrices;
    private string _payToNumber;
    private string _payToCompany;
    private string _carrierNumber;
    /// <summary>
    /// Created up front so the transport-type list exists while the background load fills it; items
    /// are added to this same instance.
    /// </summary>
    private ObservableCollection<UserDefinedComboListViewModel> _transportType = new ObservableCollection<UserDefinedComboListViewModel>();
    private string _carrierCompany;
    private Guid? _relatedWorkOrderId;
    private string _relatedWorkOrderNumber;
    /// <summary>
    /// Tab list, selected tab and the name of the view shown for it. Changing the selected tab sets
    /// _mainView through SetView.
    /// </summary>
    private ObservableCollection<TicketInfoTabItem> _ticketInfoTabItems;
    private string _mainView;
    private TicketInfoTabItem _selectedTicketInfoTabItem;
    private DateTime _dateCreated;
    private DateTime? _customerShipDate;

    #region Constructor

    /// <summary>
    /// GetTransportTypes only starts background work, and that work's completion maps the ticket
    /// into this object later, so the ticket's values are not yet present when the following lines
    /// run. LoadActions runs before LoadTabItems, so the actions already exist when selecting the
    /// first tab calls InvalidateAllActions.
    /// </summary>
    public TicketInfoViewModel(TicketDataViewModel ticket)
    {
      GetTransportTypes(ticket);
      LoadActions();
      DeliveryVehicle = new DeliveryVehicleDataViewModel();
      // Builds the tabs, selects the General tab and reads the approval role permissions.
      LoadTabItems(ticket.Approvals != null);
    }

    #endregion

    #region Properties

    /// <summary>
    /// Bound to the clear button on an approval. DeleteUser marks the selected approval Void
    /// locally, and the change reaches the server only when the approvals are saved.
    /// </summary>
    public ViewAction DeleteUserCommand { get; set; }

    /// <summary>
    /// Builds a new list from the TicketApprovalStatus enum on every read, for binding the status
    /// choices.
    /// </summary>
    public List<EnumsForBinding<TicketApprovalStatus>> ApprovalStatusList
    {
      get { return EnumSupport.GetEnumForBinding<TicketApprovalStatus>(); }
    }

    /// <summary>
    /// Collapsed unless the Remove_Ticket_Approval role grants permission; LoadRolePermissions
    /// raises the refresh for it.
    /// </summary>
    public Visibility RemoveApprovalVisibility
    {
      get { return _canRemoveApproval == false ? Visibility.Collapsed : Visibility.Visible; }
    }

    public Visibility EditApprovalVisibility
    {
      get { return _canEditApproval == false ? Visibility.Collapsed : Visibility.Visible; }
    }

    public string JobNumber { get; set; }
    public string BolNumber { get; set; }
    public string CustomerReferanceNumber { get; set; }

    public DateTime? CustomerShipDate
    {
      get { return _customerShipDate; }
      set
      {
        _customerShipDate = value;
        NotifyChanged("CustomerShipDate");
      }
    }

    /// <summary>
    /// A plain List, so adding to it or changing it raises nothing. Code that changes it rebuilds
    /// or replaces the list and then calls NotifyChanged("Approvals").
    /// </summary>
    public List<ApprovalListTicketViewModel> Approvals { get; set; }

    /// <summary>
    /// Set by the view's selection without notification. DeleteUser returns when it is null, while
    /// GetUsersResults expects it to be set.
    /// </summary>
    public ApprovalListTicketViewModel SelectedApproval { get; set; }

    /// <summary>
    /// Approvals are kept only for approvers whose yard permissions include this yard.
    /// </summary>
    public Guid YardId { get; set; }
    public CustomerListDataViewModel Customer { get; set; }
    public Guid CustomerId { get; set; }
    public Guid TicKetHeadId { get; set; }
    public Guid VehicleId { get; set; }
    public Guid TrailerId { get; set; }
    public Guid Id { get; set; }
    public int ReceiptNumber { get; set; }
    public string Description { get; set; }
    /// <summary>
    /// A Closed status, together with the yard and computer image settings, makes a customer change
    /// also save the ID image.
    /// </summary>
    public TicketHeaderStatus TicketStatus { get; set; }

    public DateTime DateCreated
    {
      get { return _dateCreated; }
      set
      {
        _dateCreated = value;
        NotifyChanged("DateCreated");
      }
    }

    public Guid PayToId { get; set; }
    public Guid CarrierId { get; set; }
    public string FirstName { get; set; }
    public string LastName { get; set; }
    public string IdNumber { get; set; }
    /// <summary>
    /// Manual freight amount. It raises no change notification and is zeroed whenever
    /// FreightTicketCost is set to a non-zero value.
    /// </summary>
    public decimal FreightCost { get; set; }

    /// <summary>
    /// Setting a non-zero ticket freight locks the manual FreightCost and clears it to zero;
    /// setting zero unlocks it. The setter then notifies FreightDisplay so the caption shows the
    /// amount that now applies.
    /// </summary>
    public decimal FreightTicketCost
    {
      get { return _freightTicketCost; }
      set
      {
        _freightTicketCost = value;
        if (_freightTicketCost != decimal.Zero)
        {
          FreightCostEnabled = false;
          FreightCost = decimal.Zero;
        }
        else
        {
          FreightCostEnabled = true;
        }
        NotifyChanged("FreightDisplay");
      }
    }

    public bool FreightCostEnabled
    {
      get { return _freightCostEnabled; }
      set
      {
        _freightCostEnabled = value;
        NotifyChanged("FreightCostEnabled");
      }
    }

    public string FreightDisplay
    {
      get
      {
        // The caption comes from the first TextOptions entry bound to Freight, and First throws if
        // there is none. The ticket freight is shown when it is non-zero, otherwise the manual
        // freight, with two decimals. Example: FreightTicketCost 0 and FreightCost 7.5 give
        // caption + " $:7.50", and FreightTicketCost 12 gives caption + " $:12.00".
        return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Freight).Text + " $:" +
               (FreightTicketCost == decimal.Zero
                 ? string.Format("{0:0.00}", FreightCost)
                 : string.Format("{0:0.00}", FreightTicketCost));
      }
    }

    public string Source { get; set; }
    public Guid? TransportUdlvId { get; set; }
    /// <summary>
    /// Filled by GetVehicleMake from the customer's vehicles and handed to the vehicle picker.
    /// </summary>
    public List<QuickCustomerVehicleDataViewModel> VehicleList { get; set; }

    /// <summary>
    /// Display text for the vehicle. The matching ids are separate properties below and are written
    /// together with this text only in EditVehicleViewModelClosed.
    /// </summary>
    public string VehicleColor
    {
      get { return _vehicleColor; }
      set
      {
        _vehicleColor = value;
        NotifyChanged("VehicleColor");
      }
    }

    public string VehicleYear
    {
      get { return _vehicleYear; }
      set
      {
        _vehicleYear = value;
        NotifyChanged("VehicleYear");
      }
    }

    public string VehicleMake
    {
      get { return _vehicleMake; }
      set
      {
        _vehicleMake = value;
        NotifyChanged("VehicleMake");
      }
    }

    public string VehicleModel
    {
      get { return _vehicleModel; }
      set
      {
        _vehicleModel = value;
        NotifyChanged("VehicleModel");
      }
    }

    public string VehicleBody
    {
      get { return _vehicleBody; }
      set
      {
        _vehicleBody = value;
        NotifyChanged("VehicleBody");
      }
    }

    public string VehiclePlate
    {
      get { return _vehiclePlate; }
      set
      {
        _vehiclePlate = value;
        NotifyChanged("VehiclePlate");
      }
    }

    public string VehicleState
    {
      get { return _vehicleState; }
      set
      {
        _vehicleState = value;
        NotifyChanged("VehicleState");
      }
    }

    /// <summary>
    /// Trailer display text, set from the vehicle editor result together with the trailer ids.
    /// </summary>
    public string TrailerMake
    {
      get { return _trailerMake; }
      set
      {
        _trailerMake = value;
        NotifyChanged("TrailerMake");
      }
    }

    public string TrailerModel
    {
      get { return _trailerModel; }
      set
      {
        _trailerModel = value;
        NotifyChanged("TrailerModel");
      }
    }

    public string TrailerBody
    {
      get { return _trailerBody; }
      set
      {
        _trailerBody = value;
        NotifyChanged("TrailerBody");
      }
    }

    public string TrailerPlate
    {
      get { return _trailerPlate; }
      set
      {
        _trailerPlate = value;
        NotifyChanged("TrailerPlate");
      }
    }

    public string TrailerState
    {
      get { return _trailerState; }
      set
      {
        _trailerState = value;
        NotifyChanged("TrailerState");
      }
    }

    /// <summary>
    /// Lookup ids for the vehicle and trailer. EditVehicleViewModelClosed writes them from the
    /// selected vehicle and trailer or resets some of them to Guid.Empty.
    /// </summary>
    public Guid? VehicleColorId { get; set; }
    public Guid? VehicleMakeId { get; set; }
    public Guid? VehicleModelId { get; set; }
    public Guid? VehicleBodyId { get; set; }
    public Guid? TrailerMakeId { get; set; }
    public Guid? TrailerModelId { get; set; }
    public Guid? TrailerBodyId { get; set; }
    public int Passengers { get; set; }
    public int NumberOfCars { get; set; }
    public int Tires { get; set; }
    public string Container { get; set; }
    public string PurchaseOrderNumber { get; set; }
    public string Contract { get; set; }
    public bool LegalOwner { get; set; }

    public bool PrintPrices
    {
      get { return _printPrices; }
      set
      {
        _printPrices = value;
        NotifyChanged("PrintPrices");
      }
    }

    public string CustomerNotes { get; set; }
    public string PayToNotes { get; set; }
    public string CarrierNotes { get; set; }
    public string CustomerNumber { get; set; }
    public string Company { get; set; }

    /// <summary>
    /// Pay-to and carrier numbers and names notify, so lookup results show at once; the matching
    /// PayToId and CarrierId are plain properties.
    /// </summary>
    public string PayToNumber
    {
      get { return _payToNumber; }
      set
      {
        _payToNumber = value;
        NotifyChanged("PayToNumber");
      }
    }

    public string PayToCompany
    {
      get { return _payToCompany; }
      set
      {
        _payToCompany = value;
        NotifyChanged("PayToCompany");
      }
    }

    public string CarrierNumber
    {
      get { return _carrierNumber; }
      set
      {
        _carrierNumber = value;
        NotifyChanged("CarrierNumber");
      }
    }

    /// <summary>
    /// The setter raises no notification. The loader adds items to the existing collection, and
    /// ObservableCollection reports those additions itself.
    /// </summary>
    public ObservableCollection<UserDefinedComboListViewModel> TransportType
    {
      get { return _transportType; }
      set { _transportType = value; }
    }

    public string CarrierCompany
    {
      get { return _carrierCompany; }
      set
      {
        _carrierCompany = value;
        NotifyChanged("CarrierCompany");
      }
    }

    public string IdState { get; set; }
    public DateTime Date { get; set; }
    public string TimeIn
    {
      get
      {
        // Formats Date as 12-hour time with an AM/PM designator; in an English culture 14:05 gives
        // "02:05 PM". The property is read-only and not notified, so it updates on a full refresh.
        return Date.ToString("hh:mm tt");
      }
    }
    public long TicketNumber { get; set; }

    public ViewAction LookupPayToCmd { get; set; }
    public ViewAction LookupCustomerCmd { get; set; }
    public ViewAction LookupCarrierCmd { get; set; }
    public ViewAction GetVehicleCmd { get; set; }
    public ViewAction RemoveApprovalCmd { get; set; }
    public ViewAction EditApprovalCmd { get; set; }
    public ViewAction WorkOrderSearchCommand { get; set; }
    /// <summary>
    /// Created in the constructor. ShowVehicleInfoView copies this object's values into it before
    /// passing it to the editor.
    /// </summary>
    public DeliveryVehicleDataViewModel DeliveryVehicle { get; set; }

    public String WorkOrderNumberDisplay
    {
      get
      {
        // Service-request caption from the text options followed by " #"; a caption of "Request"
        // becomes "Request #".
        return Helper.GetTextOptionsText(TextBindingName.ServiceRequestNumber) + " #";
      }
    }

    /// <summary>
    /// Set by the work-order lookup and, when the ticket already names a work order, by the
    /// work-order reply during loading.
    /// </summary>
    public Guid? RelatedWorkOrderId
    {
      get { return _relatedWorkOrderId; }
      set
      {
        _relatedWorkOrderId = value;
        NotifyChanged("RelatedWorkOrderId");
      }
    }

    public string RelatedWorkOrderNumber
    {
      get { return _relatedWorkOrderNumber; }
      set
      {
        _relatedWorkOrderNumber = value;
        NotifyChanged("RelatedWorkOrderNumber");
      }
    }

    #endregion

    #region Methods

    #region Load Info

    /// <summary>
    /// Registers the toolbar actions and creates the commands the views bind to. A device action is
    /// added only when its setting is present at the time this runs, and its can-execute check
    /// reads the same setting again.
    /// </summary>
    private void LoadActions()
    {
      // Enabled only while the Approvals tab is selected. The check reads
      // SelectedTicketInfoTabItem, which LoadTabItems sets to the General tab.
      Actions.Add(new ViewAction("Add Approval", false,
       (a, o) => { LookupApproval(); }, (a, o) =>  SelectedTicketInfoTabItem.TicketInfoTabType == TicketInfoTabType.Approvals,
       "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000));


      // One switch controls the three picture actions; when it is off, none of them is registered.
      if (ComputerSettings.AllowBuyPictureAccess)
      {
        Actions.Add(new ViewAction("View Pix", false,
                                   (a, o) => ViewPicture(),
                                   (a, o) => ComputerSettings.AllowBuyPictureAccess,
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-Pictures", "", "", 10000));

        Actions.Add(new ViewAction("Take Manual Pix", false,
                                   (a, o) => ManualPictures(),
                                   (a, o) => ComputerSettings.AllowBuyPictureAccess,
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-Photo", "", "", 10000));

        Actions.Add(new ViewAction("View Customer Scans", false,
                                   (a, o) => ViewCustomerScans(),
                                   (a, o) => ComputerSettings.AllowBuyPictureAccess,
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-Preview", "", "", 10000));
      }

      // A configured document camera name adds Save Doc Scans. The fingerprint scanner and
      // identification camera settings below work the same way.
      if (!string.IsNullOrEmpty((ComputerSettings.DocumentCamera)))
        Actions.Add(new ViewAction("Save Doc Scans", false,
                                   (a, o) => SaveDocScans(),
                                   (a, o) => !string.IsNullOrEmpty((ComputerSettings.DocumentCamera)),
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-OpenFile", "", "", 10000));

      if (!string.IsNullOrEmpty((ComputerSettings.FingerprintScanner)))
        Actions.Add(new ViewAction("Take Thumbprint", false,
                                   (a, o) => ThumbprintRead(),
                                   (a, o) => !string.IsNullOrEmpty((ComputerSettings.FingerprintScanner)),
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-Like", "", "", 10000));

      if (!string.IsNullOrEmpty((ComputerSettings.IdentificationCamera)))
        Actions.Add(new ViewAction("Scan License", false,
                                   (a, o) => ScanLicense(),
                                   (a, o) => !string.IsNullOrEmpty((ComputerSettings.IdentificationCamera)),
                                   "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                   "CODE.Framework-Icon-Webcam", "", "", 10000));

      Actions.Add(new CloseCurrentViewAction(this, "Close", true));
      // All three lookup commands open the same lookup view with a different ContactLookupType.
      // RefreshPayToInfo reads that type back from the closing model to decide which fields to
      // fill.
      LookupCustomerCmd = new ViewAction("Lookup Name", false, (bCmd, o) => CustomerLookup(ContactLookupType.Customer));
      LookupPayToCmd = new ViewAction("Lookup Name", false, (bCmd, o) => CustomerLookup(ContactLookupType.PayTo));
      LookupCarrierCmd = new ViewAction("Lookup Name", false, (bCmd, o) => CustomerLookup(ContactLookupType.Carrier));
      // The caption comes from the text options; the command voids the selected approval.
      DeleteUserCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClearText), false, (bCmd, o) => DeleteUser());
      // Remove and Save approval both end in SaveTicketApproval; Remove voids every approval
      // first.
      RemoveApprovalCmd = new ViewAction("Remove Approval", false, (bCmd, o) => RemoveApproval());
      EditApprovalCmd = new ViewAction("Save Approval", false, (bCmd, o) => EditApproval());
      GetVehicleCmd = new ViewAction("Vehicle", false, (bCmd, o) => ShowVehicleInfoView());
        WorkOrderSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.LookupServiceRequest), false, (bCmd, o) => LookupWorkOrder());
    }

    #endregion

        private void LookupWorkOrder()
        {
            // Opens the Dispatch work-order lookup, and WorkOrderLookupClosed handles its result.
            Controller.Action("Dispatch", "WorkOrderLookupForTicket", null, new ViewResultEventSinks { ViewClosed = WorkOrderLookupClosed });
        }

        private void WorkOrderLookupClosed(object sender, ViewResultEventArgs args)
        {
                var model = args.ViewResult.Model as LookupWorkOrderForBuyViewModel;

                // A cancelled or missing result leaves the ticket unchanged.
                if (model == null || model.IsCancel) return;

                // With no work order selected, the id becomes null and the number becomes empty.
                // The null-conditional makes the whole chain null, and ?? turns that into an empty
                // string.
                RelatedWorkOrderId = model.SelectedWorkOrder?.Id;
                RelatedWorkOrderNumber = model.SelectedWorkOrder?.WorkOrderNumber.ToString() ?? String.Empty;
                // The question is asked even when no request was selected. On Yes, the customer
                // is changed only when a request was selected.
                MessageBoxHelper.ShowQuestion("The selected service request has been changed.  Do you want to change the customer as well?", "Service Request Changing", MessageBoxButtons.YesNo, x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes && model.SelectedWorkOrder != null)
                    {

                        // The customer is fetched by the work order's CustomerId. If the call
                        // fails, nothing changes and no message is shown.
                        var request = new GetCustomerListInformationRequest { Id = model.SelectedWorkOrder.CustomerId };
                        var response = GetCustomerListInformation(request);

                        if(response.Success)
                        {
                            // CustomerId is set before LoadCustomerTicketInfo, which reads it when
                            // its background work runs.
                            CustomerId = model.SelectedWorkOrder.CustomerId;
                       
                            var customer = new CustomerListDataViewModel();
                            // Copies the matching members of the service customer onto a new view
                            // model, which then becomes Customer.
                            CODE.Framework.Core.Utilities.Mapper.Map(response.Customer, customer);
                            Customer = customer;
                            CustomerNumber = customer.CustomerNumber;
                            // Fallback for a customer without a company is FirstName then
                            // LastName: first "A" and last "B" give "A B".
                            Company = string.IsNullOrEmpty(customer.Company)
                                        ? customer.FirstName + " " + customer.LastName
                                        : customer.Company;
                           
                            // The customer info is loaded asynchronously, so Company and
                            // CustomerNumber are set above for SaveIdToJPegger below.
                            LoadCustomerTicketInfo();
                            // The ID image is saved only for a closed ticket when the yard option
                            // is on and both the form PDF directory and the identification camera
                            // are configured; skipCheck is passed as true.
                            if (TicketStatus == TicketHeaderStatus.Closed &&
                                YardOptions.JpeggerSaveIdImageOnTicketClose
                                && !string.IsNullOrEmpty(ComputerSettings.FormPdfDirectory) && !string.IsNullOrEmpty(ComputerSettings.IdentificationCamera)
                            )
                            {
                                SaveIdToJPegger(true);
                            }
                        }
                      
                    }
                }
                );
        }

        /// <summary>
        /// Wraps the service call and replaces a null reply with
        /// ServiceHelper.PopulateNullResponse, so callers can read Success without a null check.
        /// The other static service wrappers follow the same pattern.
        /// </summary>
        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse;
      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
      }
      return response;
    }

    /// <summary>
    /// Only the local status changes, and nothing happens without a selection. The Void status
    /// reaches the server when EditApproval or RemoveApproval saves the list.
    /// </summary>
    private void DeleteUser()
    {
      if (SelectedApproval == null) return;
      SelectedApproval.Status = TicketApprovalStatus.Void;
      NotifyChanged("SelectedApproval");
    }

    #region User Lookup

    /// <summary>
    /// Reassigns the selected approval to a newly chosen user and keeps a voided record of the old
    /// assignment. No chosen user means nothing changes. Approvals and SelectedApproval must both
    /// be non-null here.
    /// </summary>
    private void GetUsersResults(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as SingleUserLookupViewModel;
      if (model == null || model.SelectedUser == null) return;

      var newTicketApproval = new ApprovalListTicketViewModel();
      // The copy is taken before the selected entry is changed below, so it keeps the old approver
      // and the old Id.
      CODE.Framework.Core.Utilities.Mapper.Map(SelectedApproval, newTicketApproval);
      newTicketApproval.Status = TicketApprovalStatus.Void;
      var newApprovalList = new List<ApprovalListTicketViewModel>();
      // A new list replaces the old one because List raises no change notifications. The binding
      // picks up the new reference through NotifyChanged.
      Approvals.ToList().ForEach(newApprovalList.Add);
      newApprovalList.Add(newTicketApproval);
      Approvals = newApprovalList;
      NotifyChanged("Approvals");

      // A fresh Id keeps the reassigned entry distinct from the voided copy, which holds the old
      // Id. The entry also gets the new approver, and ApproverNotified is reset to false.
      SelectedApproval.Id = Guid.NewGuid();
      SelectedApproval.ApproverId = model.SelectedUser.Id;
      SelectedApproval.ApproverName = model.SelectedUser.FirstName + " " + model.SelectedUser.LastName;
      SelectedApproval.ApproverNotified = false;
    }

    #endregion

    #region Approvals

    /// <summary>
    /// Only one pending approval may exist, so any Pending entry blocks the lookup with a message.
    /// A null list counts as having no approvals.
    /// </summary>
    private void LookupApproval()
    {
      if (Approvals != null)
      {
        if (Approvals.Any(i => i.Status == TicketApprovalStatus.Pending))
        {
          MessageBoxHelper.Show("Existing approval must be removed before adding another approval");
          return;
        }
      }

      var sinks = new ViewResultEventSinks();

      // GetApprovalResults handles the chosen approval list when the lookup closes.
      sinks.ViewClosed += GetApprovalResults;
      Controller.Action("TicketApproval", "ApprovalLookup", null, sinks);
    }

    /// <summary>
    /// Sends the chosen approval list to the server for this ticket, then rebuilds Approvals from
    /// the ticket approvals the reply returns. Unlike SetApprovals, it drops no Void entries and
    /// keeps every entry per approver; only the yard filter applies.
    /// </summary>
    private void GetApprovalResults(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as TicketApprovalLookupViewModel;
      if (model == null || model.SelectedApproval == null) return;

      AsyncWorker.Execute(() => AddApprovalToTicket(new AddApprovalToTicketRequest { TicketHeadId = Id, ListId = model.SelectedApproval.Id }), response =>
      {
        if (response.Success)
        {
          Approvals = new List<ApprovalListTicketViewModel>();
          foreach (var approval in response.TicketApprovals)
          {
            // Approvers with no yard permission data, or with none matching YardId, are left out
            // of the rebuilt list.
            var tempYard = Helper.GetYardsPermission(approval.ApproverId);
            if (tempYard != null)
            {
              if (tempYard.Select(y => y.Id).Contains(YardId))
              {
                var viewModelApproval = new ApprovalListTicketViewModel();
                CODE.Framework.Core.Utilities.Mapper.Map(approval, viewModelApproval);
                Approvals.Add(viewModelApproval);
              }
            }
          }
          // Permission is applied again because rebuilding the list discards the Editable flags
          // set earlier.
          if (_canEditApproval && Approvals != null)
          {
            Approvals.ForEach(itm => { itm.Editable = true; });
          }
          NotifyChanged("Approvals");
        }
        else
          MessageBoxHelper.ShowError(response.FailureInformation);
      });
    }

    private void RemoveApproval()
    {
      // Does nothing without approvals. Otherwise it asks for confirmation, then voids and saves
      // all of them.
      if (Approvals == null || !Approvals.Any()) return;
      MessageBoxHelper.ShowQuestion("Are you sure you want to remove approval?", "Remove Approval", MessageBoxButtons.YesNo,
      r =>
      {
        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
          SaveTicketApproval(true);
      });
    }

    private void EditApproval()
    {
      if (Approvals == null || !Approvals.Any()) return;
      MessageBoxHelper.ShowQuestion("Save Approval Changes?", "Save Approval", MessageBoxButtons.YesNo,
      r =>
      {
        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
        {
          SaveTicketApproval();
        }
      });
    }

    /// <summary>
    /// Sends the full Approvals list, converted to service contracts, in the background and reports
    /// only failures. With remove set to true, every approval is marked Void locally first, and
    /// that status stays even if the save fails. Both callers return early when the list is null or
    /// empty.
    /// </summary>
    private void SaveTicketApproval(bool remove = false)
    {
      if (remove)
      {
        Approvals.ForEach(app => app.Status = TicketApprovalStatus.Void);
      }

      // ConvertListType maps each view model to an ApprovalListTicketInformation for the request.
      var request = new SaveTicketApprovalRequest
                      {
                        TicketApprovals = Approvals.ConvertListType<ApprovalListTicketViewModel, ApprovalListTicketInformation>()
                      };

      AsyncWorker.Execute(() =>
                          SaveTicketApproval(request),
                          response =>
                            {
                              if (!response.Success)
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            });
    }

    private static SaveTicketApprovalResponse SaveTicketApproval(SaveTicketApprovalRequest request)
    {
      var response = new ServiceHelper().Call(service => service.SaveTicketApproval(request)) as SaveTicketApprovalResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<SaveTicketApprovalResponse>();
      }

      return response;
    }

    /// <summary>
    /// Called only during loading, when the ticket names a related work order.
    /// </summary>
    private static GetWorkOrderResponse GetWorkOrder(GetWorkOrderRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetWorkOrder(request)) as GetWorkOrderResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetWorkOrderResponse>();
      }

      return response;
    }

    /// <summary>
    /// Returns the ticket's approvals after the addition, and GetApprovalResults uses them to
    /// rebuild the list.
    /// </summary>
    private static AddApprovalToTicketResponse AddApprovalToTicket(AddApprovalToTicketRequest request)
    {
      var response = new ServiceHelper().Call(service => service.AddApprovalToTicket(request)) as AddApprovalToTicketResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<AddApprovalToTicketResponse>();
      }

      return response;
    }
    #endregion

    #region Customer Lookup

    /// <summary>
    /// Public entry point for the three lookup commands. The contact type travels to the lookup
    /// view and comes back on its model.
    /// </summary>
    public void CustomerLookup(ContactLookupType contactLookupType)
    {
      var sinks = new ViewResultEventSinks();

      sinks.ViewClosed += RefreshPayToInfo;
      Controller.Action("Customer", "CustomerLookupVerifyIdImage", new { ContactLookupType = contactLookupType }, sinks);
    }

    /// <summary>
    /// Handles the lookup result for a customer, pay-to or carrier, chosen by model.ContactType.
    /// The first section covers a customer created through the lookup's add flow, and the second
    /// covers any selected row. Both read model.SelectedCustomer, so an added customer also passes
    /// through the second section.
    /// </summary>
    private void RefreshPayToInfo(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerLookupViewModel;
      if (model == null)
        return;
      var contactLookupType = model.ContactType;

      #region Coming from AddCustomerView add button (Add new customer)

      if (model.AddCustomerSelected && contactLookupType == ContactLookupType.Customer)
        //From AddCustomerView
        if (model.SelectedCustomer != null)
        {
          this.Customer = model.SelectedCustomer;
          CustomerId = model.SelectedCustomer.Id;
          CustomerNumber = model.SelectedCustomer.CustomerNumber;
          // Fallback order here is LastName then FirstName: first "A" and last "B" give "B A".
          Company = string.IsNullOrEmpty(model.SelectedCustomer.Company)
                      ? model.SelectedCustomer.LastName + " " + model.SelectedCustomer.FirstName
                      : model.SelectedCustomer.Company;
          // Same ID image condition as in WorkOrderLookupClosed; here it runs before
          // LoadCustomerTicketInfo.
          if (TicketStatus == TicketHeaderStatus.Closed &&
              YardOptions.JpeggerSaveIdImageOnTicketClose 
              && !string.IsNullOrEmpty(ComputerSettings.FormPdfDirectory) && !string.IsNullOrEmpty(ComputerSettings.IdentificationCamera)
          )
          {
            SaveIdToJPegger(true);
          }
          LoadCustomerTicketInfo();
        }

      if (model.AddCustomerSelected && contactLookupType == ContactLookupType.PayTo)
        //From AddCustomerView
        if (model.SelectedCustomer != null)
        {
          PayToId = model.SelectedCustomer.Id;
          PayToNumber = model.SelectedCustomer.CustomerNumber;
          PayToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company)
                           ?  model.SelectedCustomer.LastName + " " + model.SelectedCustomer.FirstName
                           : model.SelectedCustomer.Company;
        }

      if (model.AddCustomerSelected && contactLookupType == ContactLookupType.Carrier)
        //From AddCustomerView
        if (model.SelectedCustomer != null)
        {
          CarrierId = model.SelectedCustomer.Id;
          CarrierNumber = model.SelectedCustomer.CustomerNumber;
          CarrierCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company)
                             ?  model.SelectedCustomer.LastName + " " + model.SelectedCustomer.FirstName
                             : model.SelectedCustomer.Company;
        }

      #endregion

      #region Coming from PayList view (Double clicked the pay list row)

      // Runs for any non-null SelectedCustomer, whatever the value of AddCustomerSelected.
      var selectedCustomer = model.SelectedCustomer; //take from PayListView
      if (selectedCustomer != null)
      {
        if (contactLookupType == ContactLookupType.Customer)
        {
          this.Customer = model.SelectedCustomer;
          CustomerId = selectedCustomer.Id;
          CustomerNumber = selectedCustomer.CustomerNumber;
          // Fallback order here is FirstName then LastName: first "A" and last "B" give "A B".
          Company = string.IsNullOrEmpty(selectedCustomer.Company)
                      ? selectedCustomer.FirstName + " " + selectedCustomer.LastName
                      : selectedCustomer.Company;
          LoadCustomerTicketInfo();
          if (TicketStatus == TicketHeaderStatus.Closed &&
              YardOptions.JpeggerSaveIdImageOnTicketClose
              && !string.IsNullOrEmpty(ComputerSettings.FormPdfDirectory) && !string.IsNullOrEmpty(ComputerSettings.IdentificationCamera)
          )
          {
            SaveIdToJPegger(true);
          }
          // Loads the customer's vehicles and opens the picker when there are any; this happens
          // only for the Customer contact type.
          GetVehicleMake();
        }
        if (contactLookupType == ContactLookupType.PayTo)
        {
          PayToId = selectedCustomer.Id;
          PayToNumber = selectedCustomer.CustomerNumber;
          PayToCompany = string.IsNullOrEmpty(selectedCustomer.Company)
                           ? selectedCustomer.FirstName + " " + selectedCustomer.LastName
                           : selectedCustomer.Company;
        }
        if (contactLookupType == ContactLookupType.Carrier)
        {
          CarrierId = selectedCustomer.Id;
          CarrierNumber = selectedCustomer.CustomerNumber;
          CarrierCompany = string.IsNullOrEmpty(selectedCustomer.Company)
                             ? selectedCustomer.FirstName + " " + selectedCustomer.LastName
                             : selectedCustomer.Company;

        }
      }

      #endregion
    }

    /// <summary>
    /// Asks the Jpegger helper to store the customer's ID image against this ticket, passing the
    /// ticket number, yard location code, identification camera, Company as the name, CustomerId
    /// and CustomerNumber. A false result shows a notification. Callers set Company and
    /// CustomerNumber first because they are read here, and every caller passes skipCheck as true.
    /// </summary>
    private void SaveIdToJPegger(bool skipCheck = false)
    {
      if (!Jpegger.SaveIdToJPegger(
          new JpeggerInformation
          {
            Ticket_Nbr = TicketNumber.ToString(),
            Location = YardOptions.JpeggerLocationCode,
            Event_Code = "ID_Save",
            Camera_Name = ComputerSettings.IdentificationCamera,
            Cust_Name = Company
          }
        , CustomerId
        , CustomerNumber
        , skipCheck
       ))
        Controller.Notification("ID Image Failed to Save in JPEGger!!");
    }

    #endregion

    #region Get Customer Name
    /// <summary>
    /// Synchronous lookup used for the pay-to and carrier names during loading. It returns Company
    /// unless that equals the empty string, in which case it returns first and last name, so a null
    /// Company is returned as null. A failed call gives an empty string.
    /// </summary>
    private string GetCustomerName(Guid custId)
    {
      var custName = string.Empty;
      var request = new GetCustomerRequest { Id = custId, SkipSessionValidation = true };
      var response = GetCustomer(request);
      if (response.Success)
      {
        custName = response.Customer.Company == string.Empty ? response.Customer.FirstName + " " + response.Customer.LastName : response.Customer.Company;
      }
      return custName;
    }

    private static GetCustomerResponse GetCustomer(GetCustomerRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetCustomer(request)) as GetCustomerResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetCustomerResponse>();
      }

      return response;
    }
    #endregion

    #region Get Transport Types
    private static GetTransportTypesResponse GetTransportTypes(GetTransportTypesRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetTransportTypes(request)) as GetTransportTypesResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetTransportTypesResponse>();
      }

      return response;
    }

    /// <summary>
    /// Loads the transport types, then copies the ticket into this object once they arrive. With a
    /// related work order, the work order is fetched as a second background task and both replies
    /// reach one completion; otherwise only the transport types are fetched. Both completions do
    /// the same ticket setup.
    /// </summary>
    private void GetTransportTypes(TicketDataViewModel ticket)
    {
      if (ticket.RelatedWorkOrderId != null)
      {
        AsyncWorker.Execute(() => GetTransportTypes(new GetTransportTypesRequest()),
        () =>
        {
          var request = new GetWorkOrderRequest { WorkOrderId = ticket.RelatedWorkOrderId.Value, SkipSessionValidation = true };

          return GetWorkOrder(request);
        },
        (r1, r2) =>
        {
          if (r1.Success)
          {
            // Transport types are added before the ticket is mapped. If the transport-type call
            // fails, the ticket is not mapped at all and only an error shows.
            foreach (var tt in r1.TransportTypes)
            {
              TransportType.Add(new UserDefinedComboListViewModel { Id = tt.Id, CodeValue = tt.CodeValue });
            }

            // Mapper copies the ticket's matching members onto this view model, and SetApprovals
            // then rebuilds Approvals from the ticket's approval data.
            CODE.Framework.Core.Utilities.Mapper.Map(ticket, this);
            SetApprovals(ticket.Approvals);

            // Repeats the FreightTicketCost rule on the mapped value so FreightCostEnabled and
            // FreightCost match it.
            if (FreightTicketCost != decimal.Zero)
            {
              FreightCostEnabled = false;
              FreightCost = decimal.Zero;
            }
            else
            {
              FreightCostEnabled = true;
            }
            // A ticket without a company name shows LastName then FirstName: first "A" and last
            // "B" give "B A".
            if (string.IsNullOrEmpty(Company))
            { Company = ticket.LastName + " " + ticket.FirstName; }
            // Each name is a separate synchronous service call made inside the completion. A
            // carrier is looked up only when the ticket has a CarrierId.
            PayToCompany = GetCustomerName(ticket.PayToId);
            NotifyChanged("PayToCompany");
            if (ticket.CarrierId != null)
            {
              CarrierCompany = GetCustomerName(ticket.CarrierId.Value);
              NotifyChanged("CarrierCompany");
            }
            // An empty property name tells WPF bindings that every property changed, which
            // refreshes the auto-properties the mapper set.
            NotifyChanged("");
          }
          else
            MessageBoxHelper.ShowError(r1.FailureInformation);

          // The work-order reply is handled separately from the transport-type reply. Its values
          // replace any RelatedWorkOrderId and number that the mapping wrote above.
          if (r2.Success)
          {
            RelatedWorkOrderId = r2.WorkOrder.Id;
            RelatedWorkOrderNumber = r2.WorkOrder.WorkOrderNumber.ToString();
          }
          else
            MessageBoxHelper.ShowError(r2.FailureInformation);
        });
      }
      else
      {

        // Same setup as the branch above, without the work-order request.
        AsyncWorker.Execute(() => GetTransportTypes(new GetTransportTypesRequest()),
        response =>
        {
          if (response.Success)
          {
            foreach (var tt in response.TransportTypes)
            {
              TransportType.Add(new UserDefinedComboListViewModel { Id = tt.Id, CodeValue = tt.CodeValue });
            }

            CODE.Framework.Core.Utilities.Mapper.Map(ticket, this);
            SetApprovals(ticket.Approvals);

            if (FreightTicketCost != decimal.Zero)
            {
              FreightCostEnabled = false;
              FreightCost = decimal.Zero;
            }
            else
            {
              FreightCostEnabled = true;
            }
            if (string.IsNullOrEmpty(Company))
            { Company = ticket.LastName + " " + ticket.FirstName; }
            PayToCompany = GetCustomerName(ticket.PayToId);
            NotifyChanged("PayToCompany");
            if (ticket.CarrierId != null)
            {
              CarrierCompany = GetCustomerName(ticket.CarrierId.Value);
              NotifyChanged("CarrierCompany");
            }
            NotifyChanged("");
          }
          else
            MessageBoxHelper.ShowError(response.FailureInformation);
        });
      }
    }
    #endregion Get Transport Types

    /// <summary>
    /// Builds the approval list from the ticket data. It skips Void (deleted) ones, keeps one approval per
    /// approver, the first remaining one found, and keeps only approvers permitted for this yard.
    /// </summary>
    private void SetApprovals(ApprovalListTicketDataModel approval)
    {
      // Null approval data leaves Approvals as it was.
      if (approval == null)
        return;
      Approvals = new List<ApprovalListTicketViewModel>();

      // Drops users without a TicketApproval and drops Void approvals, then groups by ApproverId
      // and keeps the first approval of each group in source order. Example: approver X with Void,
      // Pending and Approved entries yields the Pending one, and approver Y with only a Void entry
      // yields nothing.
      foreach (var app in approval.AllUsers.Where(a => a.TicketApproval != null).Select(itm => itm.TicketApproval).Where(t => t.Status != (int)TicketApprovalStatus.Void).ToList().GroupBy(u => u.ApproverId).Select(u => u.First()).ToList())
      {
        if (app.Status != (int)TicketApprovalStatus.Void)
        {
          var vmApp = app.ConvertToType<ApprovalListTicketInformation, ApprovalListTicketViewModel>();

          // Each approver's yard permissions are read per approval. A null result, or one with no
          // match for YardId, leaves the approval out.
          var tempYard = Helper.GetYardsPermission(app.ApproverId);
          if (tempYard != null)
          {
            if (tempYard.Select(y => y.Id).Contains(YardId))
            {
              Approvals.Add(vmApp);
            }
          }
        }
      }
      // Edit permission may already be known from LoadRolePermissions, so it is applied here to
      // the rebuilt items.
      if (_canEditApproval && Approvals != null)
      {
        Approvals.ForEach(itm => { itm.Editable = true; });
      }
    }

    #region Vehicle

    private static GetQuickCustomerVechicleListResponse GetQuickCustomerVechicleList(GetQuickCustomerVechicleListRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetQuickCustomerVechicleList(request)) as GetQuickCustomerVechicleListResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetQuickCustomerVechicleListResponse>();
      }
      return response;
    }

    /// <summary>
    /// Fetches the vehicles stored for CustomerId in the background, maps each one into VehicleList
    /// and opens the picker. CustomerId must be set before the call. A failure shows an error and
    /// leaves VehicleList as it was.
    /// </summary>
    private void GetVehicleMake()
    {
      AsyncWorker.Execute(() => GetQuickCustomerVechicleList(new GetQuickCustomerVechicleListRequest { Id = CustomerId }),
      response =>
      {
        if (response.Success)
        {
          VehicleList = new List<QuickCustomerVehicleDataViewModel>();
          foreach (var vm in response.Vehicle)
          {
            var quickVehicle = new QuickCustomerVehicleDataViewModel();
            CODE.Framework.Core.Utilities.Mapper.Map(vm, quickVehicle);
            VehicleList.Add(quickVehicle);
          }
          ViewCustomerVehicleList();
        }
        else
          MessageBoxHelper.ShowError(response.FailureInformation);
      });
    }

    private void ViewCustomerVehicleList()
    {
      // No picker opens for a customer without vehicles; VehicleList must be non-null here.
      if (VehicleList.Any())
      {
        var sinks = new ViewResultEventSinks();
        sinks.ViewClosed += CustomerVehicleListClosed;
        Controller.Action("Buy", "CustomerVehicleList", new { VehicleList }, sinks);
      }
    }
    private void CustomerVehicleListClosed(object sender, ViewResultEventArgs args)
    {
      // Copies only the display text of the chosen vehicle, so VehicleId and the vehicle lookup
      // ids keep their earlier values. Closing without a choice changes nothing.
      var model = args.ViewResult.Model as CustomerVehicleListViewModel;
      if (model != null && model.SelectedVehicle != null)
      {
        VehicleBody = model.SelectedVehicle.Body;
        VehicleColor = model.SelectedVehicle.Color;
        VehicleMake = model.SelectedVehicle.Make;
        VehicleModel = model.SelectedVehicle.Model;
        VehiclePlate = model.SelectedVehicle.Plate;
        VehicleState = model.SelectedVehicle.State;
        VehicleYear = model.SelectedVehicle.Year;
      }
    }

    private void ShowVehicleInfoView()
    {
      var sinks = new ViewResultEventSinks();
      // Copies this view model's matching members into DeliveryVehicle first, so the editor opens
      // with the ticket's current vehicle and trailer values.
      CODE.Framework.Core.Utilities.Mapper.Map(this, DeliveryVehicle);
      sinks.ViewClosed += EditVehicleViewModelClosed;
      Controller.Action("Buy", "EditVehicle", new { DeliveryVehicle }, sinks);
    }

    private void EditVehicleViewModelClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditVehicleViewModel;
      if (model != null && !model.IsCancel)
      {
        // On a close that was not cancelled, the matching editor members are mapped back first.
        // The selected vehicle and trailer then set their ids and text explicitly, replacing
        // whatever the mapping wrote for them.
        CODE.Framework.Core.Utilities.Mapper.Map(model, this);
        #region Selected Vehicle
        // A vehicle counts as selected only when it exists and has a non-empty Id; its null text
        // fields become empty strings.
        if (model.Model != null && model.Model.SelectedVehicle != null && model.Model.SelectedVehicle.Id != Guid.Empty)
        {
          var vehicle = model.Model.SelectedVehicle;
          VehicleId = vehicle.Id;
          VehicleModelId = vehicle.ModelId;
          VehicleMakeId = vehicle.MakeId;
          VehicleBodyId = vehicle.BodyId;
          VehicleColorId = vehicle.ColorId;
          VehicleColor = vehicle.Color ?? string.Empty;
          VehicleYear = vehicle.Year ?? string.Empty;
          VehicleMake = vehicle.Make ?? string.Empty;
          VehicleModel = vehicle.Model ?? string.Empty;
          VehicleBody = vehicle.Body ?? string.Empty;
          VehiclePlate = vehicle.Plate ?? string.Empty;
          VehicleState = vehicle.State ?? string.Empty;
        }
        else
        {
          // With no selection, VehicleId, the model and make ids and all vehicle text are cleared.
          VehicleId = Guid.Empty;
          VehicleModelId = Guid.Empty;
          VehicleMakeId = Guid.Empty;
          VehicleColor = string.Empty;
          VehicleYear = string.Empty;
          VehicleMake = string.Empty;
          VehicleModel = string.Empty;
          VehicleBody = string.Empty;
          VehiclePlate = string.Empty;
          VehicleState = string.Empty;
        } 
        #endregion
        #region Selected Trailer
        // The trailer follows the same rule; with no selection, TrailerId, the model and make ids
        // and the trailer text are cleared.
        if (model.Model != null && model.Model.SelectedTrailer != null && model.Model.SelectedTrailer.Id != Guid.Empty)
        {
          var trailer = model.Model.SelectedTrailer;
          TrailerId = trailer.Id;
          TrailerModelId = trailer.ModelId;

          TrailerMakeId = trailer.MakeId;
          TrailerBodyId = trailer.BodyId;
          TrailerMake = trailer.Make ?? string.Empty;
          TrailerModel = trailer.Model ?? string.Empty;
          TrailerBody = trailer.Body ?? string.Empty;
          TrailerPlate = trailer.Plate ?? string.Empty;
          TrailerState = trailer.State ?? string.Empty;
        }
        else
        {
          TrailerId = Guid.Empty;
          TrailerModelId = Guid.Empty;
          TrailerMakeId = Guid.Empty;
          TrailerMake = string.Empty;
          TrailerModel = string.Empty;
          TrailerBody = string.Empty;
          TrailerPlate = string.Empty;
          TrailerState = string.Empty;
        } 
        #endregion
        // Raises change notifications under the car and trailer detail display names so any
        // bindings on them refresh.
        NotifyChanged("CarDetailsDisplay");
        NotifyChanged("TrailerDetailsDisplay");
      }
    }

    #endregion

    #region Add Customer

    private void AddNewCustomer()
    {

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += AddNewCustomerClosed;
      // Opens the customer editor with an empty Id, and AddNewCustomerClosed reads the saved
      // customer back.
      Controller.Action("Customer", "Edit", new { Id = Guid.Empty }, sinks);
    }

    private void AddNewCustomerClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerEditViewModel;
      // Accepts the result only when the editor has a non-empty Id and a non-empty Company; a null
      // Company throws on Length. The customer ticket info is then reloaded for the new
      // CustomerId.
      if (model != null &&
          model.Id != Guid.Empty &&
          model.Company.Length > 0)
      {
        CustomerId = model.Id;
        CustomerNumber = model.CustomerNumber;
        Company = model.Company;
        LoadCustomerTicketInfo();
      }
    }

    #endregion

    #region Add Pay To

    private void AddNewPayTo()
    {

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += AddNewPayToClosed;
      Controller.Action("Customer", "Edit", new { Id = Guid.Empty }, sinks);
    }

    private void AddNewPayToClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerEditViewModel;
      // Same acceptance rule as for a new customer, but only the pay-to fields are set and nothing
      // is reloaded.
      if (model != null &&
          model.Id != Guid.Empty &&
          model.Company.Length > 0)
      {
        PayToId = model.Id;
        PayToNumber = model.CustomerNumber.ToString();
        PayToCompany = model.Company;
      }
    }

    #endregion

    #region Add Carrier

    private void AddNewCarrier()
    {

      var sinks = new ViewResultEventSinks();
      sinks.ViewClosed += AddNewCarrierClosed;
      Controller.Action("Customer", "Edit", new { Id = Guid.Empty }, sinks);
    }

    private void AddNewCarrierClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as CustomerEditViewModel;
      // Same acceptance rule, filling only the carrier fields.
      if (model != null &&
          model.Id != Guid.Empty &&
          model.Company.Length > 0)
      {
        CarrierId = model.Id;
        CarrierNumber = model.CustomerNumber.ToString();
        CarrierCompany = model.Company;
      }
    }

    #endregion

    #region Customer Info

    private static GetTicketCustomerInfoResponse GetTicketCustomerInfo(GetTicketCustomerInfoRequest request)
    {
      var response = new ServiceHelper().Call(service => service.GetTicketCustomerInfo(request)) as GetTicketCustomerInfoResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetTicketCustomerInfoResponse>();
      }

      return response;
    }

    /// <summary>
    /// Fetches the ticket-related customer details for the current CustomerId in the background,
    /// maps the reply onto this view model and refreshes every binding; failures only show an
    /// error. CustomerId is read inside the background delegate, so callers must set it before
    /// calling.
    /// </summary>
    private void LoadCustomerTicketInfo()
    {
      AsyncWorker.Execute(() => GetTicketCustomerInfo(new GetTicketCustomerInfoRequest { Id = CustomerId }),
                          response =>
                          {
                            if (response.Success)
                            {
                              CODE.Framework.Core.Utilities.Mapper.Map(response.CustomerInfo, this);
                              NotifyChanged("");
                            }
                            else
                            {
                              MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                          }, this);
    }

    #endregion

    #region Picture
    private void ViewPicture()
    {
      // Opens the stored pictures for this ticket number in this yard.
      Jpegger.ViewPictureByTicketNumber(TicketNumber, YardId);
    }

    private void SaveDocScans()
    {
      // Captures from the document camera into the Images table, keyed by the ticket Id and ticket
      // number, with the DOCUMENT SCAN event code. The customer name falls back to PayToCompany
      // when Company is null or empty, and a false return shows a message.
      if (!Jpegger.JpeggerCamera(
          new JpeggerCameraCaptureInformation
          {
            SpecifyJpeggerTable = "Images",
            ReferenceId = Id,
            CameraName = ComputerSettings.DocumentCamera,
            IpAddress = YardOptions.JpeggerIpAddress,
            IpPort = YardOptions.JpeggerIpPort,
            TicketNumber = TicketNumber.ToString(),
            Location = YardOptions.JpeggerLocationCode,
            EventCode = "DOCUMENT SCAN",
            CustomerName = !string.IsNullOrEmpty(Company) ? Company : PayToCompany
          },
          false, false
          ))
        MessageBoxHelper.Show("Jpegger Camera Capture failed.");
    }

    private void ScanLicense()
    {
      // Captures an ID scan into the cust_certs table. The reference is PayToId unless that is
      // Guid.Empty, in which case CustomerId is used; IdNumber and Description fill the
      // certificate fields.
      if (!Jpegger.JpeggerCameraScan(
           new JpeggerCameraCaptureInformation
          {
            ReferenceId = PayToId == Guid.Empty ? CustomerId : PayToId,
            CameraName = ComputerSettings.IdentificationCamera,
            IpAddress = YardOptions.JpeggerIpAddress,
            IpPort = YardOptions.JpeggerIpPort,
            CustomerNumber = CustomerNumber,
            Location = YardOptions.JpeggerLocationCode,
            EventCode = "LICENSE SCAN",
            SpecifyJpeggerTable = "cust_certs",
            CustomerFirstName = FirstName,
            CustomerLastName = LastName,
            CertificationNumber = IdNumber,
            CertificateDescription = Description
          }

          ))
        MessageBoxHelper.Show("Jpegger Camera Capture failed.");
    }
    private void ManualPictures()
    {
      // Opens the manual capture view with the ticket's capture details. Description is used as
      // the event code here, and no result is handled.
      Controller.Action("Buy", "ManualCameraCapture", new { CaptureInformation = new JpeggerCameraCaptureInformation
      {
        IpAddress = YardOptions.JpeggerIpAddress,
        ReferenceId = Id,
        IpPort = YardOptions.JpeggerIpPort,
        TicketNumber = TicketNumber.ToString(),
        Location = YardOptions.JpeggerLocationCode,
        EventCode = Description,
        CustomerName = !string.IsNullOrEmpty(Company) ? Company : PayToCompany
      }});
    }
    private void ViewCustomerScans()
    {
      // Opens the scans stored for the current CustomerNumber.
      Jpegger.ViewPictureByCustomerNumber(CustomerNumber);
    }

    #endregion

    #region Finger Thumbprint

    private void ThumbprintRead()
    {
      // Builds the capture details once and sends them down one of two paths chosen by
      // ComputerSettings.FingerprintScannerInterface. A value of 1 opens the capture view and
      // handles no result; any other value opens the web-call view and drives it from here.
      var jParam = new JpeggerCameraCaptureInformation
      {
        SpecifyJpeggerTable = "Images",
        ReferenceId = Id,
        CameraName = ComputerSettings.FingerprintScanner,
        IpAddress = YardOptions.JpeggerIpAddress,
        IpPort = YardOptions.JpeggerIpPort,
        TicketNumber = TicketNumber.ToString(),
        Location = YardOptions.JpeggerLocationCode,
        EventCode = "FINGERPRINT CAPTURE",
        CustomerName = !string.IsNullOrEmpty(Company) ? Company : PayToCompany
      };

      if (ComputerSettings.FingerprintScannerInterface == 1)
      {
        Controller.Action("TicketPay", "CaptureFingerprint", new { CaptureInformation = jParam, CustomerId });
      }
      else //Web Call
      {
        var sinks = new ViewResultEventSinks();
        sinks.ViewClosed += CloseTicketThumbprintReaderClosed;

        // The Result of the value Controller.Action returns is cast to ViewResult. If the cast
        // fails or there is no model, the method returns without starting a capture.
        var wcData = Controller.Action("ProgramOptions", "FingerprintWebCall",
                                     new { JpeggerInfo = jParam, CustomerId },
                                     sinks).Result as ViewResult;

        if (wcData == null || wcData.Model == null) return;

        if (wcData.Model is FingerprintWebViewModel)
        {
          var viewModel = wcData.Model as FingerprintWebViewModel;
          // The status handler is attached before Load starts the capture, so statuses raised
          // during Load are also shown through StatusMessageHelper.
          viewModel.StatusEventHandler +=
            (s, a) => { StatusMessageHelper.Show(a.Status); };
          viewModel.Load();
        }

      }
    }

    private void CloseTicketThumbprintReaderClosed(object sender, ViewResultEventArgs args)
    {
      // Runs when the web-call view closes; a model of another type becomes null and is ignored.
      var viewModel = args.ViewResult.Model as FingerprintWebViewModel;

      FingerprintReaderClosedVerify(viewModel);
    }

    private void FingerprintReaderClosedVerify(FingerprintWebViewModel viewModel)
    {
      // Shows the failure text when the capture reports that it did not succeed.
      if (viewModel == null) return;
      if (!viewModel.Success)
        MessageBoxHelper.Show(viewModel.FailureInformation);

    }
    #endregion

    #region Tab setup

    private void LoadTabItems(bool addApprovals)
    {
      // Creates the General, Vehicle, Other and Approvals tabs with captions from the text
      // options. It then selects General, whose setter sets MainView and re-evaluates the actions,
      // and finally reads the role permissions.
      TicketInfoTabItems = new ObservableCollection<TicketInfoTabItem>
                             {
                               new TicketInfoTabItem{TicketInfoTabType = TicketInfoTabType.General, Text1 = Helper.GetTextOptionsText(TextBindingName.Customer)},                           
                               new TicketInfoTabItem {TicketInfoTabType = TicketInfoTabType.Vehicle, Text1 = Helper.GetTextOptionsText(TextBindingName.Vehicle)},
                               new TicketInfoTabItem {TicketInfoTabType = TicketInfoTabType.Other, Text1 = Helper.GetTextOptionsText(TextBindingName.Other)} 
                             };

      TicketInfoTabItems.Add(new TicketInfoTabItem { TicketInfoTabType = TicketInfoTabType.Approvals, Text1 = Helper.GetTextOptionsText(TextBindingName.Approval) });

      SelectedTicketInfoTabItem = TicketInfoTabItems.First((t) => t.TicketInfoTabType == TicketInfoTabType.General);

      LoadRolePermissions();
    }


    public void LoadRolePermissions()
    {
      // Requests the two approval roles and copies each returned RolePermission into its flag. A
      // role missing from the result leaves its flag unchanged, which is false on first load.
      // Existing approvals become editable when allowed, and both button visibilities are
      // notified.
      var roleList = new List<int>();
      roleList.Add((int)RoleType.Modify_Ticket_Approval);
      roleList.Add((int)RoleType.Remove_Ticket_Approval);

      var permissions = Helper.LoadRolesPermissions(roleList);

      foreach (var role in permissions)
      {
        // Role identifiers other than these two are ignored.
        switch (((RoleType)role.RoleIdentifier))
        {
          case RoleType.Modify_Ticket_Approval:
            _canEditApproval = role.RolePermission;
            break;
          case RoleType.Remove_Ticket_Approval:
            _canRemoveApproval = role.RolePermission;
            break;
        }
      }

      if (_canEditApproval && Approvals != null)
      {
        Approvals.ForEach(itm => { itm.Editable = true; });
      }
      NotifyChanged("EditApprovalVisibility");
      NotifyChanged("RemoveApprovalVisibility");
    }

    public ObservableCollection<TicketInfoTabItem> TicketInfoTabItems
    {
      get { return _ticketInfoTabItems; }
      set
      {
        _ticketInfoTabItems = value;
        NotifyChanged("TicketInfoTabItems");
      }
    }

    public string MainView
    {
      get { return _mainView; }
      set
      {
        _mainView = value;
        NotifyChanged("MainView");
      }
    }

    public TicketInfoTabItem SelectedTicketInfoTabItem
    {
      get { return _selectedTicketInfoTabItem; }
      set
      {
        // Every change re-evaluates all action can-execute checks, so Add Approval follows the
        // Approvals tab, and then switches MainView.
        _selectedTicketInfoTabItem = value;
        NotifyChanged("SelectedTicketInfoTabItem");
        InvalidateAllActions();
        SetView();
      }
    }

    public void SetView()
    {
      // Maps the selected tab type to the view name bound through MainView; a null tab leaves
      // MainView unchanged.
      if (SelectedTicketInfoTabItem == null) return;

      switch (SelectedTicketInfoTabItem.TicketInfoTabType)
      {
        case TicketInfoTabType.General:
          MainView = "TicketInfoGeneral";
          break;
        case TicketInfoTabType.Vehicle:
          MainView = "TicketinfoVehicle";
          break;
        case TicketInfoTabType.Other:
          MainView = "TicketInfoOther";
          break;
        case TicketInfoTabType.Approvals:
          MainView = "TicketInfoApproval";
          break;
      }
    }

    /// <summary>
    /// One tab: its type, which SetView and the Add Approval check read, and its caption in Text1.
    /// </summary>
    public class TicketInfoTabItem : ViewModelLite
    {
      private TicketInfoTabType _ticketInfoTabType;
      private string _text1;
      public TicketInfoTabType TicketInfoTabType
      {
        get { return _ticketInfoTabType; }
        set
        {
          _ticketInfoTabType = value;
          NotifyChanged("TicketInfoTabType");
        }
      }

      public string Text1
      {
        get { return _text1; }
        set
        {
          _text1 = value;
          NotifyChanged("Text1");
        }
      }
    }

    /// <summary>
    /// Tab kinds, in the order LoadTabItems creates them.
    /// </summary>
    public enum TicketInfoTabType
    {
      General,
      Vehicle,
      Other,
      Approvals
    }

    #endregion

    #endregion
  }
}
