/*
 * Holds one dispatch trip's editable state for a WPF view and raises change notifications so
 * bindings refresh. A new instance starts as an open, approved trip with a fresh id, the current
 * yard and user, and empty task and work-order collections. Begin and end moments are entered as
 * separate day and time parts and recombined into read-only BeginDate and EndDate. Assigning a
 * status closes status editing and resets the offered status list, and edits to Tasks re-raise
 * Tasks and refresh the actions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class DispatchTripDataViewModel : CODE.Framework.Wpf.Mvvm.ViewModel
    {
        public DispatchTripDataViewModel()
        {
            Id = Guid.NewGuid();
            YardId = YardOptions.YardId;
            DriverId = Guid.Empty;
            TruckId = Guid.Empty;
            CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            CreatedBy = string.Empty;
            TripNumber = 0;
            TripStatus = TripStatus.Open;
            DateCreated = DateTime.Now;
            IsCompleted = false;
            Sequence = 0;
            Tasks = new ObservableCollection<DispatchTaskDataModel>();
            WorkOrders = new ObservableCollection<WorkOrderForTripListDataViewModel>();
            RouteId = null;
            Approved = true;

            // The offered statuses start as the full list. The handlers are attached to these
            // collection instances, so collections later assigned through the Tasks or WorkOrders
            // setters are not observed.
            CurrentStatusList = StatusList;

            Tasks.CollectionChanged += OnCollectionChangedTasks;
            WorkOrders.CollectionChanged += OnCollectionChangedWos;
        }

        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public Guid? DriverId { get; set; }
        public Guid? TruckId { get; set; }
        public Guid? RouteId { get; set; }
        public Guid CreatedByUserId { get; set; }
        public string Route { get; set; }
        public string CreatedBy { get; set; }

        /// <summary>
        /// Null unless both parts are set. The date comes from EndDay and the clock time from
        /// EndTime, whose own date is ignored and whose milliseconds are dropped; a time of
        /// 14:05:30.750 on the chosen day gives that day at 14:05:30.
        /// </summary>
        public DateTime? EndDate
        {
            get
            {
                if (!EndTime.HasValue || !EndDay.HasValue) return null;
                var day = EndDay.Value;
                var timeSpan = EndTime.Value.TimeOfDay;
                return new DateTime(day.Year, day.Month, day.Day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
        }

        private DateTime? _endDay;
        public DateTime? EndDay
        {
            get { return _endDay; }
            set
            {
                _endDay = value;
                // A null day returns here without raising EndDate.
                if (_endDay == null) return;
                var day = _endDay.Value;
                // A missing time is seeded with the chosen day and the current clock time to the
                // second. That assignment goes through the EndTime setter, which also raises
                // EndTime and EndDate.
                if (EndTime == null)
                {
                    EndTime = new DateTime(day.Year, day.Month, day.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);
                }
                NotifyChanged("EndDate");
            }
        }
        private DateTime? _endTime;
        public DateTime? EndTime
        {
            get { return _endTime; }
            set
            {
                _endTime = value;
                // A null time returns before any notification, so bound views keep showing the
                // previous time and EndDate.
                if (_endTime == null) return;
                NotifyChanged("EndTime");
                NotifyChanged("EndDate");
            }
        }

        /// <summary>
        /// Combined the same way as EndDate: the date from BeginDay, and hours, minutes and seconds
        /// from BeginTime.
        /// </summary>
        public DateTime? BeginDate
        {
            get
            {
                if (!BeginTime.HasValue || !BeginDay.HasValue) return null;
                var day = BeginDay.Value;
                var timeSpan = BeginTime.Value.TimeOfDay;
                return new DateTime(day.Year, day.Month, day.Day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            }
        }
        private DateTime? _beginDay;
        public DateTime? BeginDay
        {
            get { return _beginDay; }
            set
            {
                _beginDay = value;
                if (_beginDay == null) return;
                var day = _beginDay.Value;
                // As with the end day, a missing time is filled from the current clock, and the
                // BeginTime setter raises its own notifications.
                if (BeginTime == null)
                {
                    BeginTime = new DateTime(day.Year, day.Month, day.Day, DateTime.Now.TimeOfDay.Hours, DateTime.Now.TimeOfDay.Minutes, DateTime.Now.TimeOfDay.Seconds);
                }

                NotifyChanged("BeginDate");
            }
        }
        private DateTime? _beginTime;
        public DateTime? BeginTime
        {
            get { return _beginTime; }
            set
            {
                _beginTime = value;
                if (_beginTime == null) return;
                NotifyChanged("BeginTime");
                NotifyChanged("BeginDate");
            }
        }

        public long TripNumber { get; set; }
        /// <summary>
        /// A plain field, so it raises no change notifications.
        /// </summary>
        public TripStatus LoadedStatus;
        private TripStatus _tripStatus;
        public TripStatus TripStatus 
        {
            get
            {
                return _tripStatus;
            }
            set
            {
                _tripStatus = value;
                // Only while status editing is open does assigning a status turn editing off and
                // restore the full status list. The CanEditStatus setter also refreshes the
                // actions.
                if (CanEditStatus)
                {
                    CanEditStatus = false;
                    CurrentStatusList = StatusList;
                }
                // DriverEdit and CurrentStatusDisplay are computed from the status, so they are
                // raised here to keep bound views current.
                NotifyChanged("TripStatus");
                NotifyChanged("DriverEdit");
                NotifyChanged("CurrentStatusDisplay");
            }
        }

        /// <summary>
        /// True for Open, Pending and Emergency, and false for every other status.
        /// </summary>
        public bool DriverEdit
        {
            get
            {
                if (TripStatus == TripStatus.Open ||
                    TripStatus == TripStatus.Pending ||
                    TripStatus == TripStatus.Emergency) return true;
                return false;
            }
        }

        private bool _editStatus;
        public bool CanEditStatus
        {
            get
            {
                return _editStatus;
            }
            set
            {
                _editStatus = value;
                InvalidateAllActions();
                NotifyChanged("CanEditStatus");
            }
        }

        public string CurrentStatusDisplay
        {
            get
            {
                // Joins the configured trip text and status text with a space, then ": " and the
                // enum name of the status.
                return Helper.GetTextOptionsText(TextBindingName.Trip) + " " + Helper.GetTextOptionsText(TextBindingName.Status) + ": " + TripStatus;
            }
        }

        /// <summary>
        /// Leaves out Pending and Open. EditStatusList leaves out only Pending, and StatusList
        /// keeps every value. Each getter builds a new list on every call.
        /// </summary>
        public List<TripStatus> CompletedEditStatusList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<TripStatus>().Where(itm => itm.ItemType != TripStatus.Pending && itm.ItemType != TripStatus.Open).Select(items => items.ItemType).ToList();
                return list;
            }
        }

        public List<TripStatus> EditStatusList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<TripStatus>().Where(itm => itm.ItemType != TripStatus.Pending).Select(items => items.ItemType).ToList();
                return list;
            }
        }

        public List<TripStatus> StatusList
        {
            get
            {
                var list = EnumSupport.GetEnumForBinding<TripStatus>().Select(items => items.ItemType).ToList();
                return list;
            }
        }

        /// <summary>
        /// The list actually offered for selection; in this class it is only ever assigned
        /// StatusList.
        /// </summary>
        private List<TripStatus> _currentStatusList;
        public List<TripStatus> CurrentStatusList
        {
            get
            {
                return _currentStatusList;
            }
            set
            {
                _currentStatusList = value;
                NotifyChanged("CurrentStatusList");
            }
        }

        public DateTime DateCreated { get; set; }
        public bool IsCompleted { get; set; }
        public bool Approved { get; set; }
        public int Sequence { get; set; }
        private void OnCollectionChangedTasks(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Assigning the auto-property to itself changes nothing; the explicit notification is
            // what refreshes bindings, and the actions are refreshed because they may depend on
            // the tasks.
            Tasks = Tasks;
            NotifyChanged("Tasks");
            InvalidateAllActions();
        }
        public ObservableCollection<DispatchTaskDataModel> Tasks { get; set; }
        private void OnCollectionChangedWos(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Unlike task changes, work-order changes only raise WorkOrders and leave the actions
            // untouched.
            WorkOrders = WorkOrders;
            NotifyChanged("WorkOrders");
        }
        public ObservableCollection<WorkOrderForTripListDataViewModel> WorkOrders { get; set; }
    }
}
