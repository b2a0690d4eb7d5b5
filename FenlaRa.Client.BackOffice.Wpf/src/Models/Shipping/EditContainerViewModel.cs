/*
 * Backs a WPF screen that creates or edits a shipping container. It loads the user's yards and
 * then the container, and lets the user weigh the container on a scale, pick a customer and
 * inventory item, and attach or clear shipments. It can then save, hold, open, complete or void
 * the container. The constructor reads two role permissions first, because they decide which
 * toolbar actions exist, and then starts the yard load, whose success triggers either the
 * container fetch or the defaults. Every status change goes through PreSave, which assigns a
 * container number if needed and then calls Save, whose option decides whether the view stays
 * open, reloads shipments or closes. Lookup and scale dialogs report back through view-closed
 * callbacks that write into this model's properties, and closing the view by any route clears the
 * server session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Core.Utilities;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Provides a model for editing a record
    /// </summary>
    public class EditContainerViewModel : IdentifiableViewModel, IViewModelExtended
    {
        /// <summary>
        /// Constructor requires ID
        /// </summary>
        public EditContainerViewModel(Guid id)
        {
            // Permissions are read before any action is built, because _canEditShipment decides
            // below whether the Add Shipment and Complete Container actions are added at all.
            // Moving this call later would leave both actions out for every user.
            LoadRolePermissions();
            // Id must be set before LoadYardList, since the yard load ends by calling
            // LoadContainer, which uses Id to choose between fetching a stored container and
            // loading defaults.
            Id = id;
            // The yard request runs asynchronously, and the container is loaded only from its
            // success callback, so a failed yard request shows an error and leaves the form
            // without container data.
            LoadYardList();
            if (_canEditShipment)
            {
                // Add Shipment exists only for users with shipment maintenance rights, and its
                // predicate additionally requires the container to be on site, so a closed
                // container disables it.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddShipment).Text, false, (action, o) => AddShipment(), (action, o) => _canEditShipment && _onsite, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            }
            // Get Shipment is enabled only when the container has known shipment numbers and the
            // tiles are not already showing. Hide Shipment below tests the opposite flag, so at
            // most one of the pair is enabled at a time.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GetShipment).Text, false, (action, o) => LoadShipment(), (action, o) => ShipmentNumbers.Any() && !ShowShipments, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ShowBcc", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.HideShipment).Text, false, (action, o) => HideShipments(), (action, o) => ShowShipments, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-HideBcc", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));
            // Putting the container on hold saves it with the default Close option, so the view
            // closes once that save succeeds.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OnHoldOutside).Text, false, (action, o) =>
            {
                ContainerStatus = ContainerStatus.Held;
                PreSave();
            }, (action, o) => _onsite, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "Code.Framework-Icon-Pause", "", "", 10000));
            // Open saves with status Open and the default Close option. When tag printing is
            // switched on, Save prints a tag for an open container.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OpenContainer).Text, false, (action, o) =>
            {
                ContainerStatus = ContainerStatus.Open;
                PreSave();
            }, (action, o) => _onsite, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Play", "", "", 10000));
            if (_canEditShipment)
            {
                // Complete sets the status to Open and saves with LaunchShipment. That option
                // keeps the view open and then opens the contract list, and the view only closes
                // after a shipment is actually added there.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CompleteContainer).Text, false, (action, o) =>
                {
                    ContainerStatus = ContainerStatus.Open;
                    PreSave(ContainerSaveOptions.LaunchShipment);
                }, (action, o) => _canEditShipment && _onsite, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Play", "", "", 10000));
            }
            // Void has no availability predicate, so it stays enabled whatever the on-site state.
            // The void request helper decides whether VoidContainerImplementation runs.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VoidContainer).Text, false, (action, o) => VoidContainer(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Discard", "", "", 10000));
            // Cancel closes without saving, but the Closed handler registered below still runs and
            // clears the session.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false, (action, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000));

            // These commands serve buttons inside the form rather than the toolbar list. Each
            // opens a lookup or scale dialog whose result is written back into this model through
            // a callback.
            ShipmentSearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LookupShipment).Text, false, (action, o) => GetShipment(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
            CustomerSearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LookupCustomer).Text, false, (action, o) => GetCustomer(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
            InventorySearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.InventoryItem).Text, false, (action, o) => GetInventory(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
            // Gross and tare share one scale flow and are told apart only by the ScaleStyle passed
            // along, which later picks the branch in SetScaleInput.
            GrossWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.GrossScale).Text, false, (action, o) => GetScaleInput(ScaleStyle.Gross_Weight), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
            TareWeightCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TareScale).Text, false, (action, o) => GetScaleInput(ScaleStyle.Tare_Weight), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);
            EditShipmentCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditShipment).Text, false, (action, o) => EditShipment(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal);

            // Runs however the view is closed, including after a successful save, so the server
            // session for this container is always released at the end.
            Closed += (sender, args) =>
            {
                var clearRequest = new SaveContainerRequest
                {
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
                };
                SessionHelper.PostServiceClearSession(clearRequest, CurrentSession.ModelId, CurrentSession.SessionId);
            };

        }

        #region Private Variables
        /// <summary>
        /// Holds the yards the current user may use, filled once by LoadYardList with entries
        /// sharing an Id reduced to one.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// Holds the shipment tiles shown in the view. LoadShipment clears and refills it on every
        /// load.
        /// </summary>
        private ObservableCollection<ShipmentListDataModel> _shipmentCollection = new ObservableCollection<ShipmentListDataModel>();
        /// <summary>
        /// Holds the numbers of shipments attached to this container, and the Get Shipment action
        /// is enabled only while it is non-empty.
        /// </summary>
        private List<long> _shipmentNumbers = new List<long>();
        /// <summary>
        /// Set from the Shipment_Maintenance role in LoadRolePermissions. It is false until then,
        /// which is why that call comes first in the constructor.
        /// </summary>
        private bool _canEditShipment;
        /// <summary>
        /// Set from the Clear_Container_Shipments role. When false, clearing shipments first
        /// requires an admin override.
        /// </summary>
        private bool _canClearShipments;
        #endregion

        #region View Text
        /// <summary>
        /// Every display property looks up its label in TextOptions.TextList by binding code. First
        /// throws if a code is missing, so each code used in this region must be present in the
        /// loaded text list.
        /// </summary>
        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditContainerTitle).Text; }
        }
       
        public string DescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Description).Text; }
        }
       
        public string CompanyDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text; }
        }
        public string ShipmentDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Shipment).Text; }
        }
        public string CityDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text; }
        }
        public string StateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text; }
        }
        public string ZipDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text; }
        }
        /// <summary>
        /// Joins three separately looked-up labels with single spaces, so labels City, State and
        /// Zip become "City State Zip".
        /// </summary>
        public string CityStateZipDisplay
        {
            get { return CityDisplay + " " + StateDisplay + " " + ZipDisplay; }
        }
        public string CountryDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectCountry).Text; }
        }
        public string OrderNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text; }
        }
        public string AddressDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address).Text; }
        }
        public string ContainerNumberDisplay
        {
            // Appends a space and # to the localized label, as AssignedNumberDisplay does for its
            // own label.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Container).Text + " #"; }
        }
        public string IsFinishedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IsFinished).Text; }
        }
        public string DueDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DueDate).Text; }
        }
        public string ExpectedShipmentsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExpectedShipments).Text; }
        }
        public string YardDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yard).Text; }
        }
        public string InformationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Information).Text; }
        }
        public string ShipToDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text; }
        }
        public string RemainingShipmentsDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemainingShipments).Text; }
        }
        public string ShipmentTileDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerShipment).Text; }
        }
        public string VehicleDescriptionDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Vehicle).Text; }
        }
        public string InventoryDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Inventory).Text; }
        }
        public string CustomerDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Customer).Text; }
        }
        public string AssignedNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AssignedNumber).Text + " #"; }
        }
        public string WeightDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; }
        }
        public string GrossDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Gross).Text; }
        }
        public string TareDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tare).Text; }
        }
        public string NetDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Net).Text; }
        }
        public string ContainerWeightDisplay
        {
            // Builds a two-part label from the container text and the weight text, joined by a
            // space.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Container).Text + " " + TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Weight).Text; }
        }
        public string RelatedShipmentDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RelatedShipment).Text; }
        }
        public string OnsiteDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OnSitePopulation).Text; }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Used for style
        /// </summary>
        private bool _onsite = true;
        /// <summary>
        /// Drives availability of the hold, open, add-shipment and complete actions. It starts
        /// true, and LoadContainer sets it false for a Closed container, so none of those four
        /// actions can be used on a closed container from this screen.
        /// </summary>
        public bool Onsite
        {
          get { return _onsite; }
          set
          {
            _onsite = value;
            // The action predicates read _onsite directly, so the actions are invalidated after
            // each change for their enabled state to follow.
            InvalidateAllActions();
          }
        }
        
        /// <summary>
        /// Populates the Shipment Ids
        /// </summary>
        public List<long> ShipmentNumbers
        {
            get { return _shipmentNumbers; }
            set
            {
                // Replacing the list invalidates actions so Get Shipment re-evaluates. Adding
                // items to the existing list, as LoadShipment does, goes through no setter.
                _shipmentNumbers = value;
                InvalidateAllActions();
            }
        }
        
        /// <summary>
        /// Get Shipment Number String
        /// </summary>
        public string ShipmentsDisplay
        {
            // Shows at most the first three numbers, comma separated, and adds "..." when there
            // are more. For 101, 102, 103, 104 the result is "101, 102, 103..." and for a single 7
            // it is "7". The Any check returns an empty string for no numbers and keeps Aggregate
            // from running on an empty sequence, where it would throw.
            get
            {
                var result = string.Empty;
                if (ShipmentNumbers.Any())
                {
                    var list = ShipmentNumbers.Select(v => v.ToString()).ToList();
                    var count = ShipmentNumbers.Count();
                    // The conditional picks the smaller of count and 3, so two numbers give "a, b"
                    // with no trailing dots.
                    result = list.Take(count < 3 ? count : 3).Aggregate((a, z) => a + ", " + z);
                    if (count > 3)
                    {
                        result += "...";
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Sets Certain Columns
        /// </summary>
        private bool _shipmentsExist;

        public bool ShipmentsExist
        {
            get { return _shipmentsExist; }
            set
            {
                _shipmentsExist = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// action button for editing Shipment
        /// </summary>
        public ViewAction EditShipmentCommand { get; set; }
        
        /// <summary>
        /// action button for getting gross weight
        /// </summary>
        public ViewAction GrossWeightCmd { get; set; }
        
        /// <summary>
        /// action button for getting tare weight
        /// </summary>
        public ViewAction TareWeightCmd { get; set; }
        
        /// <summary>
        /// action button for getting InventoryName
        /// </summary>
        public ViewAction InventorySearchCommand { get; set; }

        /// <summary>
        /// Container Description
        /// </summary>
        public string Description { get; set; }
      
        /// <summary>
        /// Container Inventory Name
        /// </summary>
      private string _inventoryName;
      /// <summary>
      /// Raises change notification because the inventory lookup callback sets this after the form
      /// is already bound.
      /// </summary>
      public string InventoryName
      {
        get { return _inventoryName; }
        set
        {
          _inventoryName = value;
          NotifyChanged("InventoryName");
        }
      }

      /// <summary>
      /// Container Customer Id
      /// </summary>
      public Guid? CustomerId { get; set; }

      /// <summary>
      /// Container Inventory Id
      /// </summary>
      public Guid? InventoryId { get; set; }
        
      /// <summary>
      /// Container Yard ID
      /// </summary>
      public Guid YardId { get; set; }

      /// <summary>
      /// Container Gross Weight
      /// </summary>
      private decimal _grossWeight;
      /// <summary>
      /// Also notifies NetWeight, because NetWeight is computed from gross and tare and has no
      /// setter of its own to announce a change.
      /// </summary>
      public decimal GrossWeight
      {
        get { return _grossWeight; }
        set
        {
          _grossWeight = value;
          NotifyChanged("GrossWeight");
          NotifyChanged("NetWeight");
        }
      }
        
      /// <summary>
      /// Container Tare Weight
      /// </summary>
      private decimal _tareWeight;
      /// <summary>
      /// Mirrors GrossWeight. Changing tare also changes NetWeight, so both names are notified.
      /// </summary>
      public decimal TareWeight
      {
        get { return _tareWeight; }
        set
        {
          _tareWeight = value;
          NotifyChanged("TareWeight");
          NotifyChanged("NetWeight");
        }
      }
      
      /// <summary>
      /// Container Net Weight
      /// </summary>
      public decimal NetWeight { get { return GrossWeight - TareWeight; } }
     
      /// <summary>
      /// Container Weight UOM
      /// </summary>
      private string _unitOfMeasure;
      /// <summary>
      /// Holds the weight unit as text. SetScaleInput parses it by name into ConversionWeight, so
      /// it must match a member name of that enum whenever a conversion is needed.
      /// </summary>
      public string UnitOfMeasure
      {
        get { return _unitOfMeasure; }
        set
        {
          _unitOfMeasure = value;
          NotifyChanged("UnitOfMeasure");
        }
      }

        /// <summary>
        /// Container Weight UOM Id
        /// </summary>
        public Guid UnitOfMeasureId { get; set; }
        
        /// <summary>
        /// Container Vehicle ID
        /// </summary>
        public string VehicleIdNumber { get; set; }
        
        /// <summary>
        /// Container Container Number
        /// </summary>
        public long ContainerNumber { get; set; }

        /// <summary>
        /// Container User Assigned Number
        /// </summary>
        public string UserAssignedNumber { get; set; }

        /// <summary>
        /// Container Container status
        /// </summary>
        public ContainerStatus ContainerStatus { get; set; }

        /// <summary>
        /// Container DateCreated
        /// </summary>
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Container DateCompleted
        /// </summary>
        public DateTime? DateClosed { get; set; }

        /// <summary>
        /// Container Yard name
        /// </summary>
        public string YardName { get; set; }

        /// <summary>
        /// Customer Name String
        /// </summary>
      private string _customerName;
      public string CustomerName
      {
        get { return _customerName; }
        set
        {
          _customerName = value;
          NotifyChanged("CustomerName");
        }
      }
        
        /// <summary>
        /// Command for getting Customer
        /// </summary>
        public ViewAction CustomerSearchCommand { get; set; }

        /// <summary>
        /// Command for getting shipment
        /// </summary>
        public ViewAction ShipmentSearchCommand { get; set; }

        /// <summary>
        /// Container Id
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Container Yard Id list
        /// </summary>
        public ObservableCollection<YardListDataViewModel> YardCollection
        {
            get { return _yardCollection; }
            set
            {
                _yardCollection = value;
                NotifyChanged("YardCollection");
            }
        }

        /// <summary>
        /// Selected Shipment Contract
        /// </summary>
        public ShipmentListDataModel SelectedShipment { get; set; }

        /// <summary>
        /// Shipments Available Collection
        /// </summary>
        public ObservableCollection<ShipmentListDataModel> ShipmentCollection
        {
            get { return _shipmentCollection; }
            set
            {
                _shipmentCollection = value;
                NotifyChanged("ShipmentCollection");
            }
        }

        /// <summary>
        /// True while the shipment tiles are visible. LoadShipment sets it after a successful load,
        /// and HideShipments clears it.
        /// </summary>
        private bool _showShipments;
        /// <summary>
        /// Shipments Available 
        /// </summary>
        public bool ShowShipments
        {
            get { return _showShipments; }
            set
            {
                _showShipments = value;
                // Both the Get Shipment and Hide Shipment predicates read this flag, so actions
                // are invalidated as well as the bound property being notified.
                InvalidateAllActions();
                NotifyChanged("ShowShipments");
            }
        }

        /// <summary>
        /// Voided Container Modal Reason
        /// </summary>
        public VoidReasonDataModel VoidReason { get; set; }

        /// <summary>
        /// Void Container Cancel
        /// </summary>
        public bool IsCancel { get; set; }
        #endregion

        #region Private Functions
        /// <summary>
        /// Opens the scale dialog for gross or tare and passes the current value for that style as
        /// the starting value. It also passes ticket data built from the container and its first
        /// shipment tile, plus a weight reference pointing at this container's Id. The reading
        /// comes back through ScaleCallback.
        /// </summary>
        private void GetScaleInput(ScaleStyle scaleStyle)
        {
            // Without any configured scale there is nothing to read, so the user gets the
            // not-set-up message, with each <br> turned into a line break, and no dialog opens.
            if (ComputerSettings.ScaleDataList.Count == 0)
            {
                Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ScaleNotSetup).Text.Replace("<br>", Environment.NewLine), string.Empty, string.Empty, string.Empty);
                return;
            }

            // Only the first shipment tile supplies the ticket number. With no tiles loaded, for
            // example before Get Shipment was used, the ticket number is 0.
            var shipment = ShipmentCollection.FirstOrDefault();
            
            ScaleHelperViewModel.CallScale(new ScaleParameters
            {
                ScaleStyle = scaleStyle,
                TicketData = new JpeggerCaptureDataModel
                {
                    TicketNumber = shipment != null ? shipment.ShipmentNumber : 0,
                    CommodityName = "Container: " + Description,
                    CompanyName = CustomerName ?? "",
                    Table = "Shipments",
                    ContainerNumber = ContainerNumber.ToString()
                },
                GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
                ReferenceData = new WeightReferenceDataModel
                {
                    ReferenceType = WeightLogReferenceType.Container,
                    ReferenceId = Id
                }
            }, ScaleCallback);
        }

        /// <summary>
        /// Ignores any view model other than ScaleViewModel, so a dialog closing with another kind
        /// of model leaves the weights untouched.
        /// </summary>
        private void ScaleCallback(IViewModelExtended viewModel)
        {
            var scaleViewModel = viewModel as ScaleViewModel;
            if (scaleViewModel == null)
            {
                return;
            }
            SetScaleInput(scaleViewModel);
        }

        /// <summary>
        /// Applies a scale reading to gross or tare while keeping both weights in one unit. If the
        /// other weight is already non-zero and the scale reports a different unit, the other
        /// weight is converted into the scale's unit first, and then the unit and the new reading
        /// are taken from the scale. For example, with tare 200 stored in one unit and a gross
        /// reading in another, tare is converted before gross is set, so NetWeight subtracts like
        /// units.
        /// </summary>
        private void SetScaleInput(ScaleViewModel scaleViewModel)
        {
            if (scaleViewModel.ScaleStyle == ScaleStyle.Gross_Weight)
            {
                //don't allow change in UOM if Tare not 0.00
                if (TareWeight != 0.00M)
                {
                    if (UnitOfMeasure != scaleViewModel.UnitsOfMeasure)
                    {
                        // Enum.Parse throws unless both unit strings name ConversionWeight
                        // members, so the stored unit and the scale's unit must both use those
                        // names for a conversion to succeed.
                        var from = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure));
                        var to = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleViewModel.UnitsOfMeasure));
                        TareWeight = UnitConverter.ConvertToUnit(TareWeight, from, to);
                    }
                }

                // When the other weight is zero, no conversion is needed and the scale's unit
                // simply replaces the stored one.
                UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                GrossWeight = scaleViewModel.TotalWeight;
            }

            // Written as a separate if, but a reading has a single style, so at most one of the
            // two branches runs.
            if (scaleViewModel.ScaleStyle == ScaleStyle.Tare_Weight)
            {
                //don't allow change in UOM if Gross not 0.00
                if (GrossWeight != 0.00M)
                {
                    if (UnitOfMeasure != scaleViewModel.UnitsOfMeasure)
                    {
                        var from = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), UnitOfMeasure));
                        var to = ((ConversionWeight)Enum.Parse(typeof(ConversionWeight), scaleViewModel.UnitsOfMeasure));
                        GrossWeight = UnitConverter.ConvertToUnit(GrossWeight, from, to);
                    }
                }

                UnitOfMeasure = scaleViewModel.UnitsOfMeasure;
                UnitOfMeasureId = scaleViewModel.UnitsOfMeasureId;
                TareWeight = scaleViewModel.TotalWeight;
            }
        }

        /// <summary>
        /// Returns the weight matching the requested style so the scale dialog can start from it.
        /// Any style other than gross or tare yields 0.
        /// </summary>
        private decimal GetScaleInputValue(ScaleStyle scaleStyle)
        {
            var result = new decimal();
            switch (scaleStyle)
            {
                case ScaleStyle.Gross_Weight:
                    result = GrossWeight;
                    break;
                case ScaleStyle.Tare_Weight:
                    result = TareWeight;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Asks for both roles in one call and copies each returned permission into its flag. A
        /// role absent from the response leaves its flag at false, which denies that right.
        /// </summary>
        private void LoadRolePermissions()
        {
            var rolesRequestList = new List<Int32>();
            rolesRequestList.Add((Int32)RoleType.Shipment_Maintenance);
            rolesRequestList.Add((Int32)RoleType.Clear_Container_Shipments);

            var permissions = Helper.LoadRolesPermissions(rolesRequestList);
            foreach (var permission in permissions)
            {
                switch (permission.RoleIdentifier)
                {
                    case (Int32)RoleType.Shipment_Maintenance:
                        _canEditShipment = permission.RolePermission;
                        break;
                    case (Int32)RoleType.Clear_Container_Shipments:
                        _canClearShipments = permission.RolePermission;
                        break;
                }
            }

            // The permission flags feed the action predicates, so actions are invalidated once
            // both are set.
            InvalidateAllActions();
        }

        /// <summary>
        /// Starts a save without closing the view, then opens the contract list, filtered by
        /// customer when one is set. Both variants pass the current tare weight. When the list
        /// closes, AddShipmentResults saves again with Reload if a shipment was added.
        /// </summary>
        private void AddShipment()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += AddShipmentResults;
            // Through PreSave, a container with number 0 also gets its next number before this
            // save.
            PreSave(ContainerSaveOptions.SaveAndNoClose);
            if (CustomerId.HasValue)
            {
                Controller.Action("Shipping", "ContractListModal5", new { customerId = CustomerId, weight = TareWeight }, sinks);
            }
            else
            {
                Controller.Action("Shipping", "ContractListModal4", new { weight = TareWeight }, sinks);
            }
        }

        /// <summary>
        /// Does nothing unless the contract list reports a newly added shipment head. Otherwise it
        /// saves again with Reload, whose success handler refreshes the shipment tiles.
        /// </summary>
        private void AddShipmentResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as ContractListViewModel;
            if (viewModel == null)
            {
                return;
            }
            if (!viewModel.ShipmentHeadIdLastAdded.HasValue)
            {
                return;
            }

            PreSave(ContainerSaveOptions.Reload);
        }

        /// <summary>
        /// Opens the same contract list as AddShipment but without saving first, because PreSave
        /// has already called Save for the LaunchShipment option.
        /// </summary>
        private void LaunchShipment()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += LaunchShipmentResults;
            if (CustomerId.HasValue)
            {
                Controller.Action("Shipping", "ContractListModal5", new { customerId = CustomerId, weight = TareWeight }, sinks);
            }
            else
            {
                Controller.Action("Shipping", "ContractListModal4", new { weight = TareWeight }, sinks);
            }
        }

        /// <summary>
        /// The container is saved again with Close only when a shipment was actually added, which
        /// ends the complete flow. Cancelling the list leaves the view open with the container
        /// already saved as Open.
        /// </summary>
        private void LaunchShipmentResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as ContractListViewModel;
            if (viewModel == null)
            {
                return;
            }
            if (!viewModel.ShipmentHeadIdLastAdded.HasValue)
            {
                return;
            }

            PreSave(ContainerSaveOptions.Close);
        }

        /// <summary>
        /// Reloads tiles and numbers from the server. It is used after shipments are attached or
        /// cleared, and after a save with Reload.
        /// </summary>
        private void RefreshShipment()
        {
            LoadShipment();
        }

        /// <summary>
        /// Opens the selected shipment for editing without a result sink, so the tiles are not
        /// refreshed when that view closes. With nothing selected it does nothing.
        /// </summary>
        private void EditShipment()
        {
            if (SelectedShipment == null)
            {
                return;
            }

            Controller.Action("Shipping", "EditShipment", new { shipmentId = SelectedShipment.Id }, null);
        }

        /// <summary>
        /// called after clicking on the GetShipment button
        /// </summary>
        private void GetShipment()
        {
            // The lookup receives the container's customer when one is chosen; otherwise it is
            // opened with no parameters at all.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetShipmentResults;
            if (CustomerId.HasValue)
            {
                Controller.Action("Shipping", "ShipmentLookup", new { customerId = CustomerId }, sinks);
            }
            else
            {
                Controller.Action("Shipping", "ShipmentLookup", null, sinks);
            }
        }

        /// <summary>
        /// called after clicking on the GetShipment button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GetShipmentResults(object sender, ViewResultEventArgs args)
        {
            // A clear request from the lookup takes precedence over any selection. Otherwise the
            // selected shipment, if any, is attached through UpdateShipment with
            // ClearExistingShipments false.
            var viewModel = args.ViewResult.Model as ShipmentsListViewModel;
            if (viewModel == null)
            {
                return;
            }
            if (viewModel.IsClear)
            {
                ClearShipments();
                return;
            }

            if (viewModel.SelectedShipment != null)
            {
                UpdateShipment(viewModel.SelectedShipment.Id);
            }
        }

        /// <summary>
        /// Calls admin modal if they don't have permission
        /// </summary>
        private void ClearShipments()
        {
            // Users without the clear role must pass an admin override. Its result arrives in
            // AdminOverrideClear, which asks for the same confirmation as below.
            if (!_canClearShipments)
            {
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed += AdminOverrideClear;
                Controller.Action("Admin", "Override", new { role = RoleType.Clear_Container_Shipments }, sinks);
                return;
            }

            // Only a Yes answer sends the update, with no shipment id and clearAll set. Any other
            // answer leaves the shipments as they are.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearAllShipment).Text, TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Warning).Text, MessageBoxButtons.YesNo, MessageBoxImages.Exclamation, x =>
            {
                if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                    UpdateShipment(clearAll: true);
            }, 15);
            
        }

        /// <summary>
        /// called after admin modal to clear shipment is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void AdminOverrideClear(object sender, ViewResultEventArgs args)
        {
            // A granted override leads to the same confirm-and-clear step as ClearShipments. A
            // refused override shows the not-allowed notice, and nothing is cleared.
            var viewModel = args.ViewResult.Model as OverrideViewModel;
            if (viewModel == null)
            {
                return;
            }

            if (viewModel.Permission)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ClearAllShipment).Text, TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Warning).Text, MessageBoxButtons.YesNo, MessageBoxImages.Exclamation, x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                        UpdateShipment(clearAll: true);
                }, 15);
                return;
            }

            Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NotAllowedToClearShipment).Text);
        }

        /// <summary>
        /// Hands the void to a helper with the container's id, its number as text and the
        /// Void_Container role, together with this model. The helper calls
        /// VoidContainerImplementation if the void goes ahead.
        /// </summary>
        private void VoidContainer()
        {
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = Id,
                ReferenceNumber = ContainerNumber.ToString(),
                ReferenceType = VoidType.Container,
                RoleIdentifier = RoleType.Void_Container
            }, VoidContainerImplementation, this);
        }

        /// <summary>
        /// Marks the container void, records the current user as the voider, and saves with the
        /// default Close option. Save attaches VoidReason to the request when one is set.
        /// </summary>
        private void VoidContainerImplementation()
        {
            ContainerStatus = ContainerStatus.Void;
            VoidedByUserId = FenlaRaPrincipal.CurrentUserId;
            PreSave();
        }

        /// <summary>
        /// Fetch service UpdateShipmentContainer method response for request and handle null-state
        /// </summary>
        private static UpdateShipmentContainerResponse UpdateShipmentContainer(UpdateShipmentContainerRequest request)
        {
            // The as cast yields null both for no result and for a result of another type. Either
            // way the placeholder response lets callers read Success and FailureInformation
            // without their own null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateShipmentContainer(request)) as UpdateShipmentContainerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateShipmentContainerResponse>();
            return response;
        }

        /// <summary>
        /// Updates Shipment
        /// </summary>
        private void UpdateShipment(Guid? shipmentId = null, bool clearAll = false)
        {
            // Sends the tare as ContainerWeight on every attach or clear request, so the server
            // receives the current empty-container weight each time. A successful update shows a
            // status message and reloads the tiles, while a failure shows the error.
            AsyncWorker.Execute(() => UpdateShipmentContainer(new UpdateShipmentContainerRequest
            {
                ContainerId = Id,
                ShipmentId = shipmentId,
                ContainerWeight = TareWeight,
                ClearExistingShipments = clearAll
            }), response =>
            {
                if (response.Success)
                {
                    StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LoadSuccess).Text);

                    RefreshShipment();
                    return;
                }

                MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.ShowStatusMessage);
        }

        /// <summary>
        /// called after clicking on the CustomerSearch button
        /// </summary>
        private void GetCustomer()
        {
            // Opens the active-only customer lookup, and the chosen contact comes back in
            // GetCustomerResults.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { contactLookupType = ContactLookupType.Customer }, sinks);
        }

        /// <summary>
        /// called after clicking on the CustomerSearch button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GetCustomerResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as CustomerLookupViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Closing the lookup without a selection clears the customer. Later shipment lookups
            // and contract lists are then opened without a customer filter.
            if (viewModel.SelectedCustomer == null)
            {
                CustomerId = null;
                CustomerName = "";
                return;
            }

            CustomerId = viewModel.SelectedCustomer.Id;
            // The company name wins, and an empty or null company falls back to first and last
            // name joined by a space, so a person with no company shows as "First Last".
            CustomerName = string.IsNullOrEmpty(viewModel.SelectedCustomer.Company) ? viewModel.SelectedCustomer.FirstName + " " + viewModel.SelectedCustomer.LastName : viewModel.SelectedCustomer.Company;
        }
        
        /// <summary>
        /// called after clicking on the InventorySearch button
        /// </summary>
        private void GetInventory()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetInventoryResults;
            // Inventory is looked up for the yard in YardOptions, not for this container's YardId
            // property.
            Controller.Action("Shared", "InventoryLookupAll", new { yardId = YardOptions.YardId }, sinks);
        }

        /// <summary>
        /// called after clicking on the InventorySearch button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void GetInventoryResults(object sender, ViewResultEventArgs args)
        {
            var viewModel = args.ViewResult.Model as InventoryLookupViewModel;
            if (viewModel == null)
            {
                return;
            }

            // As with the customer, closing with no selection clears both the id and the shown
            // name.
            if (viewModel.SelectedInventoryItem == null)
            {
                InventoryId = null;
                InventoryName = "";
                return;
            }

            InventoryId = viewModel.SelectedInventoryItem.Id;
            InventoryName = viewModel.SelectedInventoryItem.PrintDescription;
        }

        /// <summary>
        /// Fetch service GetYardsPermission method response for request and handle null-state
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Yard permissions come from the security service rather than the back-office service,
            // with the same null handling as the other wrappers.
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }

        /// <summary>
        /// Populate Yard Collection with Yard for user
        /// </summary>
        private void LoadYardList()
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), response =>
            {
                if (response.Success)
                {
                    // Yards sharing an Id are collapsed to the first of each group before mapping,
                    // so the list holds one entry per yard.
                    foreach (var y in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var viewModel = new YardListDataViewModel();
                        Mapper.Map(y, viewModel);
                        YardCollection.Add(viewModel);
                    }

                    // Chaining the container load here means it only ever follows a successful
                    // yard load.
                    LoadContainer();
                    return;
                }

                MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.ShowStatusMessage);
        }
        
        /// <summary>
        /// Fetch service GetContainer method response for request and handle null-state
        /// </summary>
        private static GetContainerResponse GetContainer(GetContainerRequest request)
        {
          var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetContainer(request)) as GetContainerResponse;
          if (response == null) response = ServiceHelper.PopulateNullResponse<GetContainerResponse>();
          return response;
        }

        /// <summary>
        /// Load container if container Id exists, otherwise load defaults
        /// </summary>
        private void LoadContainer()
        {
            // An empty Id means a new container, which gets defaults including a fresh Id.
            // Otherwise the stored container is fetched, with the current session processed for
            // this Id.
            if (Id != Guid.Empty)
            {
              AsyncWorker.Execute(() => GetContainer(new GetContainerRequest { Id = Id, CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this) }),
                  response =>
                  {
                      if (response.Success)
                      {
                          // Maps the server's container onto this model's properties, overwriting
                          // any values already set on them.
                          Mapper.Map(response.Container, this);
                          
                          //for style purposes
                          if (ContainerStatus == ContainerStatus.Closed) Onsite = false;

                          // The setter invalidates actions, so Get Shipment becomes available when
                          // the container already has shipments.
                          ShipmentNumbers = response.Container.ShipmentNumbers.ToList();

                          // An empty property name tells WPF bindings that every property changed.
                          // The whole form therefore refreshes after the bulk mapping, which does
                          // not notify its own changes to plain auto-properties.
                          NotifyChanged("");
                          return;
                      }

                      // Failures flagged SuppressMessage stay silent, and any other failure shows
                      // its information.
                      if (!response.SuppressMessage)
                      {
                          MessageBoxHelper.ShowError(response.FailureInformation);
                      }
                  }, this, ModelStatus.ShowStatusMessage);
                return;
            }

            LoadDefaults();
        }
        
        /// <summary>
        /// Fetch service GetShipmentsByContainer method response for request and handle null-state
        /// </summary>
        private static GetShipmentsByContainerResponse GetShipmentsByContainer(GetShipmentsByContainerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShipmentsByContainer(request)) as GetShipmentsByContainerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetShipmentsByContainerResponse>();
            return response;
        }

        /// <summary>
        /// Populate available shipments
        /// </summary>
        private void LoadShipment()
        {
            // Resets numbers and tiles before the request, so a failed load leaves both empty
            // rather than stale. Assigning a new list also invalidates actions.
            ShipmentNumbers = new List<long>();
            ShipmentCollection.Clear();

            AsyncWorker.Execute(() => GetShipmentsByContainer(new GetShipmentsByContainerRequest { ContainerId = Id }), response =>
            {
                if (response.Success)
                {
                    foreach (var info in response.Shipments)
                    {
                        var tile = new ShipmentListDataModel();
                        Mapper.Map(info, tile);
                        // Open or Complete shipments are green when they have no booking or their
                        // pictures are sent. They are yellow with black text when they have a
                        // booking but pictures are not sent. Any other status gets the standard
                        // background. For example, a Complete shipment with a BookingId and
                        // JpeggerPicturesSent false is yellow, while the same shipment without a
                        // BookingId is green.
                        if ((info.ShipmentStatus == (int)ShipmentStatus.Open || info.ShipmentStatus == (int)ShipmentStatus.Complete) && (!info.BookingId.HasValue || info.JpeggerPicturesSent))
                        {
                            tile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Green");
                        }
                        else if ((info.ShipmentStatus == (int)ShipmentStatus.Open || info.ShipmentStatus == (int)ShipmentStatus.Complete) && (!info.JpeggerPicturesSent && info.BookingId.HasValue))
                        {
                            tile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Yellow");
                            tile.ForegroundBrush = new SolidColorBrush(Colors.Black);
                        }
                        else
                        {
                            tile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");
                        }

                        ShipmentCollection.Add(tile);
                        // Numbers are appended in the same loop as the tiles, so both lists keep
                        // the server's order.
                        ShipmentNumbers.Add(info.ShipmentNumber);
                    }
                    
                    // Showing the tiles turns Get Shipment off and Hide Shipment on through the
                    // ShowShipments setter. ShipmentsDisplay is notified because its text is
                    // computed from ShipmentNumbers.
                    ShowShipments = true;
                    NotifyChanged("AvailableShipments");
                    NotifyChanged("ShipmentsDisplay");
                    return;
                }

                MessageBoxHelper.ShowError(response.FailureInformation);
            }, this, ModelStatus.ShowStatusMessage);
        }

        private void HideShipments()
        {
            // Only hides the tiles. The next Get Shipment reloads them from the server instead of
            // just showing the old ones.
            ShowShipments = false;
        }

        private void DisplayShipments()
        {
            // Shows the tiles without reloading them from the server.
            ShowShipments = true;
        }

        /// <summary>
        /// called before save to get new container number if it does not have one already
        /// </summary>
        /// <param name="option"></param>
        private void PreSave(ContainerSaveOptions option = ContainerSaveOptions.Close)
        {
            // A zero container number means none is assigned yet. The next number is fetched
            // synchronously for the configured yard, and if that call fails the save still goes
            // ahead with 0.
            if (ContainerNumber == 0)
            {
                var number = GetNextNumber();
                if (number.HasValue)
                {
                    ContainerNumber = number.Value;
                }
            }

            // For LaunchShipment the save is started and the contract list opened right after,
            // without waiting for the save's response. Save leaves the view open for this option.
            if(option == ContainerSaveOptions.LaunchShipment)
            {
                Save(option);
                LaunchShipment();
                return;
            }

            Save(option);
        }

        /// <summary>
        /// Fetch service UpdateShipmentPictureReview method response for request and handle null-state
        /// </summary>
        private static UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateShipmentPictureReview(request)) as UpdateShipmentPictureReviewResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<UpdateShipmentPictureReviewResponse>();
            return response;
        }

        /// <summary>
        /// Update Shipment That pictures have been fetched
        /// </summary>
        private bool UpdateShipmentReviewed(Guid shipmentId, bool jpegFetch)
        {
            // Calls the service on the calling thread, unlike the AsyncWorker calls elsewhere,
            // shows any failure, and returns whether the flag was stored.
            var response = UpdateShipmentPictureReview(new UpdateShipmentPictureReviewRequest
            {
                ShipmentId = shipmentId,
                JpeggerPicturesSent = jpegFetch
            });

            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

            return response.Success;
        }

        /// <summary>
        /// Fetch service GetNextNumber method response for request and handle null-state
        /// </summary>
        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request)) as GetNextNumberResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
            return response;
        }

        /// <summary>
        /// Get the next container number for save if there isn't one already
        /// </summary>
        private long? GetNextNumber()
        {
            // Returns null when the service fails, after showing the error, so PreSave keeps the
            // existing number.
            long? result = null;
            var response = GetNextNumber(new GetNextNumberRequest
            {
                NumberType = NextNumberType.Container,
                YardId = YardOptions.YardId
            });

            if (response.Success)
            {
                result = response.NextNumber;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

            return result;
        }

        /// <summary>
        /// Fetch service SaveContainer method response for request and handle null-state
        /// </summary>
        private static SaveContainerResponse SaveContainer(SaveContainerRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveContainer(request)) as SaveContainerResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<SaveContainerResponse>();
            return response;
        }

        /// <summary>
        /// Save container to database
        /// </summary>
        private void Save(ContainerSaveOptions option = ContainerSaveOptions.Close)
        {
            // The session is processed for this container's Id, and the model's properties are
            // mapped onto request.Container before anything is sent.
            var request = new SaveContainerRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this) };
            Mapper.Map(this, request.Container);
            // The void reason travels only when the mapped status is Void. Otherwise any
            // VoidReason left on the model is not sent.
            if(VoidReason != null && request.Container.ContainerStatus == (int)ContainerStatus.Void)
            {
                request.Container.VoidReason = VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }
            AsyncWorker.Execute(() => SaveContainer(request), response =>
            {
                if (response.Success)
                {
                    // Tag printing needs the computer setting. An Open container then always
                    // prints, a Held one only when printing on hold is also enabled, and no other
                    // status prints.
                    if(ComputerSettings.ContainerTagIsPrint)
                    {
                        if(ContainerStatus == ContainerStatus.Open)
                        {
                            PrintTag();
                        }
                        else if(ContainerStatus == ContainerStatus.Held && ComputerSettings.ContainerTagPrintOnHold)
                        {
                            PrintTag();
                        }
                    }
                    // The option decides what follows a successful save. LaunchShipment and
                    // SaveAndNoClose leave the view open, Reload refreshes the shipment tiles, and
                    // Close or any other value closes the view. A failed save keeps the view open
                    // in every case.
                    switch (option)
                    {
                        case ContainerSaveOptions.LaunchShipment:
                            //launching shipment, wait for shipments to be added before closing view model
                            //required for closing containers, we launch shipment in that case
                            break;
                        case ContainerSaveOptions.SaveAndNoClose:
                            break;
                        case ContainerSaveOptions.Reload:
                            RefreshShipment();
                            break;
                        default:
                            Controller.CloseViewForModel(this);
                            break;
                    }
                    return;
                }

                if (!response.SuppressMessage)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, ModelStatus.ShowStatusMessage);
        }

        /// <summary>
        /// launches report to print the container tag
        /// </summary>
        private void PrintTag()
        {
            // A tag report and a printer must both be configured. Missing either one shows an
            // error, and nothing prints.
            var containerTagId = ComputerSettings.ContainerTagReportId;
            if(!containerTagId.HasValue)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NoReportSelected).Text, "", MessageBoxButtons.OK, MessageBoxImages.Error);
                return;
            }
            var containerTagPrinter = ComputerSettings.ContainerTagPrinter;
            if(string.IsNullOrEmpty(containerTagPrinter))
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.NoPrinterSelected).Text, "", MessageBoxButtons.OK, MessageBoxImages.Error);
                return;
            }
            // A copy count of 0 is sent as 1, so an unset count still prints one tag, while a
            // count of 3 is sent as "3".
            var copyCount = ComputerSettings.ContainerTagPrintCopies;

            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "ContainerId", GuidValue = Id, IsFilter = true, ParameterType = ReportParameterControlTypes.HiddenTextBox },
                new ReportParameterViewModel { ParameterName = "Printer", TextValue = containerTagPrinter, Text1 = "container", ParameterType = ReportParameterControlTypes.DisabledTextBox },
                new ReportParameterViewModel { ParameterName = "NumberPrintCopies", TextValue = copyCount == 0 ? "1" : copyCount.ToString(), ParameterType = ReportParameterControlTypes.DisabledTextBox }
            };

            // The configured report is printed with the container id as a hidden filter and the
            // printer and copies as fixed parameters.
            Helper.PrintReportById(containerTagId.Value, parameters, true);
        }

        /// <summary>
        /// Set default values for properties
        /// </summary>
        private void LoadDefaults()
        {
            // A new container gets its own Id here, so later saves, session calls and scale
            // references use that key.
            Id = Guid.NewGuid();
            CustomerId = null;
            InventoryId = null;
            YardId = YardOptions.YardId;
            GrossWeight = 0.00M;
            TareWeight = 0.00M;
            // The unit starts empty, so the first scale reading supplies it. No conversion happens
            // then, because both weights are still 0.
            UnitOfMeasure = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            VehicleIdNumber = string.Empty;
            Description = string.Empty;
            ContainerNumber = 0;
            UserAssignedNumber = string.Empty;
            // New containers start Held, so the first save keeps that status until Open, Complete
            // or Void changes it.
            ContainerStatus = ContainerStatus.Held;
            // DateTime.Now gives local machine time for the creation date.
            DateCreated = DateTime.Now;
            DateClosed = null;
            VoidDate = null;
            VoidedByUserId = null;
        }
        #endregion

        #region Void Properties
        public DateTime? VoidDate { get; set; }
        /// <summary>
        /// Set by VoidContainerImplementation to the current user just before the void save, and
        /// reset to null in LoadDefaults.
        /// </summary>
        public Guid? VoidedByUserId { get; set; }
        #endregion
    }
}
