/*
 * Drives a dispatch screen that lists trips for a date range, narrows them by driver, truck and
 * status, and shows the tasks and pictures of the chosen trip. The constructor builds the
 * collections and their filtered, sorted views first. It then starts asynchronous loads of yards,
 * drivers, trucks and trips, each running its service call on a thread-pool task and filling the
 * collections when it resumes. Trips reload when either filter date changes, after edit dialogs
 * close and every 30 seconds from a timer whose ticks are sent to the UI dispatcher; a version
 * counter lets only the newest load apply its result. Selection setters refresh the dependent
 * views and raise change notices for the derived properties, and closing the view clears the
 * session and disposes the timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
using System.Timers;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.WorkOrder;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using TaskStatus = FenlaRa.Service.Contracts.BackOffice.TaskStatus;
using FenlaRa.Client.BackOffice.Wpf.Models.WorkOrder;
using YardListInformation = FenlaRa.Service.Contracts.Security.YardListInformation;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Model for handling Trip and Task status changes
    /// </summary>
    public class TripTaskStatusViewModel : IdentifiableViewModel
    {
        #region Declarations

        bool _busyOverlay;
        string _busyOverlayText;
        ObservableCollection<DriverListDataViewModel> _driverCollection;
        DateTime _endDate;
        /// <summary>
        /// Pictures of the selected trip's work orders, filled by GetPictures and handed to the
        /// pictures view; set to null when the selection is cleared.
        /// </summary>
        List<WorkOrderTaskImageInformation> _images;
        /// <summary>
        /// Mirrors whether _images has any entries; ViewPictures returns without opening anything
        /// while this is false.
        /// </summary>
        bool _picturesAvailable;
        DriverListDataViewModel _selectedDriver;
        QuickDate _selectedQuickDate;
        DispatchTaskDataModel _selectedTask;
        string _selectedTaskStatusColor;
        TripListDataViewModel _selectedTrip;
        string _selectedTripStatus;
        string _selectedTripStatusColor;
        TruckListDataViewModel _selectedTruck;
        YardListDataViewModel _selectedYard;
        DateTime _startDate;
        /// <summary>
        /// Auto-refresh timer; null until AutoLoadTrips runs in the constructor and again after
        /// OnClose disposes it.
        /// </summary>
        Timer _t;
        /// <summary>
        /// Incremented by every LoadTrips call, whether from the user or the timer; a load applies
        /// its response only if this still equals the value it took when it started.
        /// </summary>
        int _tripLoadVersion;
        /// <summary>
        /// Version of the latest load not started by the timer; only that load may hide the busy
        /// overlay.
        /// </summary>
        int _tripOverlayVersion;
        ObservableCollection<DispatchTaskDataModel> _tasks;
        Dictionary<string, SolidColorBrush> _taskStatusColors;
        ObservableCollection<TripListDataViewModel> _trips;
        Dictionary<string, SolidColorBrush> _tripStatusColors;
        ObservableCollection<TruckListDataViewModel> _truckCollection;
        ObservableCollection<YardListDataViewModel> _yardList;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TripTaskStatusViewModel()
        {
            // Must run first: the load methods below add to the collections and refresh the views
            // that it creates.
            InitializeData();
            LoadQuickDates();
            // The Load calls are async void, so each returns at its first await and the yard,
            // driver, truck and trip service calls run concurrently; the order in which they
            // finish is not fixed.
            LoadYards();
            LoadDrivers();
            LoadTrucks();
            // This first trip load runs before the timer exists, which is why LoadTrips uses
            // null-conditional calls on _t.
            LoadTrips();
            LoadActions();
            // Started last, so the first automatic refresh comes 30 seconds after construction
            // unless a manual load restarts it.
            AutoLoadTrips();
        }

        #region Public Properties

        /// <summary>
        /// Busy overlay
        /// </summary> 
        public bool BusyOverlay
        {
            get { return _busyOverlay; }
            set
            {
                _busyOverlay = value;
                NotifyChanged(() => BusyOverlay);
            }
        }

        public string BusyOverlayText
        {
            get { return _busyOverlayText; }
            set
            {
                _busyOverlayText = value;
                NotifyChanged(() => BusyOverlayText);
            }
        }

        /// <summary>
        /// All the drivers based on selected yard filter
        /// </summary>
        public ObservableCollection<DriverListDataViewModel> DriverCollection
        {
            get { return _driverCollection; }
            set
            {
                _driverCollection = value;
                NotifyChanged(() => DriverCollection);
            }
        }

        public ICollectionView DriversView { get; set; }

        /// <summary>
        /// Dates are editable only for a selected trip whose status is not Cancelled, NotAccepted
        /// or Completed; having no setter, its change notice is raised by SelectedTrip.
        /// </summary>
        public bool EditDate
        {
            get { return SelectedTrip != null && SelectedTrip.TripStatus != (int)TripStatus.Cancelled && SelectedTrip.TripStatus != (int)TripStatus.NotAccepted && SelectedTrip.TripStatus != (int)TripStatus.Completed; }
        }

        ViewAction _editTasksCmd;
        public ViewAction EditTasksCmd
        {
            get { return _editTasksCmd; }
            set { _editTasksCmd = value; }
        }

        ViewAction _editTripCmd;
        public ViewAction EditTripCmd
        {
            get { return _editTripCmd; }
            set { _editTripCmd = value; }
        }

        /// <summary>
        /// The end date of the job filter
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged(() => EndDate);
                // Every date change starts a new trip load; setting StartDate and then EndDate
                // starts two loads, and the version check in LoadTrips lets only the second apply
                // its result.
                LoadTrips();
            }
        }

        /// <summary>
        /// Duration of all the tasks
        /// </summary>
        public string ExpectedDurationDisplay
        {
            get
            {
                if (TasksView != null)
                {
                    // Sums the expected minutes of the tasks that pass TasksViewFilter, that is,
                    // the tasks of the selected trip, skipping tasks with no value; for example 30
                    // and 45 give 75, which MapHelper turns into display text. An empty set sums
                    // to 0 and falls through to N/A.
                    decimal? duration = TasksView.Cast<DispatchTaskDataModel>().Where(x => x.ExpectedDurationInMinutes.HasValue).Sum(y => y.ExpectedDurationInMinutes);
                    if (duration != 0)
                        return MapHelper.GetMapDurationDisplay(false, (double)duration.Value);
                }
                return "N/A";
            }
        }

        /// <summary>
        /// Text labels
        /// </summary>
        public TripTaskStatusViewModelLabels Labels { get; set; }

        /// <summary>
        /// All the quick buttons for date selection
        /// </summary>
        public ObservableCollection<QuickDate> QuickDates { get; private set; }

        ViewAction _refreshTripsCmd;
        public ViewAction RefreshTripsCmd
        {
            get { return _refreshTripsCmd; }
            set { _refreshTripsCmd = value; }
        }

        ViewAction _saveTripDatesCmd;
        public ViewAction SaveTripDatesCmd
        {
            get { return _saveTripDatesCmd; }
            set { _saveTripDatesCmd = value; }
        }

        public DriverListDataViewModel SelectedDriver
        {
            get { return _selectedDriver; }
            set
            {
                _selectedDriver = value;
                NotifyChanged(() => SelectedDriver);
                // The driver is one of the trip filters, so the trip list is re-filtered at once.
                TripsView?.Refresh();
            }
        }

        /// <summary>
        /// The selected quick date
        /// </summary>
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                // The value must not be null, since it is marked as selected here before the
                // change notice.
                _selectedQuickDate.IsSelected = true;
                NotifyChanged(() => SelectedQuickDate);
            }
        }

        public DispatchTaskDataModel SelectedTask
        {
            get { return _selectedTask; }
            set
            {
                _selectedTask = value;
                NotifyChanged(() => SelectedTask);
            }
        }

        public string SelectedTaskStatusColor
        {
            get { return _selectedTaskStatusColor; }
            set
            {
                _selectedTaskStatusColor = value;
                NotifyChanged(() => SelectedTaskStatusColor);
            }
        }

        public TripListDataViewModel SelectedTrip
        {
            get { return _selectedTrip; }
            set
            {
                _selectedTrip = value;
                // Clearing the selection drops the cached pictures so ViewPictures does nothing.
                if (_selectedTrip == null)
                {
                    _images = null;
                    _picturesAvailable = false;
                }
                else
                {
                    // Fetches the pictures synchronously on every selection change, including when
                    // SetTripCollection reselects the same trip after a reload.
                    GetPictures(_selectedTrip.Id);
                }
                NotifyChanged(() => SelectedTrip);
                // Re-applies TasksViewFilter so only tasks whose DispatchTripId matches the new
                // trip remain, before the duration total is re-read below.
                TasksView?.Refresh();
                // These properties are computed from SelectedTrip and have no setters, so their
                // change notices are raised here.
                NotifyChanged(() => EditDate);
                NotifyChanged(() => TripVisibility);
                NotifyChanged(() => TaskVisibility);
                NotifyChanged(() => ExpectedDurationDisplay);
                // Lets the commands re-evaluate their availability against the new selection.
                InvalidateAllActions();
            }
        }

        public string SelectedTripStatus
        {
            get { return _selectedTripStatus; }
            set
            {
                _selectedTripStatus = value;
                NotifyChanged(() => SelectedTripStatus);
                // The null check matters during InitializeData, where this setter runs before
                // TripsView is created.
                TripsView?.Refresh();
            }
        }

        public string SelectedTripStatusColor
        {
            get { return _selectedTripStatusColor; }
            set
            {
                _selectedTripStatusColor = value;
                NotifyChanged(() => SelectedTripStatusColor);
            }
        }

        public TruckListDataViewModel SelectedTruck
        {
            get { return _selectedTruck; }
            set
            {
                _selectedTruck = value;
                NotifyChanged(() => SelectedTruck);
                TripsView?.Refresh();
            }
        }

        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set
            {
                _selectedYard = value;
                NotifyChanged(() => SelectedYard);
                // The yard filters the driver list only; the selected driver and the trip list are
                // left as they are.
                DriversView?.Refresh();
            }
        }

        /// <summary>
        /// The start date of the job filter
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged(() => StartDate);
                LoadTrips();
            }
        }

        public ObservableCollection<DispatchTaskDataModel> Tasks
        {
            get { return _tasks; }
            set
            {
                _tasks = value;
                NotifyChanged(() => Tasks);
            }
        }

        public Dictionary<string, SolidColorBrush> TaskStatusColors
        {
            get { return _taskStatusColors; }
            private set
            {
                _taskStatusColors = value;
                NotifyChanged(() => TaskStatusColors);
            }
        }

        public ICollectionView TasksView { get; set; }

        /// <summary>
        /// RelatedTasks is read from the trip itself, not from the Tasks collection.
        /// </summary>
        public bool TaskVisibility { get { return SelectedTrip != null && SelectedTrip.RelatedTasks.Any(); } }

        public ObservableCollection<TripListDataViewModel> Trips
        {
            get { return _trips; }
            set
            {
                _trips = value;
                NotifyChanged(() => Trips);
            }
        }

        public Dictionary<string, SolidColorBrush> TripStatusColors
        {
            get { return _tripStatusColors; }
            private set
            {
                _tripStatusColors = value;
                NotifyChanged(() => TripStatusColors);
            }
        }

        /// <summary>
        /// Choices for the status filter, built in InitializeData; TripsViewFilter compares them as
        /// text against each trip's status name.
        /// </summary>
        public List<string> TripStatusList { get; private set; }

        public ICollectionView TripsView { get; set; }

        public bool TripVisibility { get { return SelectedTrip != null; } }

        public ObservableCollection<TruckListDataViewModel> TruckCollection
        {
            get { return _truckCollection; }
            set
            {
                _truckCollection = value;
                NotifyChanged(() => TruckCollection);
            }
        }

        ViewAction _viewPicturesCmd;
        public ViewAction ViewPicturesCmd
        {
            get { return _viewPicturesCmd; }
            set { _viewPicturesCmd = value; }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set
            {
                _yardList = value;
                NotifyChanged(() => YardList);
            }
        }

        #endregion

        #region Private Methods

        void AutoLoadTrips()
        {
            // Elapsed is raised on a thread-pool thread; with AutoReset the timer keeps firing
            // every 30 seconds until stopped.
            _t = new Timer(TimeSpan.FromSeconds(30).TotalMilliseconds) { AutoReset = true };
            _t.Elapsed += UpdateTrips;
            _t.Start();
        }

        bool DriversViewFilter(object obj)
        {
            DriverListDataViewModel o = obj as DriverListDataViewModel;
            if (o == null)
                return false;

            // With no yard selected every driver, including the All Drivers entry, is hidden;
            // otherwise the Guid.Empty entry shows alongside the drivers of that yard.
            return SelectedYard != null && (o.Id == Guid.Empty || SelectedYard.Id == o.YardId);
        }

        void EditTasksForTrip()
        {
            if (SelectedTrip == null)
                return;

            // The sinks are passed with the action so TripTaskEditClosed runs when the modal
            // closes.
            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += TripTaskEditClosed;
            CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "TripTaskEditModal", 
                                                        new {TripId = SelectedTrip.Id, CurrentSession}, sinks);
        }

        void EditTrip(object args)
        {
            TripListDataViewModel trip = args as TripListDataViewModel;
            // Completed trips are not opened for editing from here, and an argument that is not a
            // trip is ignored.
            if (trip == null || trip.TripStatus == (int)TripStatus.Completed)
                return;

            // The reload is attached only when the action's result is a ViewResult.
            ViewResult result = CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "TripEdit",
                                              new { TripId = trip.Id, IsReadOnly = false }).Result as ViewResult;

            if (result != null)
            {
                result.ViewClosed +=
                    (s, e) => 
                    {
                        // Reloads on any close, without checking whether the edit was saved or
                        // cancelled.
                        LoadTrips();
                    };
            }
        }

        Task<GetDriverListResponse> GetDriverList(GetDriverListRequest request)
        {
            // The service call runs on a thread-pool thread; when it yields nothing of the
            // expected type, ServiceHelper.PopulateNullResponse supplies a response, so callers
            // read Success without a null check.
            return Task.Run(() =>
            {
                GetDriverListResponse result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDriverList(request)) as GetDriverListResponse ?? ServiceHelper.PopulateNullResponse<GetDriverListResponse>();
                return result;
            });
        }

        void GetPictures(Guid id)
        {
            // Runs synchronously on the caller's thread through DispatchHelper.
            _images = DispatchHelper.GetWorkOrderImagesByTrip(id);
            _picturesAvailable = _images.Any();
        }

        Task<GetTripListResponse> GetTripList(GetTripListRequest request)
        {
            // Same pattern as GetDriverList, for the trip list.
            return Task.Run(() =>
            {
                GetTripListResponse result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTripList(request)) as GetTripListResponse ?? ServiceHelper.PopulateNullResponse<GetTripListResponse>();
                return result;
            });
        }
        
        Task<GetTruckListResponse> GetTruckList(GetTruckListRequest request)
        {
            // Same pattern as GetDriverList, for the truck list.
            return Task.Run(() =>
            {
                GetTruckListResponse result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckList(request)) as GetTruckListResponse ?? ServiceHelper.PopulateNullResponse<GetTruckListResponse>();
                return result;
            });
        }

        Task<GetYardsPermissionResponse> GetYardsPermission(GetYardsPermissionRequest request)
        {
            // Same pattern, but against the security service for the yards the session may use.
            return Task.Run(() =>
            {
                GetYardsPermissionResponse result = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
                return result;
            });
        }

        void InitializeData()
        {
            Labels = new TripTaskStatusViewModelLabels();

            YardList = new ObservableCollection<YardListDataViewModel>(); 
            TruckCollection = new ObservableCollection<TruckListDataViewModel>();
            DriverCollection = new ObservableCollection<DriverListDataViewModel>();
            Trips = new ObservableCollection<TripListDataViewModel>();
            Tasks = new ObservableCollection<DispatchTaskDataModel>();

            // Status-to-brush lookups for the task and trip status colours, built once for the
            // life of the model.
            TaskStatusColors = EnumeratedColorHelper.GetEnumeratedColors(typeof(TaskStatus), new List<string> { TaskStatus.Completed.ToString() });
            TripStatusColors = EnumeratedColorHelper.GetEnumeratedColors(typeof(TripStatus), new List<string> { TripStatus.Draft.ToString() });
            
            // All comes first, then every TripStatus name except Draft, with underscores shown as
            // spaces; TripsViewFilter puts each trip's status into the same form to compare.
            TripStatusList = new List<string> { "All" };
            TripStatusList.AddRange(Enum.GetNames(typeof(TripStatus))
                                        .Where(x => x != TripStatus.Draft.ToString())
                                        .Select(x => x.Replace('_', ' ')));
            // Set before TripsView exists, so the setter's Refresh is skipped; the filter treats
            // All as no status filter.
            SelectedTripStatus = "All";

            // Default views are tied to these collection instances, so reloads clear and refill
            // the collections instead of replacing them.
            TripsView = CollectionViewSource.GetDefaultView(Trips);
            TripsView.Filter += TripsViewFilter;
            // The grid shows trips by TripNumber descending, whatever the DateCreated order in
            // which SetTripCollection adds them.
            TripsView.SortDescriptions.Add(new SortDescription("TripNumber", ListSortDirection.Descending));

            TasksView = CollectionViewSource.GetDefaultView(Tasks); 
            TasksView.Filter += TasksViewFilter;
            // Tasks of the selected trip show in their Sequence order.
            TasksView.SortDescriptions.Add(new SortDescription("Sequence", ListSortDirection.Ascending));

            DriversView = CollectionViewSource.GetDefaultView(DriverCollection);
            DriversView.Filter += DriversViewFilter;
            DriversView.SortDescriptions.Add(new SortDescription("Display", ListSortDirection.Ascending));

            // OnClose ends the session and stops the auto refresh once the view closes.
            Closed += (sender, args) =>
                      {
                          OnClose();
                      };
        }

        void LoadActions()
        {
            // Only Close is added to Actions; the other commands are exposed as properties for the
            // view to bind.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CloseText), false, (a, o) => Controller.CloseViewForModel(this), null, "", "",
                      "", 0, false, false, ViewActionSignificance.Default, null, "CODE.Framework-Icon-ClosePane"));

            ViewPicturesCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewPicturesText), false, (a, o) => ViewPictures(), null, "", "",
                                    "", 0, false, false, ViewActionSignificance.Default, null, "CODE.Framework-Icon-Pictures");

            SaveTripDatesCmd = new ViewAction("Save Dates", false, (a, o) => UpdateTripDates(), null, "", "",
                                    "", 0, false, false, ViewActionSignificance.Default, null, "CODE.Framework-Icon-Save");

            EditTripCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditText), false, (a, o) => EditTrip(o), null, "", "",
                                    "", 0, false, false, ViewActionSignificance.Default, null, "");

            EditTasksCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.EditText), false, (a, o) => EditTasksForTrip(), null, "", "",
                                    "", 0, false, false, ViewActionSignificance.Default, null, "");
        }

        async void LoadDrivers()
        {
            GetDriverListResponse response = await GetDriverList(new GetDriverListRequest());
            if (response.Success)
            {
                SetDriverCollection(response.Drivers);
            }
            else
            {
                // After a failed load DriverCollection stays empty, SelectedDriver stays null and
                // TripsViewFilter hides every trip.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ErrorWithModelMessageBox, DispatcherPriority.ApplicationIdle);
            }
        }

        void LoadQuickDates()
        {
            if (QuickDates == null)
                QuickDates = new ObservableCollection<QuickDate>();

            QuickDates.Add(new QuickDate(QuickDateType.Today, this, false));
            QuickDates.Add(new QuickDate(QuickDateType.Next3Days, this, false));
            QuickDates.Add(new QuickDate(QuickDateType.NextWeek, this, false));
            // Today was just added, so this finds an entry and the setter's non-null rule holds.
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.Today);
        }

        async void LoadTrips(bool fromTimer = false)
        {
            // Each call takes a new version. Example: a user load takes 1 and the timer then takes
            // 2; when 1 returns, 1 is not 2, so its trips and errors are dropped, but as the
            // newest user load it still hides the overlay; when 2 returns it applies the list.
            int version = ++_tripLoadVersion;
            if (!fromTimer)
            {
                _tripOverlayVersion = version;
                // Restarting the timer pushes the next automatic refresh a full 30 seconds past
                // this manual load.
                _t?.Stop();
                _t?.Start();
                BusyOverlay = true;
                BusyOverlayText = "Retreiving Trips...";
            }

            // The dates widen to the whole first and last day, and tasks come with the trips so
            // SetTripCollection fills Tasks in the same pass.
            var request = new GetTripListRequest { StartDate = DateHelper.GetStartOfDay(StartDate), EndDate = DateHelper.GetEndOfDay(EndDate), IncludeTasks = true, SkipSessionValidation = true };
            GetTripListResponse response = await GetTripList(request);
            if (version == _tripLoadVersion && response.Success)
            {
                SetTripCollection(response);
            }
            else if (version == _tripLoadVersion && !response.SuppressMessage)
            {
                // Errors are shown only for the newest load and only when the response does not
                // ask to suppress them; timer loads report errors too.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ErrorWithModelMessageBox, DispatcherPriority.ApplicationIdle);
            }

            // Timer loads never touch the overlay, and an older user load does not hide the
            // overlay of a newer one still running.
            if (!fromTimer && version == _tripOverlayVersion)
            {
                BusyOverlay = false;
                BusyOverlayText = "";
            }
        }

        async void LoadTrucks()
        {
            GetTruckListResponse response = await GetTruckList(new GetTruckListRequest());
            if (response.Success)
            {
                SetTruckCollection(response.Trucks);
            }
            else
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.ErrorWithModelMessageBox, DispatcherPriority.ApplicationIdle);
            }
        }

        async void LoadYards()
        {
            GetYardsPermissionResponse response = await GetYardsPermission(new GetYardsPermissionRequest());
            if (response.Success)
            {
                YardList.Clear();

                // Disabled yards are dropped, and duplicates by Id keep their first occurrence.
                foreach (YardListInformation yardInformation in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()))
                {
                    YardListDataViewModel newYard = new YardListDataViewModel();
                    Mapper.Map(yardInformation, newYard);
                    YardList.Add(newYard);
                }
                // Selects the yard from YardOptions; if it is not among the permitted yards
                // SelectedYard stays null and DriversViewFilter hides every driver.
                SelectedYard = YardList.FirstOrDefault(yd => yd.Id == YardOptions.YardId);
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }

        }

        void OnClose()
        {
            // The session is processed for the ids it holds before PostServiceClearSession
            // releases it; the request only carries the session.
            var request = new SaveTripRequest { CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this) };
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
            if (_t != null)
            {
                // Stopping and disposing ends the ticks so UpdateTrips no longer queues loads; the
                // null lets LoadTrips skip the timer calls.
                _t.Stop();
                _t.Dispose(); 
                _t = null;
            }
        }

        void PrintWorkOrder(List<Guid> woIds)
        {
            // Prints one work order at a time in list order, each through DispatchHelper.
            foreach (Guid id in woIds)
            {
                DispatchHelper.PrintWorkOrder(id);
            }
        }

        void SetDriverCollection(IEnumerable<DriverListInformation> drivers)
        {
            // Cleared rather than replaced because DriversView is the default view of this
            // instance.
            DriverCollection.Clear();
            // Guid.Empty marks the All Drivers entry, which the trip filter treats as no driver
            // filter.
            DriverCollection.Add(new DriverListDataViewModel() { Id = Guid.Empty, Display = "All Drivers" });
            // Duplicate Ids keep their first occurrence; drivers are added by last name and
            // DriversView then sorts by the Last, First display text.
            foreach (DriverListInformation driverInformation in drivers.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.LastName))
            {
                DriverListDataViewModel newTruck = new DriverListDataViewModel();
                Mapper.Map(driverInformation, newTruck);
                newTruck.Display = newTruck.LastName + ", " + newTruck.FirstName;
                DriverCollection.Add(newTruck);
            }

            // Resetting to All Drivers re-filters TripsView through the setter.
            SelectedDriver = DriverCollection.FirstOrDefault(itm => itm.Id == Guid.Empty);
        }

        void SetTripCollection(GetTripListResponse response)
        {
            // Kept so the same trip can be reselected by Id after the lists are rebuilt.
            TripListDataViewModel selectedTrip = SelectedTrip;

            Trips.Clear();
            // Tasks are rebuilt from each trip's RelatedTasks below, so both lists are emptied
            // together.
            Tasks.Clear();

            // Accepted and not-accepted trips are merged; for an Id present in both, GroupBy keeps
            // the Trips entry because it comes first in the concatenation.
            foreach (DispatchTripListInformation tripInformation in response.Trips.Concat(response.NotAcceptedList).GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderByDescending(t => t.DateCreated))
            {
                TripListDataViewModel newTrip = new TripListDataViewModel(false);
                Mapper.Map(tripInformation, newTrip);

                //Populate tasks
                tripInformation.RelatedTasks.ForEach(itm =>
                {
                    DispatchTaskDataModel newTask = new DispatchTaskDataModel(null);
                    Mapper.Map(itm, newTask);
                    // Links each task to its trip for TasksViewFilter, replacing whatever the
                    // mapping set.
                    newTask.DispatchTripId = newTrip.Id;
                    Tasks.Add(newTask);
                });

                //Add the trip
                newTrip.Approved = !(response.NotAcceptedList.Contains(tripInformation));
                // Approved, set just above, is false for a trip object found in NotAcceptedList.
                Trips.Add(newTrip);
            }
            // Refreshing re-runs the filters and sorts against the current selections.
            TripsView?.Refresh();
            TasksView?.Refresh();

            // Searches only trips that pass the filters; if the previous trip is gone or filtered
            // out the selection becomes null, and the task and picture details clear.
            SelectedTrip = TripsView?.Cast<TripListDataViewModel>().FirstOrDefault(x => x.Id == selectedTrip?.Id);
        }

        void SetTruckCollection(IEnumerable<TruckListInformation> trucks)
        {
            TruckCollection.Clear();
            // Same layout as the drivers: a Guid.Empty All Trucks entry first, then unique trucks
            // by description.
            TruckCollection.Add(new TruckListDataViewModel() { Id = Guid.Empty, Display = "All Trucks" });
            foreach (TruckListInformation truckInformation in trucks.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                TruckListDataViewModel newTruck = new TruckListDataViewModel();
                Mapper.Map(truckInformation, newTruck);
                newTruck.Display = newTruck.Description;
                TruckCollection.Add(newTruck);
            }

            // Resetting to All Trucks re-filters TripsView through the setter.
            SelectedTruck = TruckCollection.FirstOrDefault(itm => itm.Id == Guid.Empty);
        }

        bool TasksViewFilter(object obj)
        {
            DispatchTaskDataModel o = obj as DispatchTaskDataModel;
            if (o == null)
                return false;

            // With no trip selected every task is hidden.
            return SelectedTrip != null && SelectedTrip.Id == o.DispatchTripId;
        }

        bool TripsViewFilter(object obj)
        {
            TripListDataViewModel o = obj as TripListDataViewModel;
            if (o == null)
                return false;

            // Each criterion passes on its Guid.Empty or All entry or on a match, and a null
            // selection hides every trip. Example: with All Drivers, one truck and All statuses,
            // only that truck's trips show.
            bool driverResult = SelectedDriver != null && (SelectedDriver.Id == Guid.Empty || SelectedDriver.Id == o.DriverId);
            bool truckResult = SelectedTruck != null && (SelectedTruck.Id == Guid.Empty || SelectedTruck.Id == o.TruckId);
            // The trip's numeric status becomes its enum name with underscores as spaces, the same
            // form as the TripStatusList entries.
            bool statusResult = SelectedTripStatus != null && (SelectedTripStatus == "All" || Enum.GetName(typeof(TripStatus), o.TripStatus).Replace('_', ' ') == SelectedTripStatus);


            return driverResult && truckResult && statusResult;
        }

        void TripTaskEditClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as EditTaskForTripViewModel;

            // Reloads only when the dialog returns its edit model and IsCancel is not set.
            if (model == null || model.IsCancel)
                return;

            LoadTrips();
        }

        void UpdateTripDates()
        {
            // Guarding with EditDate keeps Cancelled, NotAccepted and Completed trips from being
            // rescheduled here.
            if (SelectedTrip == null || !EditDate)
                return; 

            // At least one date is needed; a single date is sent with the other left null.
            if (!SelectedTrip.BeginDate.HasValue && !SelectedTrip.EndDate.HasValue)
            {
                StatusMessageHelper.Show("No Start or End Date", ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
                return;
            }

            // Scheduled moves to InProgress and WorkOrdersIssued is kept; any status not listed
            // sends the zero value of TripStatus.
            int curStatus = SelectedTrip.TripStatus;
            TripStatus newStatus = 0;
            if (curStatus == (int)TripStatus.NotAccepted)
                newStatus = TripStatus.WorkOrdersIssued;
            else if (curStatus == (int)TripStatus.Scheduled)
                newStatus = TripStatus.InProgress;
            else if (curStatus == (int)TripStatus.WorkOrdersIssued)
                newStatus = TripStatus.WorkOrdersIssued;

            // The session is processed for this trip's Id before it is sent with the request.
            ScheduleTripRequest request = new ScheduleTripRequest
            {
                TripId = SelectedTrip.Id,
                BeginDate = SelectedTrip.BeginDate,
                EndDate = SelectedTrip.EndDate,
                Status = (int)newStatus,
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, SelectedTrip.Id, this)
            };

            // Runs synchronously on the current thread.
            var update = DispatchHelper.ScheduleTripQuick(request);

            if (!update.Success)
            {
                MessageBoxHelper.Show(update.FailureInformation);
                return;
            }

            // Success is reported unless the service asks to suppress the message.
            if (!update.SuppressMessage)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SaveSucceededText));
            }

            // Printing is offered only when the service asks for it and returns work order ids,
            // and the callback prints only on Yes.
            if (update.PrintWorkOrder && update.WorkOrders != null)
            {
                MessageBoxHelper.ShowQuestion("Print Service Requests?",
                                              Helper.GetTextOptionsText(TextBindingName.PrintText),
                                              MessageBoxButtons.YesNo, r =>
                                              {
                                                  if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                                  {
                                                      PrintWorkOrder(update.WorkOrders);
                                                  }
                                              });
            }
        }

        void UpdateTrips(object sender, ElapsedEventArgs e)
        {
            // BeginInvoke queues the load on the application dispatcher so the collections change
            // on the UI thread; fromTimer keeps the busy overlay out of the way.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => LoadTrips(true)));
        }

        void ViewPictures()
        {
            // Nothing is opened without pictures or a selected trip.
            if (!_picturesAvailable || SelectedTrip == null)
                return;

            ViewResultEventSinks sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ViewPicturesClosed;
            // The trip number is sent only as the description text for the pictures view.
            CODE.Framework.Wpf.Mvvm.Controller.Action("Dispatch", "ViewPictures", new { Images = _images, TripDescription = "Trip # " + SelectedTrip.TripNumber }, sinks);
        }

        void ViewPicturesClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as ViewWorkOrderPicturesViewModel;

            if (model == null)
                return;
            if (SelectedTrip == null)
                return;
            // Re-reads the pictures after the dialog closes, for whichever trip is selected at
            // that point.
            GetPictures(SelectedTrip.Id);  //Go get the pictures again
        }
        #endregion
    }
}
