/*
 * Backs a WPF form for creating or editing one driver. It loads choice lists and the driver record
 * from the back-office and security services, exposes the fields with change notification, and
 * sends the edited record back on Save. Loading is a chain started by the constructor: the yard
 * list completes before trucks are requested, and trucks complete before the driver is fetched or,
 * for an empty id, defaults are set. A failed response at any link shows the error and ends the
 * chain. Picking a user through a lookup view sets UserId, which in turn fetches the user record
 * to fill User and UserName.
 */
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// View model for adding or editing a driver.
    /// </summary>
    public class EditDriverViewModel : ViewModel, IViewModelExtended
    {
        #region Variable Declarations

        private string _firstName;
        private string _lastName;
        private UserViewModel _user;
        private string _userName;
        /// <summary>
        /// Guid.Empty means no user is linked; PreSave refuses to save in that state and LoadUser
        /// skips its fetch.
        /// </summary>
        private Guid _userId;
        private bool _isActive;
        /// <summary>
        /// _isActive and _isDisabled are kept as opposites by the IsActive and IsDisabled setters,
        /// each writing the other backing field directly rather than calling the other setter, so
        /// setting one never recurses into the other.
        /// </summary>
        private bool _isDisabled;
        private DateTime _employmentDate;
        private DateTime _dateOfBirth;
        private DateTime _licenseExpiration;
        private DateTime? _lastDotPhysicalDate;
        private DateTime? _nextDotPhysicalDate;
        private DateTime? _lastDrugTestDate;
        private DateTime? _nextDrugTestDate;
        private DateTime? _hireDate;
        private DateTime? _terminationDate;
        private string _emergencyContactFirstName;
        private string _emergencyContactLastName;
        private string _emergencyContactEmail;
        private string _emergencyContactRelation;
        private string _emergencyContactAddress1;
        private string _emergencyContactAddress2;
        private string _emergencyContactCity;
        private string _emergencyContactState;
        private string _emergencyContactZip;
        /// <summary>
        /// Both lists exist from construction, so bindings have a collection while the service
        /// loads are still running; the loads fill these same instances rather than replacing them.
        /// </summary>
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();
        private ObservableCollection<TruckListDataViewModel> _truckList = new ObservableCollection<TruckListDataViewModel>();

        #endregion
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditDriverViewModel"/> class.
        /// </summary>
        /// <param name="id">The driver id.</param>
        public EditDriverViewModel(Guid id)
        {
            // Starts the load chain. LoadYardList and LoadTruckList each start the next step only
            // from the success branch of their response, so the driver's values are applied after
            // both lists are filled; an empty id ends the chain in LoadDefaults.
            LoadYardList(id);

            // Add Save action
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => PreSave(), brushResourceKey: "CODE.Framework-Icon-Save"));

            // Add Cancel action
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));


            // The user lookup command is kept as a property for the view to bind rather than added
            // to Actions, so it is not in the list with Save and Cancel.
            GetUserCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.UserSelection), false, (a, o) => GetUser());
        }

        #endregion

        #region Command Actions

        /// <summary>
        /// Gets the user.
        /// </summary>
        private void GetUser()
        {
            // Create the sinks to be notified when the lookup view closes
            var viewResultEventSinks = new ViewResultEventSinks {ViewClosed = SetUser};
          
            // Open the user lookup view
            Controller.Action("Shared", "SingleUserLookup", null, viewResultEventSinks);
        }

        /// <summary>
        /// Sets the user.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
        private void SetUser(object sender, ViewResultEventArgs e)
        {
            // The guards below cover each way the lookup can end without a usable choice: no
            // model, a model of another type, a canceled lookup, or no selected user.
            var model = e.ViewResult.Model;

            if (model == null) return;

            var viewModel = model as SingleUserLookupViewModel;

            if (viewModel == null || viewModel.IsCanceled || viewModel.SelectedUser == null) return;

            // Going through the UserId setter also starts LoadUser, which fetches the full user
            // record and later sets User and UserName from the response.
            UserId = viewModel.SelectedUser.Id;

            // Names already on the driver are kept, and the selected user's names fill only blank
            // fields; for example, if FirstName holds text and LastName is empty, only LastName is
            // taken from the selected user.
            if (string.IsNullOrEmpty(FirstName))
                FirstName = viewModel.SelectedUser.FirstName;

            if (string.IsNullOrEmpty(LastName))
                LastName = viewModel.SelectedUser.LastName;

        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The Display properties return label text looked up by TextBindingName through
        /// Helper.GetTextOptionsText; they have no setters and raise no notifications.
        /// </summary>
        public string ActiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active); }
        }

        public string InactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DetailDriver); }
        }

        public string GeneralDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General); }
        }

        public string OfficialDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.OfficialDocument); }
        }

        public string SelectYardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SelectYard); }
        }

        public string FirstNameDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FirstName); }
        }

        public string MiddleDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Middle); }
        }

        public string LastDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Last); }
        }

        public string EmployeeNumberDisplay
        {
            // A suffix is added to the looked-up text: if the EmployeeNumber text is "Employee",
            // the label reads "Employee #".
            get { return Helper.GetTextOptionsText(TextBindingName.EmployeeNumber) + " #"; }
        }

        public string LicenseNumberDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.License) + " #"; }
        }

        public string LicenseStateDisplay
        {
            // These labels read TextOptions.TextList directly with First, which throws
            // InvalidOperationException if no entry has the matching BindingCodeEnum.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LicenseState).Text; }
        }

        public string EmploymentDateDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.EmploymentDate).Text; }
        }

        public string DateOfBirthDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.DateOfBirth).Text; }
        }

        public string LicenseExpirationDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LicenseExpiration).Text; }
        }

        public string LastDotPhysicalDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LastDepPhysical); }
        }
        public string NextDotPhysicalDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NextDepPhysical); }
        }

        public string LastDrugTestDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.LastDrugTest); }
        }

        public string NextDrugTestDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NextDrugTest); }
        }

        public string HazmatEndorsementDisplay
        {
            // A "?" is appended to the looked-up text; the value this label captions,
            // HasHazmatEndorsement, is a bool.
            get { return Helper.GetTextOptionsText(TextBindingName.HazmatEndorsement) + "?"; }
        }

        public string TwicCardDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TWICCard) + "?"; }
        }

        public string DefaultTruckDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Truck); }
        }

        public string IsDisabledDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsDisabled); }
        }

        public string UserDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.User); }
        }

        public string EmergencyContactDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EmergencyContact); }
        }

        public string HireDateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.HireDate); }
        }

        public string TerminationDateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TerminationDate); }
        }

        /// <summary>
        /// The emergency-contact labels reuse the general FirstName, Last, Street, City, State, Zip
        /// and Email texts, so they show the same words as the driver's own fields.
        /// </summary>
        public string EmergencyContactFirstNameDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.FirstName); }
        }

        public string EmergencyContactLastNameDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Last); }
        }

        public string EmergencyContactAddress1Display
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Street1); }
        }

        public string EmergencyContactAddress2Display
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Street2); }
        }

        public string EmergencyContactCityDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.City); }
        }

        public string EmergencyContactStateDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.State); }
        }

        public string EmergencyContactZipDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Zip); }
        }

        public string EmergencyContactEmailDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Email); }
        }

        public string EmergencyContactRelationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DriverRelation); }
        }

        /// <summary>
        /// Id, YardId and DefaultTruckId are plain auto-properties with no change notification;
        /// LoadDefaults and LoadData rely on NotifyChanged("") at their end to refresh bindings to
        /// them.
        /// </summary>
        public Guid Id { get; set; }

        public Guid YardId { get; set; }

        public Guid? DefaultTruckId { get; set; }

        /// <summary>
        /// Properties with backing fields raise NotifyChanged with their own name on every set,
        /// even when the value is unchanged.
        /// </summary>
        public string FirstName
        {
            get { return _firstName; }
            set
            {
                _firstName = value;
                NotifyChanged("FirstName");
            }
        }

        public string MiddleName { get; set; }

        public string LastName
        {
            get { return _lastName; }
            set
            {
                _lastName = value;
                NotifyChanged("LastName");
            }
        }

        public string EmployeeNumber { get; set; }

        public string LicenseNumber { get; set; }

        public string LicenseState { get; set; }

        public DateTime EmploymentDate
        {
            get { return _employmentDate; }
            set
            {
                _employmentDate = value;
                NotifyChanged("EmploymentDate");
            }
        }

        public DateTime DateOfBirth
        {
            get { return _dateOfBirth; }
            set
            {
                _dateOfBirth = value;
                NotifyChanged("DateOfBirth");
            }
        }

        public DateTime LicenseExpiration
        {
            get { return _licenseExpiration; }
            set
            {
                _licenseExpiration = value;
                NotifyChanged("LicenseExpiration");
            }
        }

        public DateTime? LastDotPhysicalDate
        {
            get { return _lastDotPhysicalDate; }
            set
            {
                _lastDotPhysicalDate = value;
                NotifyChanged("LastDotPhysicalDate");
            }
        }

        public DateTime? NextDotPhysicalDate
        {
            get { return _nextDotPhysicalDate; }
            set
            {
                _nextDotPhysicalDate = value;
                NotifyChanged("NextDotPhysicalDate");
            }
        }

        public DateTime? LastDrugTestDate
        {
            get { return _lastDrugTestDate; }
            set
            {
                _lastDrugTestDate = value;
                NotifyChanged("LastDrugTestDate");
            }
        }

        public DateTime? NextDrugTestDate
        {
            get { return _nextDrugTestDate; }
            set
            {
                _nextDrugTestDate = value;
                NotifyChanged("NextDrugTestDate");
            }
        }

        public bool HasHazmatEndorsement { get; set; }

        public bool HasTwicCard { get; set; }

        public ViewAction GetUserCommand { get; set; }

        /// <summary>
        /// Setting User also rebuilds UserName as first name, a space and last name; for example, a
        /// user with FirstName "A" and LastName "B" gives "A B".
        /// </summary>
        public UserViewModel User
        {
            get { return _user; }
            set
            {
                _user = value;
                this.UserName = $"{User.FirstName} {User.LastName}";
                NotifyChanged("User");
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyChanged("UserName");
            }
        }

        /// <summary>
        /// Each set, including one made by Mapper.Map in LoadData, calls LoadUser before raising
        /// the change, so User and UserName arrive later, when the asynchronous fetch completes.
        /// </summary>
        public Guid UserId
        {
            get { return _userId; }
            set
            {
                _userId = value;
                LoadUser();
                NotifyChanged("UserId");
            }
        }

        /// <summary>
        /// Setting IsActive also flips _isDisabled and raises InactiveVisible, whose value depends
        /// on IsActive; for example, IsActive = false makes IsDisabled true and InactiveVisible
        /// Visible.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                _isDisabled = (value == false);
                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");

            }
        }

        public Visibility InactiveVisible
        {
            get { return IsActive == false ? Visibility.Visible : Visibility.Collapsed; }

        }

        /// <summary>
        /// This setter updates _isActive but raises only IsDisabled, so IsActive and
        /// InactiveVisible bindings refresh only when something else notifies them, as LoadData
        /// does by setting IsActive and LoadDefaults does with NotifyChanged("").
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                _isActive = (value == false);
                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// The setters raise no notification; the lists are filled in place, and bindings follow
        /// the collection's own change events.
        /// </summary>
        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }

        public ObservableCollection<TruckListDataViewModel> TruckList
        {
            get { return _truckList; }
            set { _truckList = value; }
        }

        public bool IsCancel { get; set; }

        public DateTime? HireDate
        {
            get { return _hireDate; }
            set
            {
                _hireDate = value;
                NotifyChanged("HireDate");
            }
        }

        public DateTime? TerminationDate
        {
            get { return _terminationDate; }
            set
            {
                _terminationDate = value;
                NotifyChanged("TerminationDate");
            }
        }

        public string EmergencyContactFirstName
        {
            get { return _emergencyContactFirstName; }
            set
            {
                _emergencyContactFirstName = value;
                NotifyChanged("EmergencyContactFirstName");
            }
        }

        public string EmergencyContactLastName
        {
            get { return _emergencyContactLastName; }
            set
            {
                _emergencyContactLastName = value;
                NotifyChanged("EmergencyContactLastName");
            }
        }

        public string EmergencyContactEmail
        {
            get { return _emergencyContactEmail; }
            set
            {
                _emergencyContactEmail = value;
                NotifyChanged("EmergencyContactEmail");
            }
        }

        public string EmergencyContactRelation
        {
            get { return _emergencyContactRelation; }
            set
            {
                _emergencyContactRelation = value;
                NotifyChanged("EmergencyContactRelation");
            }
        }

        public string EmergencyContactAddress1
        {
            get { return _emergencyContactAddress1; }
            set
            {
                _emergencyContactAddress1 = value;
                NotifyChanged("EmergencyContactAddress1");
            }
        }

        public string EmergencyContactAddress2
        {
            get { return _emergencyContactAddress2; }
            set
            {
                _emergencyContactAddress2 = value;
                NotifyChanged("EmergencyContactAddress2");
            }
        }

        public string EmergencyContactCity
        {
            get { return _emergencyContactCity; }
            set
            {
                _emergencyContactCity = value;
                NotifyChanged("EmergencyContactCity");
            }
        }

        public string EmergencyContactState
        {
            get { return _emergencyContactState; }
            set
            {
                _emergencyContactState = value;
                NotifyChanged("EmergencyContactState");
            }
        }

        public string EmergencyContactZip
        {
            get { return _emergencyContactZip; }
            set
            {
                _emergencyContactZip = value;
                NotifyChanged("EmergencyContactZip");
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches yards through the security service's GetYardsPermission call; the driver id is
        /// only passed along to the next load step.
        /// </summary>
        private void LoadYardList(Guid id)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()), response =>
            {
                if (response.Success)
                {
                    // Cleared first so the list holds only this response's yards.
                    YardList.Clear();

                    // Disabled yards are dropped, and duplicates by Id collapse to the first one
                    // returned; for example, ids 1, 1 and 2 with the 2 disabled give a single
                    // entry for id 1.
                    foreach (var i in response.Yards.Where(y => y.IsDisabled == false).GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var singleYard = new YardListDataViewModel();
                        Mapper.Map(i, singleYard);

                        YardList.Add(singleYard);
                    }
                    // Trucks are requested only after the yards succeed; on failure the chain
                    // stops here and the driver is never loaded.
                    LoadTruckList(id);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Unlike the yard list, TruckList is not cleared, and every returned truck is added with
        /// no filtering or grouping.
        /// </summary>
        private void LoadTruckList(Guid id)
        {
            AsyncWorker.Execute(() => GetTruckList(new GetTruckListRequest()), response =>
            {
                if (response.Success)
                {
                    foreach (var i in response.Trucks)
                    {
                        var t = new TruckListDataViewModel();
                        Mapper.Map(i, t);
                        TruckList.Add(t);

                    }
                    // The driver is loaded last, so YardList and TruckList already hold their
                    // items when the driver's YardId and DefaultTruckId are set.
                    LoadData(id);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }

            }, this);
        }

        /// <summary>
        /// Prepares a new driver: a fresh Id, the yard from YardOptions.YardId, the current time
        /// for the three non-nullable dates, and empty strings or null elsewhere.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            YardId = YardOptions.YardId;
            DefaultTruckId = null;
            FirstName = string.Empty;
            MiddleName = string.Empty;
            LastName = string.Empty;
            EmployeeNumber = string.Empty;
            LicenseNumber = string.Empty;
            LicenseState = string.Empty;
            EmploymentDate = DateTime.Now;
            DateOfBirth = DateTime.Now;
            LicenseExpiration = DateTime.Now;
            LastDotPhysicalDate = null;
            NextDotPhysicalDate = null;
            LastDrugTestDate = null;
            NextDrugTestDate = null;
            HasHazmatEndorsement = false;
            HasTwicCard = false;
            // Setting IsDisabled = false also sets _isActive to true without raising IsActive; the
            // NotifyChanged("") at the end covers that.
            IsDisabled = false;
            // A new UserViewModel goes through the User setter, which sets UserName from its name
            // fields; UserId is not touched and stays Guid.Empty, so PreSave still requires a
            // lookup.
            User = new UserViewModel();
            HireDate = null;
            TerminationDate = null;
            EmergencyContactFirstName = string.Empty;
            EmergencyContactLastName = string.Empty;
            EmergencyContactEmail = string.Empty;
            EmergencyContactRelation = string.Empty;
            EmergencyContactAddress1 = string.Empty;
            EmergencyContactAddress2 = string.Empty;
            EmergencyContactCity = string.Empty;
            EmergencyContactState = string.Empty;
            EmergencyContactZip = string.Empty;
            // An empty property name tells bindings that every property may have changed, which
            // covers the auto-properties above that raise nothing themselves.
            NotifyChanged("");
        }

        private void LoadData(Guid id)
        {
            // Guid.Empty marks a new driver; any other id is fetched from the service.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetDriver(new GetDriverRequest { DriverId = id }), response =>
                {
                    if (response.Success)
                    {
                        // Copies same-named properties from the service record onto this model
                        // through their setters, so notifying properties raise their events and a
                        // mapped UserId starts LoadUser.
                        Mapper.Map(response.Driver, this);
                        // Derives IsActive from the mapped IsDisabled through the IsActive setter,
                        // which also raises InactiveVisible; for example, a record with IsDisabled
                        // true gives IsActive false and InactiveVisible Visible.
                        IsActive = (IsDisabled == false);
                        NotifyChanged("");
                    }
                    else
                    {
                        // On failure the fields keep their initial values; LoadDefaults is not
                        // run, so Id stays Guid.Empty.
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
            }
            else
            {
                LoadDefaults();
            }
        }

        private void PreSave()
        {
            // Guid.Empty means no user was chosen through the lookup or loaded with the driver.
            if (UserId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectUser));
            }
            else
            {
                SaveData();
            }
        }

        private void SaveData()
        {
            var driver = new DriverInformation();
            // Builds the service record from this model by property name, so a property added here
            // reaches the service only if DriverInformation has a member with the same name.
            Mapper.Map(this, driver);

            // After mapping, the selected UserId is written to the driver explicitly.
            if (User != null)
            {
                // The UserId copy depends on User being non-null; User is set by LoadDefaults and
                // by LoadUser after a successful fetch.
                driver.UserId = UserId;
            }

            AsyncWorker.Execute(() => SaveDriver(new SaveDriverRequest {Driver = driver}), response =>
            {
                if (response.Success)
                {
                    // The view closes only on success; on failure the error is shown and this code
                    // leaves the form open with its edits.
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        private void LoadUser()
        {
            // Returns without a service call for Guid.Empty, so setting UserId to Guid.Empty
            // leaves User and UserName as they were.
            if (UserId == Guid.Empty)
            {
                return;
            }

            AsyncWorker.Execute(() => GetUserAndPositions(new GetUserAndPositionsRequest { UserId = UserId }), response =>
            {

                // A failed response is not reported here: no message is shown, and User keeps its
                // previous value.
                if (response.Success)
                {
                    // The service's UserInformation is converted into a UserViewModel and assigned
                    // through the User setter, which also updates UserName.
                    User = response.User.ConvertToType<UserInformation, UserViewModel>();
                }

            }, this);
        }

        #endregion

        #region Service

        private static GetUserAndPositionsResponse GetUserAndPositions(GetUserAndPositionsRequest request)
        {
            // Each service wrapper makes a new ServiceHelper call against one contract; if the
            // result is null or not the expected response type, the as cast yields null and the
            // method returns what ServiceHelper.PopulateNullResponse builds for that type, which
            // the callbacks then read through response.Success.
            return new ServiceHelper().Call((ISecurityService service) => service.GetUserAndPositions(request)) as GetUserAndPositionsResponse
                   ?? ServiceHelper.PopulateNullResponse<GetUserAndPositionsResponse>();
        }

        private static SaveDriverResponse SaveDriver(SaveDriverRequest request)
        {
            // Sends the mapped driver record; called only from SaveData.
            return new ServiceHelper().Call((IBackOfficeService service) => service.SaveDriver(request)) as SaveDriverResponse
                   ?? ServiceHelper.PopulateNullResponse<SaveDriverResponse>();
        }

        private static GetDriverResponse GetDriver(GetDriverRequest request)
        {
            // Called only from LoadData, and only for a non-empty id.
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetDriver(request)) as GetDriverResponse
                   ?? ServiceHelper.PopulateNullResponse<GetDriverResponse>();
        }

        private static GetTruckListResponse GetTruckList(GetTruckListRequest request)
        {
            // Called only from LoadTruckList, after the yards have loaded.
            return new ServiceHelper().Call((IBackOfficeService service) => service.GetTruckList(request)) as GetTruckListResponse
                   ?? ServiceHelper.PopulateNullResponse<GetTruckListResponse>();
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Called only from LoadYardList, the first step of the load chain.
            return new ServiceHelper().Call((ISecurityService service) => service.GetYardsPermission(request)) as GetYardsPermissionResponse
                   ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        #endregion

    }
}
