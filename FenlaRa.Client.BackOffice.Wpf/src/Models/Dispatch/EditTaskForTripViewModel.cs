/*
 * A WPF view model that edits the tasks of one dispatch trip. The constructor creates empty
 * collections and a view that hides Completed tasks and sorts by Sequence. It reads the mapping
 * and unlock permissions, then loads container types and task functions in one AsyncWorker call,
 * and only after both return does it fetch the trip. SetTripCollection turns the trip into task
 * models and fills in missing From/To locations. Lookup views opened through Controller.Action
 * write their results into SelectedTask when they close, so most editing methods need SelectedTask
 * set. PreSave validates and Save sends every task, while closing without a supplied session
 * unlocks the trip and clears the session.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using CustomerAddressDataViewModel = FenlaRa.Client.BackOffice.Wpf.Models.Shared.CustomerAddressDataViewModel;
using RolePermissionInformation = FenlaRa.Service.Contracts.Security.RolePermissionInformation;
using SortDescription = System.ComponentModel.SortDescription;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Tasks are held in TaskCollection and shown through TasksView. The trip header loaded from
    /// the service is kept in _trip, which new tasks use for their trip id, number and yard.
    /// </summary>
    public class EditTaskForTripViewModel : IdentifiableViewModel, IViewModelExtended
    {
	    /// <summary>
	    /// The order of calls matters: the async load started by LoadPreliminaryLists ends in
	    /// SetTripCollection, which fills TaskCollection and refreshes TasksView, and both are
	    /// created by InitializeData.
	    /// </summary>
	    public EditTaskForTripViewModel(Guid tripId, CurrentSession session, bool skipSessionValidation = true)
	    {
		    _skipSessionValidation = skipSessionValidation;
		    // A supplied session replaces the inherited CurrentSession; with null the base session
		    // stays in use.
		    if (session != null) CurrentSession = session;

			InitializeData();
			// Must run before LoadActions builds the ViewMap action, whose can-execute reads
			// _hasMapping set here.
			LoadRolePermissions();

			// The trip itself is requested only inside the callback of this call, after both lists
			// have been processed.
			LoadPreliminaryLists(tripId);
			LoadActions();

			// Only when no session was passed is closing wired to OnClose, which unlocks the trip
			// and clears the session; with a supplied session no cleanup is attached here.
			if (session == null) Closed += (sender, args) => OnClose(tripId);
		}

		#region Fields

		/// <summary>
		/// Holds the permission flag of the Unlock_Trip role, set in LoadRolePermissions.
		/// </summary>
		private bool _canUnlockTrip;
		private ObservableCollection<ContainerTypeDataViewModel> _dispatchContainerTypes;
		/// <summary>
		/// Set once from DispatchHelper.HasMapping; it is the can-execute of the ViewMap action and
		/// drives HasMappingVisibility.
		/// </summary>
		private bool _hasMapping;
		private Visibility _hasMappingVisibility;
		/// <summary>
		/// Target of every lookup result and of SetLocation, so the load code reassigns it to each
		/// task it fills in.
		/// </summary>
		private DispatchTaskDataModel _selectedTask;
		private TaskFunctionDataViewModel _selectedTaskFunction;
		private string _selectedTaskStatusColor;
		/// <summary>
		/// True only while BackEndSetTaskFunction runs, so selecting the function of loaded data
		/// does not fetch it and offer to add its tasks again.
		/// </summary>
		private bool _skipload;
		/// <summary>
		/// Sent as SkipSessionValidation in the GetTripForEdit request.
		/// </summary>
		private readonly bool _skipSessionValidation;
		private ObservableCollection<DispatchTaskDataModel> _taskCollection;
		private ObservableCollection<TaskFunctionDataViewModel> _taskFunctionCollection;
		private Dictionary<string, SolidColorBrush> _taskStatusColors;
		/// <summary>
		/// Null until SetTripCollection maps the loaded trip into it; AddTask and
		/// SetSelectedTaskFunctionImplementation read its Id, TripNumber and YardId.
		/// </summary>
		private DispatchTripListDataViewModel _trip;

		#endregion

		#region Properties

		/// <summary>
		/// Default collection view of TaskCollection with TaskViewFilter and a Sequence sort, so
		/// counting it yields the active tasks only.
		/// </summary>
		public ICollectionView TasksView { get; set; }

	    /// <summary>
	    /// Bound per row; the row's task arrives as the command parameter and goes to RemoveTask.
	    /// </summary>
	    public ViewAction RemoveTaskCmd { get; set; }
	    public string SelectedTaskStatusColor
	    {
		    get { return _selectedTaskStatusColor; }

			set
		    {
			    _selectedTaskStatusColor = value;
			    NotifyChanged(nameof(SelectedTaskStatusColor));
		    }
	    }

	    public Dictionary<String, SolidColorBrush> TaskStatusColors
	    {
			get { return _taskStatusColors; }
		    private set
		    {
			    _taskStatusColors = value;
			    NotifyChanged(nameof(TaskStatusColors));
		    }
		}

	    /// <summary>
	    /// Built anew on each read from the enum values; SetLocation compares a location's state
	    /// text with each value's ToString, ignoring case.
	    /// </summary>
	    public ObservableCollection<AbbreviatedUSTerritoriesandStates> StateList => 
			new ObservableCollection<AbbreviatedUSTerritoriesandStates>(EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>().Select(items => items.ItemType).ToList());

	    public SolidColorBrush FromBrush { get; set; }
	    public SolidColorBrush ToBrush { get; set; }

	    public ViewAction MoveTaskUpCommand { get; set; }
		public ViewAction MoveTaskDownCommand { get; set; }
		public ViewAction AddTaskTypeCmd { get; set; }
		public ViewAction ContainerLookupCommand { get; set; }
		public ViewAction FromCustomerAddressLookupCommand { get; set; }
		public ViewAction ToCustomerAddressLookupCommand { get; set; }
		public ViewAction CommodityLookupCommand { get; set; }

		public ViewAction WorkOrderLookupCommand { get; set; }

		public ViewAction FromYardLocationLookupCommand { get; set; }
		public ViewAction ToYardLocationLookupCommand { get; set; }
		public ViewAction RouteLookupCommand { get; set; }

	    /// <summary>
	    /// Setting it re-evaluates all actions through InvalidateAllActions before the change
	    /// notification is raised.
	    /// </summary>
	    public DispatchTaskDataModel SelectedTask
	    {
			get { return _selectedTask; }
		    set
		    {
			    _selectedTask = value;
			    InvalidateAllActions();

			    NotifyChanged(nameof(SelectedTask));
		    }
	    }

	    /// <summary>
	    /// Reads TaskCollection directly, so Completed tasks are included when finding the lowest
	    /// Sequence.
	    /// </summary>
	    public string StartingLocation
	    {
		    get
		    {
				// An empty or missing collection yields an empty string rather than null.
				if(TaskCollection == null || !TaskCollection.Any())return string.Empty;

				var firstLocation = TaskCollection.OrderBy(t => t.Sequence).FirstOrDefault();
			    if (!string.IsNullOrEmpty(firstLocation?.FromDisplayLocation))return firstLocation.FromDisplayLocation;

				return string.Empty;
			}
	    }

	    /// <summary>
	    /// StartingLocation depends on this collection, so its change is raised when the collection
	    /// is replaced.
	    /// </summary>
	    public ObservableCollection<DispatchTaskDataModel> TaskCollection
	    {
		    get { return _taskCollection; }
		    set
		    {
					_taskCollection = value;
				NotifyChanged(nameof(StartingLocation));
		    }
	    }

		public List<EnumsForBinding<InternalTaskType>> InternalTypeList => EnumSupport.GetEnumForBinding<InternalTaskType>();

	    public ObservableCollection<ContainerTypeDataViewModel> DispatchContainerTypes
	    {
		    get { return _dispatchContainerTypes; }
		    set
		    {
			    _dispatchContainerTypes = value;
			    NotifyChanged(nameof(DispatchContainerTypes));
		    }
	    }

	    /// <summary>
	    /// A function with a non-empty Id triggers LoadTaskFunction, which fetches it and offers to
	    /// replace or append tasks, unless _skipload is set.
	    /// </summary>
	    public TaskFunctionDataViewModel SelectedTaskFunction
	    {
			get { return _selectedTaskFunction; }
		    set
		    {
				_selectedTaskFunction = value;
				if (_selectedTaskFunction == null)return;
				if (_selectedTaskFunction.Id != Guid.Empty && !_skipload)LoadTaskFunction(_selectedTaskFunction.Id);
				NotifyChanged(nameof(SelectedTaskFunction));
		    }
	    }

	    public ObservableCollection<TaskFunctionDataViewModel> TaskFunctionCollection
	    {
		    get { return _taskFunctionCollection; }
		    set
		    {
			    _taskFunctionCollection = value;
			    NotifyChanged(nameof(TaskFunctionCollection));
		    }
	    }

	    /// <summary>
	    /// Collapsed when mapping is not available, as decided in LoadRolePermissions.
	    /// </summary>
	    public Visibility HasMappingVisibility
	    {
			get { return _hasMappingVisibility; }
		    set
		    {
			    _hasMappingVisibility = value;
			    NotifyChanged(nameof(HasMappingVisibility));
		    }
	    }

		/// <summary>
		/// These counts read TaskCollection, not TasksView, so Completed tasks are counted;
		/// UpdateTotals raises their change notifications.
		/// </summary>
		public int TotalTasks => TaskCollection.Count;
	    public int TotalPickups => TaskCollection.Count(type => type.TaskType == InternalTaskType.Pickup_container);
		public int TotalDropOffs => TaskCollection.Count(type => type.TaskType == InternalTaskType.Dropoff_container);
	    /// <summary>
	    /// Every task type other than pickup and dropoff counts as a truck movement.
	    /// </summary>
	    public int TotalTruckMovements => TaskCollection.Count(type => type.TaskType != InternalTaskType.Pickup_container && type.TaskType != InternalTaskType.Dropoff_container);

	    /// <summary>
	    /// Shows the single task's commodity text when exactly one task has commodities, otherwise
	    /// the count of such tasks followed by the Assigned text.
	    /// </summary>
	    public string CommoditiesDisplay
	    {
		    get
		    {
			    var display = string.Empty;

			    if (TaskCollection.Any(tk => tk.Commodities.Any()))
			    {
				    // For each task this yields the group of its first distinct commodity, or null
				    // when the task has none; one entry per task.
				    var commDisplay = TaskCollection.Select(tk => tk.Commodities.GroupBy(c => c).FirstOrDefault()).ToList();
					// This is the first task's entry, so when the first task in TaskCollection has
					// no commodities the result stays empty.
					var commDisplayGroup = commDisplay.FirstOrDefault();

					if (commDisplayGroup == null) return display;

					// Counts tasks with commodities, not distinct commodities: tasks [steel], [],
					// [steel] give 2 and the text "2 Assigned".
					var commCount = commDisplay.Count(g => g != null);
					// With exactly one such task its own CommoditiesDisplay is shown, e.g. tasks
					// [], [paper] show that second task's text.
					if (commCount == 1) display = TaskCollection.First(tk => tk.Commodities.Count != 0).CommoditiesDisplay;
					else display = $"{commCount} Assigned";
			    }
			    return display;
		    }
		}

	    public bool IsCancel { get; set; }

		#endregion

		#region Event Handlers/Methods

		/// <summary>
		/// Creates the collections and the filtered, sorted view used by every other method.
		/// </summary>
		private void InitializeData()
	    {
		    FromBrush = new SolidColorBrush(Colors.Green);
		    ToBrush = new SolidColorBrush(Colors.Red);

		    TaskCollection = new ObservableCollection<DispatchTaskDataModel>();
		    DispatchContainerTypes = new ObservableCollection<ContainerTypeDataViewModel>();
		    TaskFunctionCollection = new ObservableCollection<TaskFunctionDataViewModel>();

			// Status brushes come from EnumeratedColorHelper over TaskStatus, with Completed
			// passed in the helper's list argument.
			TaskStatusColors = EnumeratedColorHelper.GetEnumeratedColors(typeof(TaskStatus), new List<string>() {TaskStatus.Completed.ToString()});

		    // GetDefaultView binds to this collection instance; the class later only clears and
		    // refills it, never replaces it, so the view stays attached.
		    TasksView = CollectionViewSource.GetDefaultView(TaskCollection);
		    TasksView.Filter += TaskViewFilter;
		    // The view does not reorder when Sequence changes on its own, so methods that change
		    // Sequence or status call TasksView.Refresh.
		    TasksView.SortDescriptions.Add(new SortDescription("Sequence", ListSortDirection.Ascending));
		}

	    /// <summary>
	    /// Hides anything that is not a task and every Completed task, which is how removed tasks
	    /// vanish from the grid.
	    /// </summary>
	    private bool TaskViewFilter(object obj)
	    {
		    if (!(obj is DispatchTaskDataModel task)) return false;
		    
		    if (task.TaskStatus == TaskStatus.Completed) return false;

		    return true;
	    }

		/// <summary>
		/// Save is enabled only while TaskCollection has items, ViewMap only when _hasMapping is
		/// true, and Cancel always.
		/// </summary>
		private void LoadActions()
		{
			// Save goes through PreSave with isPublic false, so a successful or confirmed save
			// closes the view.
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, delegate { PreSave(false); }, delegate { return TaskCollection.Any(); }, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewMap), false, delegate { ViewTripRoute(); }, delegate { return _hasMapping; }, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Globe"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, delegate { this.Cancel(null); }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

			ContainerLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Container), false, delegate { ContainerLookup(); });
			FromCustomerAddressLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Location), false, delegate { CustomerLocationLookup(true); });
			ToCustomerAddressLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Location), false, delegate { CustomerLocationLookup(false); });
			FromYardLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardLocation), false, delegate { YardLocationLookup(true); });
			ToYardLocationLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.YardLocation), false, delegate { YardLocationLookup(false); });
			AddTaskTypeCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNew), false, delegate { AddTask(); });
			RouteLookupCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Route), false, delegate { RouteLookup(); });
			// The row commands use the two-argument delegate form to receive the clicked task as
			// the parameter.
			RemoveTaskCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, delegate(IViewAction a, object arg) { RemoveTask(arg); });
			// MoveTaskUp passes directionIsDown false and MoveTaskDown passes true.
			MoveTaskUpCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Position), false, delegate(IViewAction a, object obj) { MoveTaskCmd(false, obj); });
			MoveTaskDownCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Position), false, delegate(IViewAction a, object obj) { MoveTaskCmd(true, obj); });
		}

		/// <summary>
		/// Removal marks the task Complete instead of deleting it. The view filter hides it, the
		/// remaining tasks are renumbered from 1, and the task is still sent on save. A task added
		/// here without a work order was never stored, so it is dropped from the collection.
		/// </summary>
		private void RemoveTask(object arg)
		{
			if (!(arg is DispatchTaskDataModel task)) return;
			
			MessageBoxHelper.ShowQuestion($"Are you sure you want to remove the task {task.Sequence} - {task.TaskType}?",
				$"Remove Task {task.Sequence}", MessageBoxButtons.YesNo, result =>
				{
					// The change happens only inside the dialog callback, after the user answers
					// Yes.
					if (result.ModelMessageBox.Result != MessageBoxResults.Yes) return;

					if (task.WorkOrderId == Guid.Empty) TaskCollection.Remove(task);
					else task.TaskStatus = TaskStatus.Completed;

					// Renumbering runs for both branches, so the remaining active tasks close the
					// gap left by the removed one.
					ReorderTaskCollection();

					// Refresh re-applies the filter so a task just marked Completed disappears
					// from the view.
					TasksView?.Refresh();
					UpdateTotals();
				});
		}

		/// <summary>
		/// Renumbers active tasks from 1 in their current Sequence order; for example active
		/// sequences 1, 3, 4 become 1, 2, 3.
		/// </summary>
		private void ReorderTaskCollection()
		{
			var tasks = TaskCollection.Where(x => x.TaskStatus != TaskStatus.Completed).OrderBy(y => y.Sequence).ToList();
			if (!tasks.Any())return;
			for (var i = 0; i < tasks.Count; i++)
			{
				// The lookup by Id finds the same object in TaskCollection that the ordered list
				// holds.
				var taskInTaskCollection = TaskCollection.FirstOrDefault(x => x.Id == tasks[i].Id);
				if (taskInTaskCollection != null)taskInTaskCollection.Sequence = i + 1;
			}
		}

		/// <summary>
		/// Does nothing without a selected task; isFrom is captured in the close callback so the
		/// result goes to the right side.
		/// </summary>
		private void YardLocationLookup(bool isFrom)
		{
			if (SelectedTask == null) return;

			var viewSinks = new ViewResultEventSinks {ViewClosed = (a, o) => 
				GetYardLocationClosed(isFrom, o)};

			Controller.Action("Dispatch", "YardLocationLookup", null, viewSinks);
		}
		private void GetYardLocationClosed(bool isFrom, ViewResultEventArgs args)
		{
			// With no selected yard location the user may clear the side, but only when that side
			// already has a location id.
			if (!(args.ViewResult.Model is Shipping.YardLocationLookupViewModel viewModel) || viewModel.SelectedYardLocation == null)
			{
				if((isFrom && SelectedTask.FromLocationId != Guid.Empty) || (!isFrom && SelectedTask.ToLocationId != Guid.Empty)) ClearLocation(isFrom);
				return;
			}
			
			// The cancel flag is checked only after a yard location is known to be selected.
			if (viewModel.IsCancel) return;
			
			// SetLocation returns without writing when its argument is not the expected type, so
			// clearing first avoids leaving a stale location in that case.
			ClearLocationImplementation(isFrom);
			SetLocation(viewModel.SelectedYardLocation, isFrom, true);
		}


		/// <summary>
		/// Requires a work order on the selected task, since the lookup is scoped to the customers
		/// of the trip's work orders.
		/// </summary>
		private void CustomerLocationLookup(bool isFrom)
		{
			if (SelectedTask == null) return;
			if (SelectedTask.SelectedWorkOrder == null)
			{
				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageFromAndToCustomerAddressValid), ApplicationStatus.Warning, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
				return;
			}

			var viewSinks = new ViewResultEventSinks();
			viewSinks.ViewClosed = (a, o) => GetCustomerLocationClosed(isFrom, o);

			// The list is built from TasksView, so tasks marked Complete (removed) are not
			// counted. Visible tasks without a SelectedWorkOrder are skipped.
			var customerIds = TasksView.Cast<DispatchTaskDataModel>().Where(x => x.SelectedWorkOrder != null).
				Select(x => x.SelectedWorkOrder.CustomerId).Distinct().ToList();

			// The distinct customer ids are passed as the customerIds argument of the
			// CustomersAddressLookup action.
			Controller.Action("Customer", "CustomersAddressLookup", new {customerIds}, viewSinks);
		}
		/// <summary>
		/// Same pattern as the yard callback, without a cancel check, and SetLocation is called
		/// with isYard false.
		/// </summary>
		private void GetCustomerLocationClosed(bool isFrom, ViewResultEventArgs args)
		{
			if (!(args.ViewResult.Model is CustomerAddressLookupViewModel viewModel) || viewModel.SelectedAddress == null)
			{
				if ((isFrom && SelectedTask.FromLocationId != Guid.Empty) || (!isFrom && SelectedTask.ToLocationId != Guid.Empty)) ClearLocation(isFrom);
				return;
			}

			ClearLocationImplementation(isFrom);
			SetLocation(viewModel.SelectedAddress, isFrom);
		}

		/// <summary>
		/// Asks before clearing; First throws when no text entry has the MessageClearAddress
		/// binding code.
		/// </summary>
		private void ClearLocation(bool isFrom)
		{
			MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MessageClearAddress).Text, "", MessageBoxButtons.OKCancel, MessageBoxImages.Warning,
				r => { if (r.ModelMessageBox.Result == MessageBoxResults.OK)ClearLocationImplementation(isFrom); });
		}

		/// <summary>
		/// Resets the id and all three display strings of one side. Unlike SetLocation, clearing To
		/// does not touch the next task's From.
		/// </summary>
		private void ClearLocationImplementation(bool isFrom)
		{
			if (SelectedTask == null) return;

			if (isFrom)
			{
                SelectedTask.FromLocationId = Guid.Empty;
                SelectedTask.FromLocation = "";
				SelectedTask.FromYardLocation = "";
				SelectedTask.FromCustomerLocation = "";
			}
			else
			{
                SelectedTask.ToLocationId = Guid.Empty;
                SelectedTask.ToLocation = "";
				SelectedTask.ToYardLocation = "";
				SelectedTask.ToCustomerLocation = "";
			}
		}

		/// <summary>
		/// Subscribed on every task this class creates, so StartingLocation is refreshed when any
		/// task's From location changes.
		/// </summary>
		private void FromLocationChangedAlert(object sender, EventArgs eventArgs)
		{
			NotifyChanged(nameof(StartingLocation));
		}
		
		/// <summary>
		/// For a pickup the selected task's FromLocationId is passed as locationId; other task
		/// types open the lookup with no argument.
		/// </summary>
		private void ContainerLookup()
		{
			if (SelectedTask == null) return;
			var viewSinks = new ViewResultEventSinks {ViewClosed = GetContainerClosed};

			if (SelectedTask.TaskType == InternalTaskType.Pickup_container)
                Controller.Action("Dispatch", "DispatchContainerLookupMulti", new {locationId = SelectedTask.FromLocationId}, viewSinks);
            else
                Controller.Action("Dispatch", "DispatchContainerLookupMulti", null, viewSinks);
        }

		/// <summary>
		/// Runs when the lookup closes; SelectedTask must still be set, since the links are changed
		/// on it.
		/// </summary>
		private void GetContainerClosed(object sender, ViewResultEventArgs args)
		{
			if (!(args.ViewResult.Model is LookupDispatchContainerViewModel viewModel) || viewModel.IsCancel) return;

			//remove all containers from task if there is nothing selected and confirmation is accepted.
			if (viewModel.SelectedContainerCollection == null)
			{
				// A null selection only matters when the task already has links, in which case the
				// user may remove them all.
				if (SelectedTask.ContainerXLinks.Any())
				{
					MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.RemoveAllContainer), Helper.GetTextOptionsText(TextBindingName.QuestionAreYouSure), MessageBoxButtons.YesNo, m =>
					{
						if (m.ModelMessageBox.Result == MessageBoxResults.Yes) SelectedTask.ContainerXLinks.Clear();
					});
				}
				return;
			}

			//existing containers are removed first if confirmed, then the selection is added
            if (SelectedTask.ContainerXLinks.Any())
            {
                // The selection is added in the callback whatever the answer; with No the old
                // links stay and SetContainerXLinks skips containers already linked.
                MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.RemoveAllContainer), Helper.GetTextOptionsText(TextBindingName.QuestionAreYouSure), MessageBoxButtons.YesNo, m =>
			    {
					if (m.ModelMessageBox.Result == MessageBoxResults.Yes) SelectedTask.ContainerXLinks.Clear();
					SetContainerXLinks(viewModel);
                });
				// Returning here keeps the selection from being added before the user has
				// answered.
				return;
			}

			SetContainerXLinks(viewModel);
		}

		/// <summary>
		/// Both ends must have a location id before a route can be requested, with a separate
		/// message for each missing end.
		/// </summary>
		private void RouteLookup()
		{
			if (SelectedTask == null) return;
            if (SelectedTask.FromLocationId == Guid.Empty)
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageFromAddressNotValid));
				return;
			}
            if (SelectedTask.ToLocationId == Guid.Empty)
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageToAddressNotValid));
				return;
			}

			var viewSinks = new ViewResultEventSinks {ViewClosed = GetDirectionsClosed};

            Controller.Action("Dispatch", "RouteLookup", new {fromLocationId = SelectedTask.FromLocationId, toLocationId = SelectedTask.ToLocationId}, viewSinks);
		}

		/// <summary>
		/// A cancelled or foreign result changes nothing.
		/// </summary>
		private void GetDirectionsClosed(object sender, ViewResultEventArgs args)
		{
			if (!(args.ViewResult.Model is LookupRouteViewModel viewModel) || viewModel.IsCancel) return;

			SelectedTask.Route = viewModel.SelectedRoute;
			// A null route sets the estimated duration to 0.
			SelectedTask.EstimatedDurationInMinutes = viewModel.SelectedRoute?.EstimatedDurationInMinutes ?? 0;
		}

		/// <summary>
		/// Every task in TaskCollection, Completed ones included, needs both location ids before
		/// the map opens.
		/// </summary>
		private void ViewTripRoute()
		{
			// The route handed to MapHelper is the whole collection in collection order.
			if (TaskCollection.Any(tk => tk.ToLocationId == Guid.Empty || tk.FromLocationId == Guid.Empty))
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageEditishWithOutTo));
				return;
			}

			MapHelper.ViewTripRoute(TaskCollection.ToList());
		}

		/// <summary>
		/// Sets mapping availability first, then asks only for the Unlock_Trip role.
		/// </summary>
		private void LoadRolePermissions()
		{
			_hasMapping = DispatchHelper.HasMapping();
			HasMappingVisibility = _hasMapping ? Visibility.Visible : Visibility.Collapsed;

			var rollIds = new List<int> {(int) RoleType.Unlock_Trip };
			var rolePermissions = Helper.LoadRolesPermissions(rollIds);
			// When the role appears more than once, the last entry's permission wins.
			foreach (var role in rolePermissions)
			{
				var roleType = (RoleType) role.RoleIdentifier;
				if (roleType == RoleType.Unlock_Trip) _canUnlockTrip = role.RolePermission;
		    }
		}

		/// <summary>
		/// Fetches the function in the background; on success SetSelectedTaskFunction asks how to
		/// merge its tasks.
		/// </summary>
		private void LoadTaskFunction(Guid id)
		{
			AsyncWorker.Execute(()=>GetTaskFunction(new GetTaskFunctionRequest {TaskFunctionId = id}),
				response => { if(response.Success)SetSelectedTaskFunction(response.TaskFunction);
				    else MessageBoxHelper.ShowError(response.FailureInformation);
				}, this);
		}
		/// <summary>
		/// Fetches the trip with the session processed for this trip id; a failure is shown only
		/// when the response does not ask to suppress it.
		/// </summary>
		private void LoadData(Guid id)
		{
			AsyncWorker.Execute(() => GetTripForEdit(new GetTripForEditRequest
			{
				TripId = id,
				SkipSessionValidation = _skipSessionValidation,
				CurrentSession = SessionHelper.ProcessSession(CurrentSession, id, this)
			}), r1 =>
			{
				if (r1.Success) SetTripCollection(r1.Trip);
					
				else if(!r1.SuppressMessage) StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
			}, this);
		}

		/// <summary>
		/// LoadData runs after both results are processed even if either failed, so the trip still
		/// loads with empty lists; BackEndSetTaskFunction then finds no match.
		/// </summary>
		private void LoadPreliminaryLists(Guid id)
		{
			AsyncWorker.Execute(() => GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest()),
				() => GetTaskFunctionList(new GetTaskFunctionListRequest()), (r1, r2) =>
					{
						if (r1.Success) SetContainerTypeCollection(r1.ContainerTypes);
						else StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
						
					if (r2.Success) SetTaskFunctionCollection(r2.TaskFunctions);
						else StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);

					LoadData(id);
				}, this);
		}

		/// <summary>
		/// Expects the trip as the parameter and an OverrideViewModel result; a granted override
		/// locks the trip and shows it, a denial closes this view.
		/// </summary>
		private void AdminOverrideClose(object parameter, ViewResultEventArgs args)
		{
			if (!(parameter is DispatchTripInformation tripInfo))return;
			if (!(args.ViewResult.Model is OverrideViewModel dataContext))return;

			if(dataContext.Permission)
			{
				LockTrip(tripInfo.Id);
				SetTripCollection(tripInfo);
			}
			else
			{
				StatusMessageHelper.Show("Trip could not be unlocked.", ApplicationStatus.Error, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
				Controller.CloseViewForModel(this);
			}
		}

		/// <summary>
		/// With existing tasks the user chooses: Yes clears the whole collection, Completed and
		/// loaded tasks included, before adding; Append adds to it; Cancel does nothing.
		/// </summary>
		private void SetSelectedTaskFunction(DispatchTaskTypeFunctionInformation function)
		{
			if (TaskCollection.Count > 0)
			{
				var buttons = new List<IViewAction>
				{
				  new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.MessageYesAllCaps), false, delegate { TaskCollection.Clear(); SetSelectedTaskFunctionImplementation(function); }),
				  new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.MessageAppendAllCaps), false, delegate { SetSelectedTaskFunctionImplementation(function); }),
				  new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, delegate { }),
				};

				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageOverLoadTaskQuestion), Helper.GetTextOptionsText(TextBindingName.Task), MessageBoxButtons.OK, MessageBoxImages.Question, actions: buttons);
			}
			else SetSelectedTaskFunctionImplementation(function);
		}

		/// <summary>
		/// Adds a pending task for each task type of the function, then rebuilds notes and totals
		/// </summary>
		/// <param name="function"></param>
		private void SetSelectedTaskFunctionImplementation(DispatchTaskTypeFunctionInformation function)
		{
			// Each created task has WorkOrderId Guid.Empty, so PreSave rejects the trip until a
			// work order is chosen, and RemoveTask drops such a task outright.
			foreach (var task in function.TaskTypes)
			{
				var taskToCreate = new DispatchTaskDataModel(this)
				{
					Id = Guid.NewGuid(),
					DispatchTripId = _trip.Id,
					TripNumber = _trip.TripNumber,
					WorkOrderId = Guid.Empty,
					WorkOrderNumber = 0,
					DispatchTaskFunctionId = function.Id,
					TaskTypeId = task.Id,
					TaskType = (InternalTaskType) task.InternalTaskType,
					TaskStatus = TaskStatus.Pending,
					Commodities = new List<string>(),
					ExpectedTaskSite = (ExpectedTaskSite) task.ExpectedTaskSite
				};
				// Subscribing keeps StartingLocation current when this task's From location
				// changes.
				taskToCreate.OnFromLocationChanged += FromLocationChangedAlert;
				TaskCollection.Add(taskToCreate);
			}

			// Called with false, so only tasks without NotesSaved, such as these new ones, get
			// note text.
			SetTaskNotes(false);
			TasksView?.Refresh();
			UpdateTotals();
		}

		/// <summary>
		/// This will determine if the text has already been set(meaning something was loaded from thedatabase, or the change 
		/// is called from the UI in which we want to be able to rebuild the text
		/// </summary>
		/// <param name="fromUI"></param>
		private void SetTaskNotes(bool fromUI)
		{
			// Each part is appended only when the notes do not already contain it, so repeated
			// calls do not duplicate text. Parts go in this order: work order container type, work
			// order commodity, container, commodity.
			foreach (var tk in TaskCollection)
			{
				// During a non-UI call, a task with saved notes is skipped and later tasks are
				// still updated.
				if (tk.NotesSaved && !fromUI) continue;

				// Every part except the last ends with a newline; e.g. a ContainerDisplay of "C1"
				// is added as "C1" plus a newline once.
				var workContainer = string.IsNullOrEmpty(tk.WorkOrderContainerTypeDisplay) ? "" : tk.WorkOrderContainerTypeDisplay + Environment.NewLine;
				var workCommodity = string.IsNullOrEmpty(tk.WorkOrderCommodityTypeDisplay) ? "" : tk.WorkOrderCommodityTypeDisplay + Environment.NewLine;
				var container = string.IsNullOrEmpty(tk.ContainerDisplay) ? "" : tk.ContainerDisplay + Environment.NewLine;
				var commodity = string.IsNullOrEmpty(tk.CommoditiesDisplay) ? "" : tk.CommoditiesDisplay;

				if (!string.IsNullOrEmpty(workContainer) && !tk.Notes.Contains(workContainer)) tk.Notes += workContainer;
				if (!string.IsNullOrEmpty(workCommodity) && !tk.Notes.Contains(workCommodity)) tk.Notes += workCommodity;
				if (!string.IsNullOrEmpty(container) && !tk.Notes.Contains(container)) tk.Notes += container;
				if (!string.IsNullOrEmpty(commodity) && !tk.Notes.Contains(commodity)) tk.Notes += commodity;
			}
		}

		/// <summary>
		/// Rebuilds all task models from a loaded trip, adds missing work order tasks, fills empty
		/// locations, then selects the first task and its function.
		/// </summary>
		private void SetTripCollection(DispatchTripInformation trip)
		{
			// Clearing rather than replacing keeps TasksView bound to the same collection.
			TaskCollection.Clear();
			_trip = new DispatchTripListDataViewModel(null);
			Mapper.Map(trip, _trip);

			//initial load
			foreach (var tk in trip.Tasks.OrderBy(tk=> tk.WorkOrderNumber))
			{
				// NotesSaved true makes the later SetTaskNotes(false) keep stored notes unchanged.
				var newTask = new DispatchTaskDataModel(this) {NotesSaved = true};
				Mapper.Map(tk, newTask);
				newTask.OnFromLocationChanged += FromLocationChangedAlert;
				// The trip's yard id is copied onto every loaded task.
				newTask.RelatedYardId = trip.YardId;
				
				// Links are added one by one to the task's own collection rather than assigned.
				tk.ContainerXLinks.ForEach(cont => newTask.ContainerXLinks.Add(cont));
				
				newTask.LoadStates();
				TaskCollection.Add(newTask);
			}

			// For each work order, adds a task for each task type whose function has no loaded
			// task for that work order. For example, loaded (WO1, F1) and types of F1 and F2 add
			// only the F2 types.
			foreach (var wo in trip.WorkOrders)
				foreach (var tk in wo.TaskTypes.Where(tk => 
					!trip.Tasks.Any(t => t.WorkOrderId == wo.Id && t.DispatchTaskFunctionId == tk.DispatchTaskTypeFunctionId)).OrderBy(i=>i.Sequence))
				{
					// These tasks do not set NotesSaved, so SetTaskNotes fills their notes with
					// the work order texts.
					var taskToCreate = new DispatchTaskDataModel(null)
					{
						Id = Guid.NewGuid(),
						DispatchTripId = trip.Id,
						TripNumber = trip.TripNumber,
						WorkOrderId = wo.Id,
						WorkOrderNumber = wo.WorkOrderNumber,
						WorkOrderCommodityTypeDisplay = string.IsNullOrEmpty(wo.Commodity) ? "" : $"{Helper.GetTextOptionsText(TextBindingName.WorkOrder)} {Helper.GetTextOptionsText(TextBindingName.Commodity)}:{wo.Commodity}",
						WorkOrderContainerTypeDisplay = string.IsNullOrEmpty(wo.ContainerType) ? "" : $"{Helper.GetTextOptionsText(TextBindingName.WorkOrder)} {Helper.GetTextOptionsText(TextBindingName.ContainerType)}:{wo.ContainerType}",
						DispatchTaskFunctionId = tk.DispatchTaskTypeFunctionId,
						TaskTypeId = tk.Id,
						TaskType = (InternalTaskType)tk.InternalTaskType,
						Sequence = tk.Sequence,
						FromLocationId = Guid.Empty,
						ToLocationId = Guid.Empty,
						FromLocation = string.Empty,
						ToLocation = string.Empty,
						Notes = string.Empty,
						ExpectedTaskSite = (ExpectedTaskSite)tk.ExpectedTaskSite
					};
					taskToCreate.OnFromLocationChanged += FromLocationChangedAlert;
					TaskCollection.Add(taskToCreate);
				}

			// Notes are set before work orders load, so only the work order texts set above go
			// into them.
			SetTaskNotes(false);

			//load the config for each data point
			var taskCol = TaskCollection.OrderBy(tk => tk.Sequence).ToArray();
			// Each task with a work order loads it while being SelectedTask; the last one stays
			// selected until the next loop reselects.
			foreach (var task in TaskCollection.OrderBy(tk => tk.Sequence))if(task.WorkOrderId != Guid.Empty)
			{
				task.LoadWorkOrder(task.WorkOrderId);
				SelectedTask = task;
			}

			// Failures in the default lookups are reported through Controller.Message, leaving the
			// locations already set in place.
			try
			{
				//if the location is not set, default it from the expected task site
				for (var i = 0; i < taskCol.Length; i++)
				{
					var tk = taskCol[i];
					// SetLocation writes to SelectedTask, so each task is selected before its
					// defaults are applied.
					SelectedTask = tk;
					//set the location value
					if (tk.FromLocationId == Guid.Empty)
					{
						// The first task and any task expected at a yard start at the trip's
						// default yard location.
						if(i == 0 || tk.ExpectedTaskSite == ExpectedTaskSite.Yard)
						{
							var defaultYardLocation = DispatchHelper.GetDefaultYardLocation(trip.YardId);
							if(defaultYardLocation != null)
								SetLocation(defaultYardLocation.ConvertToType<YardLocationListInformation, YardLocationListDataViewModel>(), true, true);
						}
						else if (tk.ExpectedTaskSite == ExpectedTaskSite.Customer_Default && tk.SelectedWorkOrder !=null)
						{
							// A Customer_Default task uses its work order's customer address when
							// set, otherwise the customer's default address.
							if (tk.SelectedWorkOrder.CustomerAddressId != null)
							{
								var customerAddress = DispatchHelper.GetCustomerLocation(tk.SelectedWorkOrder.CustomerAddressId.Value);
								if(customerAddress != null)
									SetLocation(customerAddress.ConvertToType<CustomerAddressInformation, CustomerAddressDataViewModel>(), true);
							}
							else if(tk.SelectedWorkOrder != null)
							{
								var customerAddress = DispatchHelper.GetCustomerDefaultLocation(tk.SelectedWorkOrder.CustomerId);
								if(customerAddress != null)
									SetLocation(customerAddress.ConvertToType<CustomerAddressInformation, CustomerAddressDataViewModel>(), true);
							}
						}
					}

					// SetLocation for To also copies into the next task's From, so the next task
					// may already have a From id when the loop reaches it. For example, task 1's
					// To set to the yard also sets task 2's From, and task 2's From defaulting is
					// skipped.
					if (tk.ToLocationId == Guid.Empty)
					{
						//if it is the last row, it needs to contain a Yard as the expected task site
						if (i == taskCol.Length - 1) //If length is four, i=3 is the 4th entry
						{
							var defaultYardLocation = DispatchHelper.GetDefaultYardLocation(trip.YardId);
							if(defaultYardLocation != null)
								SetLocation(defaultYardLocation.ConvertToType<YardLocationListInformation, YardLocationListDataViewModel>(), false, true);
						}

						// After the last task there is no next task to read.
						if (taskCol.Length == i+1) break;
						var tkNext = taskCol[i+1];
						// The To of a task is chosen from where the next task is expected to be,
						// yard or customer default.
						if (tkNext.ExpectedTaskSite == ExpectedTaskSite.Yard)
						{
							var defaultYardLocation = DispatchHelper.GetDefaultYardLocation(trip.YardId);
							if(defaultYardLocation != null)
								SetLocation(defaultYardLocation.ConvertToType<YardLocationListInformation, YardLocationListDataViewModel>(), false, true);
						}
						else if (tkNext.ExpectedTaskSite == ExpectedTaskSite.Customer_Default && tkNext.SelectedWorkOrder !=null)
						{
							if (tkNext.SelectedWorkOrder.CustomerAddressId != null)
							{
								var customerAddress = DispatchHelper.GetCustomerLocation(tkNext.SelectedWorkOrder.CustomerAddressId.Value);
								if(customerAddress != null)
									SetLocation(customerAddress.ConvertToType<CustomerAddressInformation, CustomerAddressDataViewModel>(), false);
							}
							else if(tkNext.SelectedWorkOrder != null)
							{
								var customerAddress = DispatchHelper.GetCustomerDefaultLocation(tkNext.SelectedWorkOrder.CustomerId);
								if(customerAddress != null)
									SetLocation(customerAddress.ConvertToType<CustomerAddressInformation, CustomerAddressDataViewModel>(), false);
							}
						}
					}
				}

				//default the to location of the last task to the yard
				var lstLocationTask = TaskCollection.LastOrDefault();
				if (lstLocationTask?.ToLocationId == Guid.Empty)
				{
					SelectedTask = lstLocationTask;
					var defaultYardLocation = DispatchHelper.GetDefaultYardLocation(trip.YardId);
					if(defaultYardLocation != null)
						SetLocation(defaultYardLocation.ConvertToType<YardLocationListInformation, YardLocationListDataViewModel>(), false, true);
				}

				// Selects the first task in collection order and marks its function through
				// BackEndSetTaskFunction, which keeps its tasks from being added again.
				SelectedTask = TaskCollection.FirstOrDefault();
				if (SelectedTask != null && SelectedTask.DispatchTaskFunctionId != Guid.Empty)BackEndSetTaskFunction(SelectedTask.DispatchTaskFunctionId);

				
				// An empty property name tells WPF bindings that all properties changed,
				// refreshing totals, titles and texts together.
				NotifyChanged(string.Empty);
				TasksView?.Refresh();
			}
			catch (Exception x)
			{
				Controller.Message("Error setting Task locations:: " + x.Message);
			}
		}

		/// <summary>
		/// Writes one side of SelectedTask from a yard or customer address. A To location also
		/// becomes the From of the next active task.
		/// </summary>
		private void SetLocation(object location, bool isFrom, bool isYard = false)
		{
			if(SelectedTask == null) return;

			var id = Guid.Empty;
			var locationDisplay = string.Empty;
			var state = string.Empty;
			decimal latitude = 0;
			decimal longitude = 0;

			if (isYard)
			{
				// An argument of the wrong type leaves the task unchanged.
				if(!(location is YardLocationListDataViewModel yard))return;

				id = yard.Id;
				locationDisplay = MapHelper.ConvertAddressForBingWayPoint(yard.ConvertToType<YardLocationListDataViewModel, MapAddressDataModel>());
				state = yard.State;
				latitude = yard.Latitude;
				longitude = yard.Longitude;
			}
			else
			{
				if(!(location is CustomerAddressDataViewModel cust))return;

				// Uses the address Id when it has a non-empty value, otherwise the CustomerId; an
				// address with Id Guid.Empty gives the customer id.
				id = cust.Id.HasValue && cust.Id.Value != Guid.Empty ? cust.Id.Value : cust.CustomerId;
				locationDisplay = MapHelper.ConvertAddressForBingWayPoint(cust.ConvertToType<CustomerAddressDataViewModel, MapAddressDataModel>());
				state = cust.State;
				latitude = cust.Latitude;
				longitude = cust.Longitude;
			}
			// The next task is the following active task by Sequence. If SelectedTask is not
			// found, IndexOf returns -1, so the lookup uses index 0.
			var orderedTasks = TaskCollection.Where(tk => tk == SelectedTask || tk.TaskStatus != TaskStatus.Completed).OrderBy(tk => tk.Sequence).ToList();
			var nextTask = orderedTasks.ElementAtOrDefault(orderedTasks.IndexOf(SelectedTask) + 1);

			if (isFrom)
			{
				SelectedTask.FromLocationId = id;
				SelectedTask.FromLocation = locationDisplay;
				SelectedTask.FromYardLocation = isYard ? locationDisplay : "";
				SelectedTask.FromCustomerLocation = !isYard ? locationDisplay : "";
				SelectedTask.StartingLatitude = latitude;
				SelectedTask.StartingLongitude = longitude;
				// The state is set only when its text matches an enum value name ignoring case;
				// otherwise the old state stays.
				var stateMatch = StateList.Where(i => string.Equals(i.ToString(), state, StringComparison.InvariantCultureIgnoreCase)).ToList();
				if (stateMatch.Any()) SelectedTask.StartingState = stateMatch.First();
			}
			else
			{
				SelectedTask.ToLocationId = id;
				SelectedTask.ToLocation = locationDisplay;
				SelectedTask.ToYardLocation = isYard ? locationDisplay : "";
				SelectedTask.ToCustomerLocation = !isYard ? locationDisplay : "";
				SelectedTask.EndingLatitude = latitude;
				SelectedTask.EndingLongitude = longitude;
				var stateMatch = StateList.Where(i => string.Equals(i.ToString(), state, StringComparison.InvariantCultureIgnoreCase)).ToList();
				if (stateMatch.Any()) SelectedTask.EndingState = stateMatch.First();

				// The next task gets the id, texts and coordinates but not a StartingState.
				if (nextTask != null)
				{
					nextTask.FromLocationId = id;
					nextTask.FromLocation = locationDisplay;
					nextTask.FromYardLocation = isYard ? locationDisplay : "";
					nextTask.FromCustomerLocation = !isYard ? locationDisplay : "";
					nextTask.StartingLatitude = latitude;
					nextTask.StartingLongitude = longitude;
				}
			}
		}

		/// <summary>
		/// Adds links for selected containers not yet on the task, adding a commodity entry for
		/// each added container that has one.
		/// </summary>
		private void SetContainerXLinks(LookupDispatchContainerViewModel viewModel, DispatchTaskDataModel tsk = null, bool recursiveCall = false)
		{
			if(tsk != null)SelectedTask = tsk;
			// Containers whose id is already linked are skipped, so reapplying the same selection
			// adds nothing.
			foreach (var container in viewModel.SelectedContainerCollection.Where(cont => !SelectedTask.ContainerXLinks.Select(tk => tk.ContainerId).Contains(cont.Id)))
			{
				SelectedTask.ContainerXLinks.Add(new DispatchTaskContainerXLinkInformation
				{
					Id = Guid.NewGuid(),
					ContainerId = container.Id,
					DispatchTaskId = SelectedTask.Id,
					Container = container.Description
				});
				if(container.Commodity != null) SelectedTask.Commodities.Add(container.Commodity);
			}

			if (!recursiveCall)
			{
				//if this is a pickup and the next task is a dropoff, the destination is the same, so the container identifiers are the same
				var currType = SelectedTask.TaskType;
				var currSequence = SelectedTask.Sequence;
				// The next task is found by Sequence + 1 across the whole collection, Completed
				// tasks included.
				var nextTask = TaskCollection.FirstOrDefault(tk => tk.Sequence == currSequence + 1);
				// A pickup followed by a dropoff passes the same containers to the dropoff;
				// recursiveCall stops the chain after one step and leaves SelectedTask on the
				// dropoff.
				if(nextTask != null && currType == InternalTaskType.Pickup_container && nextTask.TaskType == InternalTaskType.Dropoff_container)SetContainerXLinks(viewModel, nextTask, true);
			}

			NotifyChanged(nameof(CommoditiesDisplay));
			// With true every task's notes get any missing parts, including tasks whose notes were
			// saved.
			SetTaskNotes(true);
		}

		/// <summary>
		/// Keeps the first entry per Id and sorts by Description before mapping into view models.
		/// </summary>
		private void SetContainerTypeCollection(IEnumerable<ContainerTypeInformation> containerTypeCollection)
		{
			DispatchContainerTypes.Clear();
			foreach (var cont in containerTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
			{
				var containerDataModel = new ContainerTypeDataViewModel();
				Mapper.Map(cont, containerDataModel);
				DispatchContainerTypes.Add(containerDataModel);
			}
		}
		/// <summary>
		/// Keeps the first entry per Id and sorts by Name.
		/// </summary>
		private void SetTaskFunctionCollection(IEnumerable<DispatchTaskTypeFunctionInformation> taskFunctionCollection)
		{
			TaskFunctionCollection.Clear();
			foreach (var taskFunc in taskFunctionCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Name))
			{
				var dataModel = new TaskFunctionDataViewModel();
				Mapper.Map(taskFunc, dataModel);
				TaskFunctionCollection.Add(dataModel);
			}
		}

		/// <summary>
		/// An id not in TaskFunctionCollection sets SelectedTaskFunction to null.
		/// </summary>
		private void BackEndSetTaskFunction(Guid id)
		{
			_skipload = true;
			SelectedTaskFunction = TaskFunctionCollection.FirstOrDefault(func => func.Id == id);
			_skipload = false;
		}
		#endregion

		#region Service Calls

		/// <summary>
		/// A response that is null or of another type is replaced by one from PopulateNullResponse,
		/// so callers can read Success without a null check.
		/// </summary>
		private static GetTaskFunctionResponse GetTaskFunction(GetTaskFunctionRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service =>
				service.GetTaskFunction(request)) as GetTaskFunctionResponse;

			if(response == null) response = ServiceHelper.PopulateNullResponse<GetTaskFunctionResponse>();

			return response;
		}

		private static GetTripForEditResponse GetTripForEdit(GetTripForEditRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service =>
				service.GetTripForEdit(request)) as GetTripForEditResponse;

			if (response == null) response = ServiceHelper.PopulateNullResponse<GetTripForEditResponse>();

			return response;
		}

		private static GetTaskFunctionListResponse GetTaskFunctionList(GetTaskFunctionListRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service =>
				service.GetTaskFunctionList(request)) as GetTaskFunctionListResponse;

			if(response == null) response = ServiceHelper.PopulateNullResponse<GetTaskFunctionListResponse>();

			return response;
		}

		private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service =>
				service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse;

			if(response == null) response = ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();

			return response;
		}

		/// <summary>
		/// Swaps the task with its neighbour in the requested direction among active tasks.
		/// </summary>
		private void MoveTaskCmd(bool directionIsDown, object arg)
		{
			if(!(arg is DispatchTaskDataModel selTask))return;
			
			// Relies on active Sequence values running 1..n, which ReorderTaskCollection keeps
			// after removal.
			var tasks = TaskCollection.Where(x => x.TaskStatus != TaskStatus.Completed).OrderBy(y => y.Sequence).ToList();
			if (!tasks.Any()) return;

			//Can't promote sequence to zero
			if (selTask.Sequence <= 1 && !directionIsDown) return;

			//Do nothing if your at the end of the road.
			if (tasks.Count == selTask.Sequence && directionIsDown) return;

			var wantedSequence = directionIsDown ? selTask.Sequence + 1 : selTask.Sequence - 1;

			// Index wantedSequence - 1 is the neighbour: moving task 2 down reads tasks[2], which
			// has Sequence 3 and becomes 2 while the moved task becomes 3.
			var selectedTaskInCollection = TaskCollection.FirstOrDefault(x => x.Id == tasks[wantedSequence - 1].Id);
			if (selectedTaskInCollection == null) return;
			selectedTaskInCollection.Sequence = selTask.Sequence;
			selTask.Sequence = wantedSequence;

			TasksView?.Refresh();
			NotifyChanged(nameof(StartingLocation));
			UpdateTotals();
		}

		/// <summary>
		/// Raises change notifications for the three counts, the total and the commodity summary,
		/// whose getters compute from TaskCollection.
		/// </summary>
		internal void UpdateTotals()
		{
			NotifyChanged(nameof(TotalTasks));
			NotifyChanged(nameof(TotalPickups));
			NotifyChanged(nameof(TotalDropOffs));
			NotifyChanged(nameof(TotalTruckMovements));
			NotifyChanged(nameof(CommoditiesDisplay));
		}

		/// <summary>
		/// Adds a truck movement under the selected function and selects it.
		/// </summary>
		private void AddTask()
		{
			if (SelectedTaskFunction == null)
			{
				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageTaskTypeMissingFunction), ApplicationStatus.Warning, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
				return;
			}

			// The function's first task type supplies TaskTypeId; with none it stays Guid.Empty
			// and PreSave will reject it.
			var taskType = SelectedTaskFunction.TaskTypes.FirstOrDefault();
			var newTask = new DispatchTaskDataModel(this)
			{
				Id = Guid.NewGuid(),
				DispatchTripId = _trip.Id,
				TripNumber = _trip.TripNumber,
				WorkOrderId = Guid.Empty,
				WorkOrderNumber = 0,
				DispatchTaskFunctionId = SelectedTaskFunction.Id,
				TaskTypeId = taskType?.Id ?? Guid.Empty,
				TaskType = InternalTaskType.TruckMovement,
				TaskStatus = TaskStatus.Pending,
				Commodities = new List<string>(),
				RelatedYardId = _trip.YardId,
				Sequence = TasksView.Cast<DispatchTaskDataModel>().Count() + 1,
			};

			newTask.OnFromLocationChanged += FromLocationChangedAlert;
			TaskCollection.Add(newTask);
			SetTaskNotes(true);
			TasksView?.Refresh();
			UpdateTotals();
			// The new task is looked up in the refreshed view before being selected.
			SelectedTask = TasksView.Cast<DispatchTaskDataModel>().FirstOrDefault(x => x.Id == newTask.Id);
		}

		/// <summary>
		/// Checks run over TaskCollection, Completed tasks included, in this order: any tasks, work
		/// order, task type, From, To. Only the first failing check is shown, naming the first
		/// failing task's type.
		/// </summary>
		public bool PreSave(bool isPublic = false)
		{
			//check if any tasks exist.
			if (!TaskCollection.Any())
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.BadViewWorkOrderRequireTask), "", MessageBoxButtons.OK, MessageBoxImages.Error);
				return false;
			}

			var taskAppend = ": " + Helper.GetTextOptionsText(TextBindingName.Task) + " ";

			var wOTasks = TaskCollection.Where(tk => tk.WorkOrderId == Guid.Empty).ToList();
			var ttTasks = TaskCollection.Where(tk => tk.TaskTypeId == Guid.Empty).ToList(); ;
			var fromTasks = TaskCollection.Where(tk => tk.FromLocationId == Guid.Empty).ToList(); ;
			var toTasks = TaskCollection.Where(tk => tk.ToLocationId == Guid.Empty).ToList(); ;
			
			if (wOTasks.Any())
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ValidationMissingWorkOrder) + taskAppend + wOTasks.First().TaskType, "", MessageBoxButtons.OK, MessageBoxImages.Error);
				return false;
			}
			if (ttTasks.Any())
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ValidationTaskType) + taskAppend + ttTasks.First().TaskType, "", MessageBoxButtons.OK, MessageBoxImages.Error);
				return false;
			}
			if (fromTasks.Any())
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ValidationFromLocation) + taskAppend + fromTasks.First().TaskType, "", MessageBoxButtons.OK, MessageBoxImages.Error);
				return false;
			}
			if (toTasks.Any())
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ValidationToLocation) + taskAppend + toTasks.First().TaskType, "", MessageBoxButtons.OK, MessageBoxImages.Error);
				return false;
			}
			
			var containers =  new List<Guid>();
			
			// Container ids from all tasks are pooled, so a container linked to any task satisfies
			// any work order.
			foreach (var tks in TaskCollection.Select(tk=>tk.ContainerXLinks)) containers.AddRange(tks.Select(link=>link.ContainerId));

			// Finds work orders that name a container that no task links.
			var woIssue = TaskCollection.Select(tk => tk.SelectedWorkOrder)
				.Where(wo => wo.ContainerId != null && containers.All(cont => cont != wo.ContainerId.Value)).ToList();

			// When not public the user may save anyway; false is returned at once because the save
			// happens in the dialog callback.
			if (woIssue.Any() && !isPublic)
			{
				var containerAppend = ": " + Helper.GetTextOptionsText(TextBindingName.Container) + " ";
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.ValidationContainerTask) + containerAppend + woIssue[0].ContainerDescription, "", MessageBoxButtons.YesNo,
					MessageBoxImages.Warning, r => { if (r.ModelMessageBox.Result == MessageBoxResults.Yes) Save(false); });
				return false;
			}
			return Save(isPublic);
		}

		/// <summary>
		/// Both saves run whatever the other returns, and a non-public save closes the view even
		/// when one failed.
		/// </summary>
		private bool Save(bool isPublic)
		{
			var taskSuccess = SaveTasks();
			var tripSuccess = UpdateWorkOrders();

			if (!isPublic)Controller.CloseViewForModel(this);

			return taskSuccess && tripSuccess;
		}

		/// <summary>
		/// Sends every task, Completed ones included, so removed tasks reach the service with their
		/// status.
		/// </summary>
		private bool SaveTasks()
		{
			var taskList = new List<DispatchTaskInformation>();
			foreach (var task in TaskCollection)
			{
				var taskInfo = task.ConvertToType<DispatchTaskDataModel, DispatchTaskInformation>();
				// The links are copied into a new list on the contract object.
				taskInfo.ContainerXLinks = task.ContainerXLinks.ToList();
				taskList.Add(taskInfo);
			}

			var response = SaveImplementation(new SaveTasksRequest {Tasks = taskList, UserId = FenlaRaPrincipal.CurrentUserId});

			if (response.Success)
			{
				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.MessageSaveCompleted));
				return true;
			}

			MessageBoxHelper.ShowError(response.FailureInformation);
			return false;
		}

		private static SaveTasksResponse SaveImplementation(SaveTasksRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTasks(request)) as SaveTasksResponse;

			if (response == null) response = ServiceHelper.PopulateNullResponse<SaveTasksResponse>();

			return response;
		}

		/// <summary>
		/// Sends one work order and trip pair per task, so a work order shared by several tasks
		/// appears more than once.
		/// </summary>
		private bool UpdateWorkOrders()
		{
			// The work order ids are what the session is processed for.
			var taskList = TaskCollection.Select(tk => tk.WorkOrderId).ToList();
			var response = DispatchHelper.UpdateWorkOrderTripInfo(TaskCollection.Select(tk => new WorkOrderTripQuickInformation { Id = tk.WorkOrderId, TripId = tk.DispatchTripId }).ToList(), SessionHelper.ProcessSession(CurrentSession, taskList, this), true);

			if (!response.Success)
			{
				MessageBoxHelper.ShowError(response.FailureInformation);
				return false;
			}

			return true;
		}

		private void LockTrip(Guid tId)
		{
			LockServices.LockTrip(tId);
		}

		/// <summary>
		/// Unlocks the trip first, then clears the session for its item ids; CurrentSession is
		/// read, so it must be set.
		/// </summary>
		private void OnClose(Guid tid)
		{
			UnlockTrip(tid);

			// Sets session to finished and removes records from SessionItem and LockRecord
			var request = new SaveTripRequest
			{
				CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this)
			};
			SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId, false);
		}

		private void UnlockTrip(Guid tId)
		{
			LockServices.UnlockTrip(tId, true);
		}

        /// <summary>
        /// The trip number is appended once _trip is loaded; NotifyChanged with an empty name in
        /// SetTripCollection refreshes it.
        /// </summary>
        public string ViewTitle => $"{Helper.GetTextOptionsText(TextBindingName.View)}: {Helper.GetTextOptionsText(TextBindingName.Trip)}" + (_trip != null ? $" # {_trip.TripNumber}" : "");
        public string TaskDisplay => Helper.GetTextOptionsText(TextBindingName.Task);
	    public string ToDisplay => Helper.GetTextOptionsText(TextBindingName.To);
		public string StartingLocationDisplay => Helper.GetTextOptionsText(TextBindingName.StartingLocation);
		public string WorkOrderDisplay => Helper.GetTextOptionsText(TextBindingName.WorkOrder);
		public string DeliverDisplay => Helper.GetTextOptionsText(TextBindingName.DropOff);
		public string PickupDisplay => Helper.GetTextOptionsText(TextBindingName.Pickup);
		public string ContainerDisplay => Helper.GetTextOptionsText(TextBindingName.Container);
		public string TypeDisplay => Helper.GetTextOptionsText(TextBindingName.Type);
		public string MoveFromDisplay => Helper.GetTextOptionsText(TextBindingName.MoveFrom);
		public string MoveToDisplay => Helper.GetTextOptionsText(TextBindingName.MoveTo);
		public string StatusDisplay => Helper.GetTextOptionsText(TextBindingName.Status);
		public string TaskNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Task) + " #";
		public string SequenceDisplay => Helper.GetTextOptionsText(TextBindingName.Sequence);
		public string YardDisplay => Helper.GetTextOptionsText(TextBindingName.Yard);
		public string CustomerDisplay => Helper.GetTextOptionsText(TextBindingName.Customer);
		public string YardLocationDisplay => Helper.GetTextOptionsText(TextBindingName.YardLocation);
		public string AgreementDisplay => Helper.GetTextOptionsText(TextBindingName.Agreement);
		public string CommodityDisplay => Helper.GetTextOptionsText(TextBindingName.Commodity);
		public string GeneralDisplay => Helper.GetTextOptionsText(TextBindingName.General);
		public string TaskTypeDisplay => Helper.GetTextOptionsText(TextBindingName.TaskType);
		public string AddNewTaskTypeDisplay => Helper.GetTextOptionsText(TextBindingName.AddNewTaskType);
		/// <summary>
		/// Like ViewTitle, shows the trip number only after the trip has loaded.
		/// </summary>
		public string TripNumberDisplay => Helper.GetTextOptionsText(TextBindingName.Trip) + (_trip != null ? $" # {_trip.TripNumber}" : "");
		public string NotesDisplay => Helper.GetTextOptionsText(TextBindingName.Notes);
		public string TotalTaskDisplay => Helper.GetTextOptionsText(TextBindingName.TotalTasks);
		public string NumPickupsDisplay => Helper.GetTextOptionsText(TextBindingName.NumberPickups);
		public string NumDropOffsDisplay => Helper.GetTextOptionsText(TextBindingName.NumberDropOffs);
		public string NumTruckMovementDisplay => Helper.GetTextOptionsText(TextBindingName.NumberTruckMovements);
        public string SummaryDisplay => Helper.GetTextOptionsText(TextBindingName.Summary);
		public string RouteDisplay => Helper.GetTextOptionsText(TextBindingName.Route);
		public string TruckDisplay => Helper.GetTextOptionsText(TextBindingName.Truck);
		public string MileageDisplay => Helper.GetTextOptionsText(TextBindingName.Mileage);
		public string StateDisplay => Helper.GetTextOptionsText(TextBindingName.State);
		public string StartDisplay => Helper.GetTextOptionsText(TextBindingName.MessageDispatchTaskTaskStart);
		public string EndDisplay => Helper.GetTextOptionsText(TextBindingName.MessageDispatchTaskTaskEnd);
		#endregion
	}
}
