/*
 * Backs an editor for one dispatch task function, a named record with a description and an ordered
 * list of task type rows. The constructor hooks the row collection's change event before loading,
 * so every row that is added or removed recomputes the derived counts and renumbers Sequence to
 * match its position. This covers rows from the server response, the add command and a row's own
 * remove command. A non-empty id fetches the record through the back-office service and maps it
 * in, while an empty id fills defaults for a new record. Save maps the view model and its rows
 * onto contract objects, sends them, and closes the view only when the service reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{

    /// <summary>
    /// Rows keep a reference back to this instance and call UpdateTotals when their type changes,
    /// so the counts here stay in step with edits made inside a row.
    /// </summary>
    public class EditTaskFunctionViewModel : ViewModel, IViewModelExtended
    {
        private string _description;
        private string _name;
        private bool _userCreated;
        /// <summary>
        /// Created up front so the constructor can subscribe to its CollectionChanged before
        /// LoadData adds any rows.
        /// </summary>
        private ObservableCollection<TaskTypeDataViewModel> _taskTypes = new ObservableCollection<TaskTypeDataViewModel>();
        /// <summary>
        /// The two flags are kept as complements by both property setters; both start false here
        /// and become consistent once LoadDefaults or LoadData assigns one of them through its
        /// property.
        /// </summary>
        private bool _isActive = false;
        private bool _isDisabled = false;
        
        public EditTaskFunctionViewModel(Guid id)
        {
            // Subscribed before LoadData so rows added while loading also trigger totals and
            // renumbering.
            TaskTypes.CollectionChanged += OnCollectionChanged;

            // With a non-empty id the load finishes later through AsyncWorker; with Guid.Empty the
            // defaults are set at once, before the actions below exist.
            LoadData(id);

            // Save runs SaveData, which leaves the view open when the service reports a failure.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CmdSave),
                           false,
                           a => SaveData(),
                           null,
                           "",
                           "",
                           "",
                           0,
                           false,
                           false,
                           ViewActionSignificance.Normal,
                           null,
                           "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CmdCancel),
                           false,
                           a => this.Cancel(null),
                           null,
                           "",
                           "",
                           "",
                           0,
                           false,
                           false,
                           ViewActionSignificance.Normal,
                           null,
                           "CODE.Framework-Icon-ClosePane"));

            // Exposed as its own property instead of being added to Actions; it appends a row
            // through AddTask.
            AddTaskTypeCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.TaskTypeAdd),
                                            false,
                                            a => AddTask());
        }

        /// <summary>
        /// This and the other label properties look up localized text by key on every read and hold
        /// no state.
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
                return Helper.GetTextOptionsText(TextBindingName.DispatchTaskFunctionAdminTitle);
            }
        }

        public string GeneralDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.CmdGeneral);
            }
        }

        public string FunctionDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TaskFunction);
            }
        }

        public string DisclaimerDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.DispatchTaskFunctionDisclaimer);
            }
        }

        public string NameDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Name);
            }
        }

        public string DescriptionDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Description);
            }
        }

        public string IsDisabledDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.IsDisabled);
            }
        }

        public string LastModifiedDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LastModified);
            }
        }

        public string CreatedByDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.CreatedBy);
            }
        }

        public string LastModifiedByDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.LastModifiedBy);
            }
        }

        public string TotalTaskDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TotalTasks);
            }
        }

        public string NumPickupsDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TotalPickups);
            }
        }

        public string NumDropOffsDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TotalDropOffs);
            }
        }

        public string NumTruckMovementDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TotalTruckMovements);
            }
        }

        public string HasMultipleContainerDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.HasMultipleContainers);
            }
        }

        public string SelectTypeDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.SelectTask);
            }
        }

        public string SequenceDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Sequence);
            }
        }

        public string SummaryDisplay
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.Summary);
            }
        }

        public ViewAction AddTaskTypeCmd { get; set; }

        public Guid Id { get; set; }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        /// <summary>
        /// The setter raises a change only for IsEditable, which combines this value with IsActive.
        /// </summary>
        public bool UserCreated
        {
            get
            {
                return _userCreated;
            }

            set
            {
                _userCreated = value;
                NotifyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Rebuilt from the ExpectedTaskSite enum on every read.
        /// </summary>
        public List<EnumsForBinding<ExpectedTaskSite>> ExpectedTaskSiteList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<ExpectedTaskSite>();
            }
        }

        public DateTime LastModified { get; set; }

        public ObservableCollection<TaskTypeDataViewModel> TaskTypes
        {
            get
            {
                return _taskTypes;
            }

            // Assigning a new collection replaces the field only: no change is raised, and the
            // CollectionChanged handler stays attached to the previous collection.
            set
            {
                _taskTypes = value;
            }
        }

        public DateTime DateCreated { get; set; }
        public Guid CreatedByUserId { get; set; }

        public string CreatedBy { get; set; }

        public string LastModifiedBy { get; set; }
        public Guid LastModifiedUserId { get; set; }

        public bool IsActive
        {
            get
            {
                return _isActive;
            }

            // Updates both flags; only this setter raises InactiveVisible and IsEditable, which is
            // why LoadData reassigns IsActive after mapping.
            set
            {
                _isActive = value;
                _isDisabled = !value;

                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
                NotifyChanged("IsEditable");
            }
        }

        /// <summary>
        /// True only when the record is both active and UserCreated; a new record from LoadDefaults
        /// qualifies because UserCreated is set true and IsDisabled false.
        /// </summary>
        public bool IsEditable
        {
            get
            {
                return IsActive && UserCreated;
            }
        }

        /// <summary>
        /// Visible when the record is inactive and Collapsed when it is active.
        /// </summary>
        public Visibility InactiveVisible
        {
            get
            {
                return IsActive ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool IsDisabled
        {
            get
            {
                return _isDisabled;
            }

            // Raises only IsDisabled, so values that depend on IsActive refresh through the
            // IsActive setter or a NotifyChanged(string.Empty) call.
            set
            {
                _isDisabled = value;
                _isActive = !value;

                NotifyChanged("IsDisabled");
            }
        }

        public bool IsCancel { get; set; }
        /// <summary>
        /// The counts below are computed from TaskTypes on every read and pushed to the view by
        /// UpdateTotals.
        /// </summary>
        public int TotalTasks
        {
            get
            {
                return TaskTypes.Count;
            }
        }

        public int TotalPickups
        {
            get
            {
                return
                    TaskTypes.Count(
                        type => type.InternalTaskType == InternalTaskType.Pickup_container);
            }
        }

        public int TotalDropOffs
        {
            get
            {
                return
                   TaskTypes.Count(
                        type => type.InternalTaskType == InternalTaskType.Dropoff_container);
            }
        }

        /// <summary>
        /// Counts every row whose type is neither pickup nor drop-off. For rows Pickup, Dropoff and
        /// one other type, the counts are 3 tasks, 1 pickup, 1 drop-off and 1 truck movement.
        /// </summary>
        public int TotalTruckMovements
        {
            get
            {
                return
                   TaskTypes.Count(
                        type => type.InternalTaskType != InternalTaskType.Pickup_container
                                && type.InternalTaskType != InternalTaskType.Dropoff_container );
            }
        }

        /// <summary>
        /// Returns the Yes text when at least one row has IsMultipleContainer set; that flag is a
        /// plain auto-property on the row, so toggling it updates this value only at the next
        /// UpdateTotals call.
        /// </summary>
        public string HasMultipleContainer
        {
            get
            {
                return TaskTypes.Any(type => type.IsMultipleContainer)
                           ? Helper.GetTextOptionsText(TextBindingName.Yes)
                           : Helper.GetTextOptionsText(TextBindingName.No);
            }
        }

        /// <summary>
        /// Runs for every add, remove, move or replace on TaskTypes: it refreshes the totals and
        /// then sets each row to its 1-based position. Removing the middle row of sequences 1, 2, 3
        /// leaves 1, 3, which this turns into 1, 2.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            TaskTypes = TaskTypes;

            UpdateTotals();

            if (TaskTypes.Any()==false)
            {
                return;
            }

            foreach (TaskTypeDataViewModel task in TaskTypes)
            {
                task.Sequence = TaskTypes.IndexOf(task) + 1;
            }
        }

        /// <summary>
        /// Internal so rows can call it when their type changes; it only raises change
        /// notifications and computes nothing itself.
        /// </summary>
        internal void UpdateTotals()
        {
            NotifyChanged("TotalTasks");
            NotifyChanged("TotalPickups");
            NotifyChanged("TotalDropOffs");
            NotifyChanged("TotalTruckMovements");
            NotifyChanged("HasMultipleContainer");
        }

        /// <summary>
        /// Sequence is the last row's value plus one, or 1 for an empty list, but the Add fires
        /// OnCollectionChanged, which renumbers by position anyway. The new row carries this
        /// function's Id, which links it to the record being edited.
        /// </summary>
        private void AddTask()
        {
            var lastTask = TaskTypes.LastOrDefault();
            TaskTypes.Add(new TaskTypeDataViewModel(this)
                              {
                                  DispatchTaskTypeFunctionId = Id,
                                  Sequence = lastTask == null ? 1 : lastTask.Sequence + 1
                              });
        }

        #region Load

        /// <summary>
        /// Used for a new record: a fresh Id, with the current user as both creator and last
        /// modifier.
        /// </summary>
        private void LoadDefaults()
        {
            Id = Guid.NewGuid();
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            LastModifiedUserId = FenlaRaPrincipal.CurrentUserId;
            Description = string.Empty;
            Name = string.Empty;
            UserCreated = true;
            LastModified = DateTime.Now;
            // Through the IsDisabled setter this also sets the active flag to true, but only
            // IsDisabled is notified.
            IsDisabled = false;

            // An empty property name tells bindings that all properties changed, which also covers
            // IsActive, IsEditable and InactiveVisible.
            NotifyChanged(string.Empty);
        }

        private void LoadData(Guid id)
        {
            // Guid.Empty means a new record; any other id loads the stored one.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetTaskFunction(new GetTaskFunctionRequest
                                                  {
                                                      TaskFunctionId = id
                                                  }),
                                           response =>
                                           {
                                               if (response.Success)
                                               {
                                                   // Copies the response's values onto this instance;
                                                   // the next line reassigns IsActive from IsDisabled
                                                   // so the notifications that depend on IsActive fire.
                                                   Mapper.Map(response.TaskFunction, this);
                                                    IsActive = !IsDisabled;
                                                  
                                                   // Each Add fires OnCollectionChanged, so totals
                                                   // refresh and each Sequence is rewritten to the
                                                   // row's position in the response, replacing the
                                                   // mapped value.
                                                   foreach (DispatchTaskTypeInformation task in response.TaskFunction.TaskTypes)
                                                   {
                                                       var taskType = new TaskTypeDataViewModel(this);
                                                       Mapper.Map(task, taskType);
                                                       TaskTypes.Add(taskType);
                                                   }

                                                   NotifyChanged(string.Empty);
                                               }
                                               else
                                               {
                                                   // On failure the fields stay unset and an error box
                                                   // shows the service's failure text.
                                                   MessageBoxHelper.ShowError(response.FailureInformation);
                                               }
                                           },
                                           this);
            }
            else
            {
                LoadDefaults();
            }
        }

        private static GetTaskFunctionResponse GetTaskFunction(GetTaskFunctionRequest request)
        {
            // The as cast gives null both for a null reply and for a reply of another type; either
            // case is replaced below before the callback reads Success.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.GetTaskFunction(request), false) as
                GetTaskFunctionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTaskFunctionResponse>();
            }

            return response;
        }

        #endregion

        #region Save

        /// <summary>
        /// Rows are mapped in collection order, and after renumbering their Sequence values match
        /// those positions.
        /// </summary>
        private void SaveData()
        {
            var taskFunction = new DispatchTaskTypeFunctionInformation();

            Mapper.Map(this, taskFunction);

            foreach (TaskTypeDataViewModel taskType in TaskTypes)
            {
                var type = new DispatchTaskTypeInformation();
                Mapper.Map(taskType, type);
                taskFunction.TaskTypes.Add(type);
            }

            AsyncWorker.Execute(() => SaveTaskFunction(new SaveTaskFunctionRequest
                                               {
                                                   TaskFunction = taskFunction
                                               }),
                                       response =>
                                       {
                                           if (response.Success)
                                           {
                                               // The view closes only on success; on failure it
                                               // stays open with the user's edits in place.
                                               Controller.CloseViewForModel(this);
                                           }
                                           else
                                           {
                                               MessageBoxHelper.ShowError(response.FailureInformation);
                                           }
                                       },
                                       this);
        }

        private static SaveTaskFunctionResponse SaveTaskFunction(SaveTaskFunctionRequest request)
        {
            // A null result from the call or the cast is replaced below, as in GetTaskFunction.
            var response =
                new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTaskFunction(request), false) as
                SaveTaskFunctionResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTaskFunctionResponse>();
            }

            return response;
        }

        #endregion
    }
}
