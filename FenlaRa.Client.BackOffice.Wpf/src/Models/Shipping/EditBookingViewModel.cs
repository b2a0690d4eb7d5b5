/*
 * Backs a WPF screen for creating or editing a shipping booking: its ship-to customer, yard,
 * expected shipment count, five dates split into day and time parts, and tiles for the shipments
 * already made against it. Construction reads role permissions, builds the toolbar actions, then
 * starts background loads. Yards load first, and their success triggers the booking load (with a
 * lock check and optional unlock) and then the customer load, while shipments load separately.
 * Each service call goes through a static wrapper run by AsyncWorker, and results are applied in
 * the completion callback. CanSave gates saving, voiding and locking, and closing the view
 * requests an unlock and clears the session.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Guid.Empty passed to the constructor means a new booking. LoadDefaults later gives it a
    /// fresh Guid, once the yard load has succeeded.
    /// </summary>
    public class EditBookingViewModel : IdentifiableViewModel
    {
        #region Members

        /// <summary>
        /// Captured once when the model is created and exposed through CurrentDay. It does not
        /// advance afterwards.
        /// </summary>
        private DateTime _currentDay = DateTime.Now;
        private string _ShipToAddress1;
        private string _ShipToAddress2;
        private string _ShipToCity;
        private string _ShipToCompany;
        private string _ShipToCountry;
        private string _ShipToCustomerNumber;
        private string _ShipToState;
        private string _ShipToZip;
        private int _availableShipments;
        private string _billcityStateZipDisplay;
        /// <summary>
        /// Taken from the CreateContract role in LoadRolePermissions. It decides whether the Add
        /// Shipment action is created at all, and it also serves as that action's can-execute test.
        /// </summary>
        private bool _canEditShipment = false;
        private bool _canSave = false;
        /// <summary>
        /// Taken from the Unlock_Booking role. When true, answering Yes to the locked-booking
        /// prompt unlocks directly instead of opening the admin override view.
        /// </summary>
        private bool _canUnlockBooking = false;
        /// <summary>
        /// Shipment tiles for this booking. LoadShipments fetches only when this is empty, so
        /// ClearShipments empties it to force a reload.
        /// </summary>
        private ObservableCollection<ShipmentListDataModel> _shipmentCollection = new ObservableCollection<ShipmentListDataModel>();

        private DateTime? _docCutoffDate;

        private DateTime? _dueDate;

        private DateTime? _earlyReturnDate;
        private int _expectedShipments;

        private int _heldShipments;

        private bool _isFinished;

        private DateTime? _pickUpDate;

        private DateTime? _portCutoffDate;

        private int _shipmentsMade;

        private bool _showShipments = false;

        private ObservableCollection<YardListDataViewModel> _yardCollection = new ObservableCollection<YardListDataViewModel>();
        /// <summary>
        /// Each booking date is edited as two parts: a Day value, of which only the date part is
        /// used, and a Time value, of which only the time of day is used. The read-only combined
        /// properties such as DueDate and PickUpDate merge each pair.
        /// </summary>
        private DateTime? _dayDue;
        private DateTime? _timeDue;
        private DateTime? _dayPickUp;
        private DateTime? _timePickup;
        private DateTime? _dayEarlyReturn;
        private DateTime? _timeEarlyReturn;
        private DateTime? _dayPortCutoff;
        private DateTime? _timePortCutoff;
        private DateTime? _dayDocCutoff;
        private DateTime? _timeDocCutoff;

        #endregion Members

        #region Constructor

        public EditBookingViewModel(Guid id)
        {
            // Permissions must be loaded before the actions are built, because _canEditShipment
            // decides whether the Add Shipment action is added.
            LoadRolePermissions();
            Id = id;

            // A new booking can be saved at once. An existing one only gets CanSave from the lock
            // handling in LoadBooking.
            if (Id == Guid.Empty)
                CanSave = true;
            // Starts the yard load in the background. Its success handler calls LoadBooking, so
            // the booking is loaded only after the yards.
            LoadYardList();

            if (_canEditShipment)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddShipment).Text, false, (a, o) => AddShipment(), (a, o) => _canEditShipment, icon: "CODE.Framework-Icon-Add", maximumWidth: 10000));
            }

            // The picture viewer action is added only when the computer setting allows picture
            // access.
            if (ComputerSettings.AllowSellPictureAccess)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ViewAllPictures).Text, false, (a, o) => ViewAllPictures(), icon: "CODE.Framework-Icon-Pictures", maximumWidth: 10000));
            }

            // Show and Hide are both added with opposite can-execute tests on ShowShipments, so
            // exactly one of them is enabled at a time.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SHOW_SHIPMENTS).Text, false, (a, o) => LoadShipments(), (a, o) => !ShowShipments, icon: "CODE.Framework-Icon-ShowBcc", maximumWidth: 10000));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.HIDE_SHIPMENTS).Text, false, (a, o) => HideShipments(), (a, o) => ShowShipments, icon: "CODE.Framework-Icon-HideBcc", maximumWidth: 10000));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Save).Text, false, (a, o) => PreSave(), (a, o) => CanSave, icon: "CODE.Framework-Icon-Save", maximumWidth: 10000));
            // Voiding is enabled only while CanSave is true. The void helper gets the VoidContract role to
            // check, and the booking is then saved through PreSave.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VOID_BOOKING).Text, false, (a, o) => VoidBooking(), (a, o) => CanSave, icon: "CODE.Framework-Icon-Discard", maximumWidth: 10000));
            // Close goes through the controller, and the Closed handler registered below then
            // releases the lock and clears the session.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this), icon: "CODE.Framework-Icon-ClosePane", maximumWidth: 10000));

            // These two commands are exposed as properties rather than toolbar actions. One opens
            // the selected shipment tile and the other opens the ship-to customer lookup.
            EditShipmentCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VIEW_SHIPMENT).Text, false, (a, o) => EditShipment());
            ShipToCustomerSearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Search).Text, false, (a, o) => GetShipToCustomer());

            // Hooks OnClose to the view's Closed event, so the unlock and session clearing happen
            // whenever this model's view closes.
            Closed += (sender, args) => OnClose();

            // Shipments load independently of the yard and booking chain, using the Id held at the
            // moment the background request is built.
            LoadShipments();
        }

        #endregion Constructor

        #region Bindingvalues

        /// <summary>
        /// Every label below looks up its text by binding code with First, which throws
        /// InvalidOperationException if the text list has no entry for that code.
        /// </summary>
        public string ViewTitle => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EditContract).Text;

        public string CompanyDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Company).Text;

        public string ShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PO_NUMBER).Text;
        public string CityDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.City).Text;
        public string StateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.State).Text;
        public string ZipDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Zip).Text;

        /// <summary>
        /// Built from the three localized labels joined by single spaces, not from any address
        /// data.
        /// </summary>
        public string CityStateZipDisplay => CityDisplay + " " + StateDisplay + " " + ZipDisplay;

        public string CountryDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.U_OF_M).Text;

        public string OrderNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OrderNumber).Text;

        public string AddressDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Address).Text;

        /// <summary>
        /// Appends " #" to the localized booking number label.
        /// </summary>
        public string BookingNumberDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BookingNumber).Text + @" #";

        public string IsFinishedDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IsFinished).Text;

        public string DueDateDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DueDate).Text;

        public string ExpectedShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ExpectedShipments).Text;
        public string YardDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Yard).Text;

        public string InformationDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Information).Text;

        public string ShipToDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ShipTo).Text;

        public string RemainingShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.RemainingShipments).Text;

        public string ShipmentTileDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SHIPMENT_TILE_DISPLAY).Text;

        public string DateInformationDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DATE_INFORMATION).Text;

        public string PickUpDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Pickup).Text;

        public string EarlyReturnDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EARLY_RETURN).Text;

        public string PortCutoffDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PORT_CUTOFF).Text;

        public string DocCutoffDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DOC_CUTOFF).Text;

        public string HeldShipmentsDisplay => TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.HELD_SHIPMENTS).Text;

        #endregion Bindingvalues

        #region Data

        /// <summary>
        /// Save sends this only when it is set and the booking status is Void.
        /// </summary>
        public VoidReasonDataModel VoidReason { get; set; }

        /// <summary>
        /// Returns null unless both parts are set. The date comes from DayDue and the time of day
        /// from TimeDue, truncated to whole seconds. For example, a day at midnight plus a time of
        /// 14:30:15.250 gives that day at 14:30:15.
        /// </summary>
        public DateTime? DueDate
        {
            get
            {
                if (DayDue == null || TimeDue == null)
                {
                    return null;
                }
                var date = (DateTime)DayDue;
                var time = ((DateTime)TimeDue).TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// Setting a day while no time exists defaults TimeDue to the current time of day on that
        /// day. Clearing the day stores null and returns before any change notification.
        /// </summary>
        public DateTime? DayDue
        {
            get => _dayDue;
            set
            {
                _dayDue = value;
                if (!_dayDue.HasValue)
                    return;

                var date = _dayDue.Value;
                if (!TimeDue.HasValue)
                    TimeDue = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("DueDate");
            }
        }

        /// <summary>
        /// A null value is stored without notifying. Any other value notifies both TimeDue and the
        /// combined DueDate.
        /// </summary>
        public DateTime? TimeDue
        {
            get => _timeDue;
            set
            {
                _timeDue = value;
                if (!_timeDue.HasValue)
                    return;
                NotifyChanged("TimeDue");
                NotifyChanged("DueDate");
            }
        }

        public Guid Id { get; set; }

        public Guid ShipToId { get; set; }

        public Guid CreatedByUserId { get; set; }

        public string BookingNumber { get; set; }

        public DateTime DateCreated { get; set; }

        public BookingStatus Status { get; set; }

        public DateTime? VoidDate { get; set; }

        public Guid? VoidedByUserId { get; set; }

        /// <summary>
        /// AvailableShipments is computed from this value, so its binding is refreshed here.
        /// </summary>
        public int ExpectedShipments
        {
            get { return _expectedShipments; }
            set
            {
                _expectedShipments = value;
                NotifyChanged("AvailableShipments");
            }
        }

        /// <summary>
        /// Set after the shipments load. InvalidateAllActions makes every toolbar action re-query
        /// its can-execute test.
        /// </summary>
        public int ShipmentsMade
        {
            get { return _shipmentsMade; }
            set
            {
                _shipmentsMade = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Computed as ExpectedShipments - ShipmentsMade. For example, 10 expected and 3 loaded
        /// tiles give 7, and the result goes below zero if more tiles exist than were expected.
        /// </summary>
        public int AvailableShipments
        {
            get { return ExpectedShipments - ShipmentsMade; }
            set { _availableShipments = value; }
        }

        /// <summary>
        /// Counts the tiles whose ShipmentStatus equals Held, recomputed on every read.
        /// LoadShipments raises its change notification after filling the collection.
        /// </summary>
        public int HeldShipments
        {
            get { return ShipmentCollection.Count(c => c.ShipmentStatus == (int)ShipmentStatus.Held); }
            set { _heldShipments = value; }
        }

        public Guid YardId { get; set; }

        public string ShipToCompany
        {
            get { return _ShipToCompany; }
            set
            {
                _ShipToCompany = value;
                NotifyChanged("ShipToCompany");
            }
        }

        public string ShipToAddress1
        {
            get { return _ShipToAddress1; }
            set
            {
                _ShipToAddress1 = value;
                NotifyChanged("ShipToAddress1");
            }
        }

        public string ShipToAddress2
        {
            get { return _ShipToAddress2; }
            set
            {
                _ShipToAddress2 = value;
                NotifyChanged("ShipToAddress2");
            }
        }

        /// <summary>
        /// City, state and zip also notify BillCityStateZipDisplay, because that value is built
        /// from them.
        /// </summary>
        public string ShipToCity
        {
            get { return _ShipToCity; }
            set
            {
                _ShipToCity = value;
                NotifyChanged("ShipToCity");
                NotifyChanged("BillCityStateZipDisplay");
            }
        }

        public string ShipToState
        {
            get { return _ShipToState; }
            set
            {
                _ShipToState = value;
                NotifyChanged("ShipToState");
                NotifyChanged("BillCityStateZipDisplay");
            }
        }

        public string ShipToZip
        {
            get { return _ShipToZip; }
            set
            {
                _ShipToZip = value;
                NotifyChanged("ShipToZip");
                NotifyChanged("BillCityStateZipDisplay");
            }
        }

        public string ShipToCountry
        {
            get { return _ShipToCountry; }
            set
            {
                _ShipToCountry = value;
                NotifyChanged("ShipToCountry");
            }
        }

        public string ShipToCustomerNumber
        {
            get { return _ShipToCustomerNumber; }
            set
            {
                _ShipToCustomerNumber = value;
                NotifyChanged("ShipToCustomerNumber");
            }
        }

        /// <summary>
        /// Joins city, state and zip with single spaces. Null parts become empty strings, so a
        /// blank address still yields two spaces.
        /// </summary>
        public string BillCityStateZipDisplay
        {
            get { return ShipToCity + " " + ShipToState + " " + ShipToZip; }
            set { _billcityStateZipDisplay = value; }
        }

        /// <summary>
        /// Same merge as DueDate, using DayPickUp for the date and TimePickUp for the time of day.
        /// </summary>
        public DateTime? PickUpDate
        {
            get
            {
                if (DayPickUp == null || TimePickUp == null)
                {
                    return null;
                }
                var date = (DateTime) DayPickUp;
                var time = ((DateTime)TimePickUp).TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// Same defaulting as DayDue: a missing time becomes the current time of day on the chosen
        /// day.
        /// </summary>
        public DateTime? DayPickUp
        {
            get => _dayPickUp;
            set
            {
                _dayPickUp = value;
                if (!_dayPickUp.HasValue)
                    return;

                var date = _dayPickUp.Value;

                if (!TimePickUp.HasValue)
                    TimePickUp = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("PickUpDate");
            }
        }

        /// <summary>
        /// Null is stored without notifying. Any other value notifies the time and the combined
        /// PickUpDate.
        /// </summary>
        public DateTime? TimePickUp
        {
            get => _timePickup;
            set
            {
                _timePickup = value;
                if (!_timePickup.HasValue)
                    return;
                NotifyChanged("TimePickup");
                NotifyChanged("PickUpDate");
            }
        }

        /// <summary>
        /// Same merge as DueDate, from DayEarlyReturn and TimeEarlyReturn.
        /// </summary>
        public DateTime? EarlyReturnDate
        {
            get
            {
                if (DayEarlyReturn == null || TimeEarlyReturn == null)
                {
                    return null;
                }
                var date = (DateTime) DayEarlyReturn;
                var time = ((DateTime)TimeEarlyReturn).TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// A missing TimeEarlyReturn defaults to the current time of day. A null day returns
        /// without notifying.
        /// </summary>
        public DateTime? DayEarlyReturn
        {
            get => _dayEarlyReturn;
            set
            {
                _dayEarlyReturn = value;
                if (!_dayEarlyReturn.HasValue)
                    return;

                var date = _dayEarlyReturn.Value;
                if (!TimeEarlyReturn.HasValue)
                    TimeEarlyReturn = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("EarlyReturnDate");
            }
        }

        public DateTime? TimeEarlyReturn
        {
            get => _timeEarlyReturn;
            set
            {
                _timeEarlyReturn = value;
                if (!_timeEarlyReturn.HasValue)
                    return;
                NotifyChanged("TimeEarlyReturn");
                NotifyChanged("EarlyReturnDate");
            }
        }

        /// <summary>
        /// Same merge as DueDate, from DayPortCutoff and TimePortCutoff.
        /// </summary>
        public DateTime? PortCutoffDate
        {
            get
            {
                if (DayPortCutoff == null || TimePortCutoff == null)
                {
                    return null;
                }
                var date = (DateTime) DayPortCutoff;
                var time = ((DateTime)TimePortCutoff).TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// A missing TimePortCutoff defaults to the current time of day. A null day returns without
        /// notifying.
        /// </summary>
        public DateTime? DayPortCutoff
        {
            get => _dayPortCutoff;
            set
            {
                _dayPortCutoff = value;
                if (!_dayPortCutoff.HasValue)
                    return;

                var date = _dayPortCutoff.Value;
                if (!TimePortCutoff.HasValue)
                    TimePortCutoff = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("PortCutoffDate");
            }
        }

        public DateTime? TimePortCutoff
        {
            get => _timePortCutoff;
            set
            {
                _timePortCutoff = value;
                if (!_timePortCutoff.HasValue)
                    return;
                NotifyChanged("TimePortCutoff");
                NotifyChanged("PortCutoffDate");
            }
        }

        /// <summary>
        /// Same merge as DueDate, from DayDocCutoff and TimeDocCutoff.
        /// </summary>
        public DateTime? DocCutoffDate
        {
            get
            {
                if (DayDocCutoff == null || TimeDocCutoff == null)
                {
                    return null;
                }
                var date = (DateTime) DayDocCutoff;
                var time = ((DateTime)TimeDocCutoff).TimeOfDay;
                return new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            }
        }

        /// <summary>
        /// A missing TimeDocCutoff defaults to the current time of day. A null day returns without
        /// notifying.
        /// </summary>
        public DateTime? DayDocCutoff
        {
            get => _dayDocCutoff;
            set
            {
                _dayDocCutoff = value;
                if (!_dayDocCutoff.HasValue)
                    return;

                var date = _dayDocCutoff.Value;
                if (!TimeDocCutoff.HasValue)
                    TimeDocCutoff = new DateTime(date.Year, date.Month, date.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);

                NotifyChanged("DocCutoffDate");
            }
        }

        public DateTime? TimeDocCutoff
        {
            get => _timeDocCutoff;
            set
            {
                _timeDocCutoff = value;
                if (!_timeDocCutoff.HasValue)
                    return;
                NotifyChanged("TimeDocCutoff");
                NotifyChanged("DocCutoffDate");
            }
        }

        public DateTime CurrentDay
        {
            get => _currentDay;
            set { _currentDay = value; }
        }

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
        /// Set by the view's selection. EditShipment does nothing while this is null.
        /// </summary>
        public ShipmentListDataModel SelectedShipment { get; set; }

        public ObservableCollection<ShipmentListDataModel> ShipmentCollection
        {
            get { return _shipmentCollection; }
            set
            {
                _shipmentCollection = value;
                NotifyChanged("ShipmentCollection");
            }
        }

        public CODE.Framework.Wpf.Mvvm.ViewAction ShipToCustomerSearchCommand { get; set; }

        public CODE.Framework.Wpf.Mvvm.ViewAction EditShipmentCommand { get; set; }

        /// <summary>
        /// Mirrors Status: true sets Finished and false sets Open, whatever the status was before.
        /// </summary>
        public bool IsFinished
        {
            get { return _isFinished; }
            set
            {
                _isFinished = value;
                Status = _isFinished ? BookingStatus.Finished : BookingStatus.Open;
            }
        }

        /// <summary>
        /// Re-queries all actions, so Save and Void enable or disable with this flag. LockBooking
        /// and UnlockBooking also return without calling the service while it is false.
        /// </summary>
        public bool CanSave
        {
            get { return _canSave; }
            set
            {
                _canSave = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Flips which of the Show and Hide actions is enabled, then notifies the view.
        /// </summary>
        public bool ShowShipments
        {
            get { return _showShipments; }
            set
            {
                _showShipments = value;
                InvalidateAllActions();
                NotifyChanged("ShowShipments");
            }
        }

        #endregion Data

        #region RolePermissions

        /// <summary>
        /// Requests both roles in one call. A result with any other identifier is ignored, and a
        /// role absent from the results leaves its flag false.
        /// </summary>
        private void LoadRolePermissions()
        {
            var roleIds = new List<int>();
            roleIds.Add((int)RoleType.CreateContract);
            roleIds.Add((int)RoleType.Unlock_Booking);

            foreach (var permission in Helper.LoadRolesPermissions(roleIds))
            {
                switch ((RoleType)permission.RoleIdentifier)
                {
                    case RoleType.CreateContract:
                        _canEditShipment = permission.RolePermission;
                        break;
                    case RoleType.Unlock_Booking:
                        _canUnlockBooking = permission.RolePermission;
                        break;
                }
            }
            // Refreshes the can-execute tests now that the permission flags are set.
            InvalidateAllActions();
        }

        #endregion RolePermissions

        #region AddShipment

        /// <summary>
        /// Opens the contract list as a modal, passing the ship-to customer and this booking's id
        /// and number. When the modal closes, the shipment tiles are reloaded.
        /// </summary>
        private void AddShipment()
        {
            var refreshShipmentCollection = new ViewResultEventSinks() { ViewClosed = ClearShipments };

            Controller.Action("Shipping", "ContractListModal", new { ShipToId, Booking = new UserDefinedListValueInformation { Id = Id, CodeValue = BookingNumber } }, refreshShipmentCollection);
        }

        #endregion AddShipment

        #region EditBooking

        /// <summary>
        /// Opens the selected shipment for editing and reloads the tiles when that view closes.
        /// </summary>
        private void EditShipment()
        {
            if (SelectedShipment == null) return;
            var refreshShipmentCollection = new ViewResultEventSinks() { ViewClosed = ClearShipments };

            Controller.Action("Shipping", "EditShipment", new { Id = SelectedShipment.Id }, refreshShipmentCollection);
        }

        #endregion EditBooking

        #region ShipToCustomer

        /// <summary>
        /// Reload callback for child views. Clearing first makes LoadShipments fetch again instead
        /// of only re-showing the current tiles.
        /// </summary>
        private void ClearShipments(object sender, ViewResultEventArgs args)
        {
            ShipmentCollection.Clear();
            LoadShipments();
        }

        /// <summary>
        /// Opens the customer lookup restricted to active companies. The choice arrives in
        /// GetShipToCustomerResults when that view closes.
        /// </summary>
        private void GetShipToCustomer()
        {
            var resultEvents = new ViewResultEventSinks { ViewClosed = GetShipToCustomerResults };
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { LookupType = ContactLookupType.Company }, resultEvents);
        }

        /// <summary>
        /// Ignores a closed lookup whose model is another type or has no selection. Otherwise it
        /// copies the customer's id, address and number into the ship-to fields. The company name
        /// falls back to first and last name joined by a space when the company is null or empty.
        /// </summary>
        private void GetShipToCustomerResults(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CustomerLookupViewModel model))
                return;

            if (model.SelectedCustomer == null)
                return;

            ShipToId = model.SelectedCustomer.Id;
            ShipToCompany = string.IsNullOrEmpty(model.SelectedCustomer.Company)
                ? model.SelectedCustomer.FirstName + " " + model.SelectedCustomer.LastName
                : model.SelectedCustomer.Company;
            ShipToAddress1 = model.SelectedCustomer.Address1;
            ShipToAddress2 = model.SelectedCustomer.Address2;
            ShipToCity = model.SelectedCustomer.City;
            ShipToState = model.SelectedCustomer.State;
            ShipToZip = model.SelectedCustomer.Zip;
            ShipToCountry = model.SelectedCustomer.Country;
            ShipToCustomerNumber = model.SelectedCustomer.CustomerNumber;
        }

        #endregion ShipToCustomer

        #region Yards

        /// <summary>
        /// Each static wrapper in this class calls one service operation through ServiceHelper. A
        /// null or wrongly typed result is replaced by PopulateNullResponse, so callers read
        /// Success from an object rather than from null.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<ISecurityService>(x => x.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();

            return response;
        }

        /// <summary>
        /// Yards are appended to the existing collection, not swapped in. Only a successful yard
        /// response continues to LoadBooking; a failure shows the error and stops the load chain
        /// there.
        /// </summary>
        private void LoadYardList()
        {
            var request = new GetYardsPermissionRequest();

            AsyncWorker.Execute(
                () => GetYardsPermission(request),
                response =>
                {
                    if (response.Success)
                    {
                        // Duplicates by yard Id are dropped, keeping the first of each group. For
                        // example, yards A, A, B become A, B.
                        var getYards = response.Yards.GroupBy(y => y.Id).Select(y => y.First());

                        foreach (var yard in getYards)
                        {
                            var yardListModel = new YardListDataViewModel();
                            Mapper.Map(yard, yardListModel);
                            YardCollection.Add(yardListModel);
                        }

                        LoadBooking();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this,
                ModelStatus.Ready);
        }

        #endregion Yards

        #region LoadBookings

        private static GetBookingResponse GetBooking(GetBookingRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.GetBooking(request)) as GetBookingResponse ?? ServiceHelper.PopulateNullResponse<GetBookingResponse>();

            return response;
        }

        /// <summary>
        /// With a saved Id, fetches the booking using a processed session. With Guid.Empty, it only
        /// fills in defaults.
        /// </summary>
        private void LoadBooking()
        {
            if (Id != Guid.Empty)
            {
                AsyncWorker.Execute(
                    () =>
                    {
                        var request = new GetBookingRequest() { Id = Id };
                        request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this);
                        return GetBooking(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            // Any lock state other than ItemIsNotLocked opens a Yes/No prompt. The
                            // prompt shows the failure text, the lock holder and the workstation
                            // from the response, and asks whether to unlock.
                            if (response.BookingLockEnum != ItemLockEnum.ItemIsNotLocked)
                            {
                                MessageBoxHelper.Show(response.FailureInformation + "\r\nWould you like to Unlock?", "Item Locked by " + response.BookingLockedBy + " on workstation: " + response.BookingLockedOnWorkstation + "!",
                                    CODE.Framework.Wpf.Mvvm.MessageBoxButtons.YesNo, CODE.Framework.Wpf.Mvvm.MessageBoxImages.Error,
                                    r =>
                                    {
                                        if (r.ModelMessageBox.Result == CODE.Framework.Wpf.Mvvm.MessageBoxResults.Yes)
                                        {
                                            // CanSave must be set before LockBooking, which
                                            // returns without calling the service while CanSave is
                                            // false.
                                            if (_canUnlockBooking)
                                            {
                                                CanSave = true;
                                                LockBooking(Id);
                                                LoadBookingImplementation(response);
                                            }
                                            else
                                            {
                                                // Without the unlock role, an admin override view is
                                                // opened for Unlock_Booking. The booking response is
                                                // carried into AdminOverrideClose through the
                                                // closure.
                                                var resultEvents = new ViewResultEventSinks { ViewClosed = (s, a) => AdminOverrideClose(response, a) };

                                                Controller.Action("Admin", "Override", new { RoleType = RoleType.Unlock_Booking }, resultEvents);
                                            }
                                        }
                                        else
                                        {
                                            // Declining loads the booking read-only: Save and Void
                                            // stay disabled, and no lock request is sent.
                                            CanSave = false;
                                            LoadBookingImplementation(response);
                                        }
                                    });
                            }
                            else
                            {
                                // A booking reported as not locked opens editable. No LockBooking
                                // call is made on this path.
                                CanSave = true;
                                LoadBookingImplementation(response);
                            }
                        }
                        else
                        {
                            // Failures flagged with SuppressMessage are dropped without a message
                            // box.
                            if (!response.SuppressMessage)
                                MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },
                    this,
                    ModelStatus.Ready);
            }
            else
                LoadDefaults();
        }

        /// <summary>
        /// Copies the booking onto this model, then splits each non-null date into its Day and Time
        /// parts, and finally loads the customer.
        /// </summary>
        private void LoadBookingImplementation(GetBookingResponse response)
        {
            Mapper.Map(response.Booking, this);
            // Sets IsFinished from a Finished status so the flag matches what was loaded.
            if (Status == BookingStatus.Finished)
                IsFinished = true;

            if (response.Booking.PortCutoffDate != null)
            {
                var cutOff = (DateTime)response.Booking.PortCutoffDate;
                // Time is set before Day, so the Day setter finds a time already present and does
                // not replace it with the current time of day. The same order is used for every
                // date below.
                TimePortCutoff = cutOff;
                DayPortCutoff = cutOff;
            }

            if (response.Booking.DueDate != null)
            {
                var due = (DateTime)response.Booking.DueDate;
                TimeDue = due;
                DayDue = due;
            }

            if (response.Booking.EarlyReturnDate != null)
            {
                var return1 = (DateTime)response.Booking.EarlyReturnDate;
                TimeEarlyReturn = return1;
                DayEarlyReturn = return1;
            }

            if (response.Booking.PickUpDate != null)
            {
                var pickup = (DateTime)response.Booking.PickUpDate;
                TimePickUp = pickup;
                DayPickUp = pickup;
            }

            if (response.Booking.DocCutoffDate != null)
            {
                var cutOff = (DateTime)response.Booking.DocCutoffDate;
                TimeDocCutoff = cutOff;
                DayDocCutoff = cutOff;
            }

            // The customer is fetched last because the request reads ShipToId, which the mapping
            // above has just set.
            LoadCustomerData();
        }

        /// <summary>
        /// Runs when the override view closes. A granted override locks the booking and opens it
        /// editable; a refusal shows a notification and opens it read-only. A non-booking
        /// parameter, or a closed view without an OverrideViewModel, returns without loading
        /// anything.
        /// </summary>
        private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
        {
            if (!(parameter is GetBookingResponse response)) return;

            if (!(args.ViewResult.Model is OverrideViewModel model))
                return;

            if (model.Permission)
            {
                CanSave = true;
                LockBooking(Id);
                LoadBookingImplementation(response);
            }
            else
            {
                Controller.Notification("Booking could not be unlocked.");
                CanSave = false;
                LoadBookingImplementation(response);
            }
        }

        #endregion LoadBookings

        #region LoadShipments

        private static GetShipmentsByBookingResponse GetShipmentsByBooking(GetShipmentsByBookingRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.GetShipmentsByBooking(request)) as GetShipmentsByBookingResponse ?? ServiceHelper.PopulateNullResponse<GetShipmentsByBookingResponse>();

            return response;
        }

        /// <summary>
        /// Fetches only when the collection is empty. Otherwise it just switches the existing tiles
        /// to visible.
        /// </summary>
        private void LoadShipments()
        {
            if (!ShipmentCollection.Any())
            {
                AsyncWorker.Execute(
                    () =>
                    {
                        var request = new GetShipmentsByBookingRequest
                        {
                            BookingId = Id
                        };
                        return GetShipmentsByBooking(request);
                    },
                    response =>
                    {
                        if (response.Success)
                        {
                            var itemCount = response.Shipments.Count();
                            var numItems = 0;
                            foreach (var s in response.Shipments)
                            {
                                var shipmentTile = new ShipmentListDataModel();
                                Mapper.Map(s, shipmentTile);

                                // Confirmed or Printed with pictures sent gets the green brush.
                                // Confirmed or Printed without them gets yellow with black text.
                                // Every other status gets the standard background brush.
                                if ((s.ShipmentStatus == (int)ShipmentStatus.Confirmed || s.ShipmentStatus == (int)ShipmentStatus.Printed)
                                    && s.JpeggerPicturesSent)
                                    shipmentTile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Green");
                                else if ((s.ShipmentStatus == (int)ShipmentStatus.Confirmed || s.ShipmentStatus == (int)ShipmentStatus.Printed)
                                    && !s.JpeggerPicturesSent)
                                {
                                    shipmentTile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-Yellow");
                                    shipmentTile.ForegroundBrush = new SolidColorBrush(Colors.Black);
                                }
                                else
                                    shipmentTile.TileBackgroundBrush = GetBrushFromResource("CODE.Framework-Application-StandardViewModelBackgroundBrush");

                                // Tiles are numbered downward in response order. With three
                                // shipments, the first gets "3", then "2", then "1".
                                shipmentTile.Text10 = (itemCount - numItems).ToString(CultureInfo.InvariantCulture);
                                // Each tile's pictures-reviewed change is forwarded to the service
                                // through PicturesReviewedChanged.
                                shipmentTile.PicturesReviewedChanged += PicturesReviewedChanged;
                                ShipmentCollection.Add(shipmentTile);
                                numItems++;
                            }

                            // ShipmentsMade becomes the number of tiles now loaded, which feeds
                            // AvailableShipments. Both computed counts are then notified.
                            ShowShipments = true;
                            ShipmentsMade = ShipmentCollection.Count();
                            NotifyChanged("AvailableShipments");
                            NotifyChanged("HeldShipments");
                        }
                        else
                            MessageBoxHelper.ShowError(response.FailureInformation);
                    },
                    this,
                    ModelStatus.Ready);
            }
            else
                DisplayShipments();
        }

        /// <summary>
        /// Sends the tile's current JpeggerPicturesSent value for that shipment in the background.
        /// On failure, UpdateShipmentReviewed shows an error box and a status message is also
        /// shown.
        /// </summary>
        private void PicturesReviewedChanged(object sender, EventArgs eventArgs)
        {
            if (sender is ShipmentListDataModel model)
            {
                var shipment = model;
                AsyncWorker.Execute(
                    () => UpdateShipmentReviewed(shipment.Id, model.JpeggerPicturesSent),
                    success =>
                    {
                        if (!success)
                        {
                            StatusMessageHelper.Show("Failed to update pictures reviewed status.");
                        }
                    });
            }
        }

        /// <summary>
        /// Only visibility changes here; the tiles stay loaded, so showing them again needs no
        /// fetch.
        /// </summary>
        private void HideShipments()
        {
            ShowShipments = false;
        }

        private void DisplayShipments()
        {
            ShowShipments = true;
        }

        #endregion LoadShipments

        #region LoadCustomer

        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.GetCustomerListInformation(request)) as GetCustomerListInformationResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();

            return response;
        }

        /// <summary>
        /// Looks up the ship-to customer by ShipToId with IsActiveOnly set, then overwrites every
        /// ship-to field with the service's copy.
        /// </summary>
        private void LoadCustomerData()
        {
            AsyncWorker.Execute(
                () =>  GetCustomerListInformation(new GetCustomerListInformationRequest { Id = ShipToId, IsActiveOnly = true }),
                response =>
                {
                    if (response.Success)
                    {
                        ShipToId = response.Customer.Id;
                        ShipToCompany = string.IsNullOrEmpty(response.Customer.Company)
                            ? response.Customer.FirstName + " " + response.Customer.LastName
                            : response.Customer.Company;
                        ShipToAddress1 = response.Customer.Address1;
                        ShipToAddress2 = response.Customer.Address2;
                        ShipToCity = response.Customer.City;
                        ShipToState = response.Customer.State;
                        ShipToZip = response.Customer.Zip;
                        ShipToCountry = response.Customer.Country;
                        ShipToCustomerNumber = response.Customer.CustomerNumber;
                        // An empty property name is the INotifyPropertyChanged signal that all
                        // properties changed, so every binding on this model re-reads.
                        NotifyChanged("");
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this,
                ModelStatus.Ready);
        }

        #endregion LoadCustomer

        #region VoidBooking

        private void VoidBooking()
        {
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel { Id = Id, ReferenceNumber=BookingNumber, ReferenceType = VoidType.Booking, RoleIdentifier = RoleType.Void_Contract}, VoidBookingImplementation, this);
        }

        /// <summary>
        /// Marks the booking Void and records the current user, then saves through PreSave, so the
        /// ship-to check still applies to a void.
        /// </summary>
        private void VoidBookingImplementation()
        {

            Status = BookingStatus.Void;
            VoidedByUserId = FenlaRaPrincipal.CurrentUserId;

            PreSave();
        }

        #endregion VoidBooking

        #region Save

        /// <summary>
        /// Refuses to save without a ship-to customer. New bookings start with Guid.Empty here, so
        /// a customer must first be chosen through the search.
        /// </summary>
        private void PreSave()
        {
            if (ShipToId == Guid.Empty)
            {
                Controller.Notification("Please select valid\r\ncustomer");
                return;
            }

            Save();
        }

        private static UpdateShipmentPictureReviewResponse UpdateShipmentPictureReview(UpdateShipmentPictureReviewRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.UpdateShipmentPictureReview(request)) as UpdateShipmentPictureReviewResponse ?? ServiceHelper.PopulateNullResponse<UpdateShipmentPictureReviewResponse>();

            return response;
        }

        /// <summary>
        /// Called inside the background work of PicturesReviewedChanged. It shows the failure text
        /// itself and returns the service's Success flag.
        /// </summary>
        private bool UpdateShipmentReviewed(Guid shipmentId, bool jpegPicsSent)
        {
            var response = UpdateShipmentPictureReview(new UpdateShipmentPictureReviewRequest
            {
                ShipmentId = shipmentId,
                JpeggerPicturesSent = jpegPicsSent
            });

            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);

            return response.Success;
        }

        private static SaveBookingResponse SaveBooking(SaveBookingRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.SaveBooking(request)) as SaveBookingResponse ?? ServiceHelper.PopulateNullResponse<SaveBookingResponse>();

            return response;
        }

        /// <summary>
        /// Maps the whole view model onto request.Booking. Errors are shown unless suppressed, and
        /// success shows nothing.
        /// </summary>
        private void Save()
        {
            var request = new SaveBookingRequest();
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, Id, this);

            Mapper.Map(this, request.Booking);
            // The void reason is converted to the service's type and attached only when one is set
            // and the mapped status is Void.
            if (VoidReason != null && request.Booking.Status == (int)BookingStatus.Void)
            {
                request.Booking.VoidReason = VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>();
            }

            AsyncWorker.Execute(
                () => SaveBooking(request),
                response =>
                {
                    if (!response.Success && !response.SuppressMessage)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this,
                ModelStatus.Ready);
        }

        #endregion Save

        #region LoadDefaults

        /// <summary>
        /// Starts a new booking with a fresh Id, no ship-to customer, the current user and time as
        /// creator, Open status, zero expected shipments and the configured yard.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            ShipToId = Guid.Empty;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            BookingNumber = string.Empty;
            DateCreated = DateTime.Now;
            Status = BookingStatus.Open;

            ExpectedShipments = 0;
            YardId = YardOptions.YardId;
        }

        #endregion LoadDefaults

        #region View Pictures

        /// <summary>
        /// Passes the ids of all loaded tiles. If none are loaded, the list passed is empty.
        /// </summary>
        private void ViewAllPictures()
        {
            Jpegger.ViewPicturesByShipmentId(ShipmentCollection.Select(item => item.Id).ToList());
            return;
        }

        #endregion View Pictures

        #region Service

        #region UnlockBooking calls

        private static UnlockBookingResponse UnlockBooking(UnlockBookingRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(x => x.UnlockBooking(request)) as UnlockBookingResponse ?? ServiceHelper.PopulateNullResponse<UnlockBookingResponse>();

            return response;
        }

        /// <summary>
        /// Skips the call for an empty Id or while CanSave is false. supressError hides the failure
        /// box, which OnClose relies on.
        /// </summary>
        private void UnlockBooking(bool supressError = false)
        {
            if (Id == Guid.Empty || !CanSave) return;


            AsyncWorker.Execute(
                () => UnlockBooking(new UnlockBookingRequest() { BookingId = Id }),
                response =>
                {
                    if (!response.Success && !supressError)
                        MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }

        #endregion UnlockBooking calls

        static private LockBookingResponse LockBooking(LockBookingRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>( x => x.LockBooking(request)) as LockBookingResponse ?? ServiceHelper.PopulateNullResponse<LockBookingResponse>();

            return response;
        }

        /// <summary>
        /// Does nothing unless CanSave is true, which is why callers set CanSave first. Failures
        /// always show an error.
        /// </summary>
        private void LockBooking(Guid bookingId)
        {
            if (!CanSave) return;


            AsyncWorker.Execute(
                () => LockBooking(new LockBookingRequest() { BookingId = bookingId }),
                response =>
                {
                    if (!response.Success) MessageBoxHelper.ShowError(response.FailureInformation);
                });
        }

        #endregion Service

        #region Close

        /// <summary>
        /// Requests an unlock without showing errors, then clears the session through
        /// SessionHelper.
        /// </summary>
        private void OnClose()
        {
            UnlockBooking(true);

            var request = new SaveBookingRequest();
            // The SaveBookingRequest here only carries the processed session, built from the
            // session's item ids, into PostServiceClearSession. No booking data is saved.
            request.CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this);
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
        }

        #endregion Close
    }
}
