/*
 * Holds one dispatch trip as a list item whose Number1 and Text1 to Text5 strings show its trip
 * number, driver, truck, date range, priority and status. When work orders are added to
 * LoadedWorkOrders, the approved ones are removed from the parent's AvailableWorkOrders. Each
 * approved order is also expanded into one task per task type in Tasks and reported to the parent
 * through UpdateWorkOrderTripInfo. After every collection change, LoadedWorkOrders is replaced by
 * a sorted copy with the same handler attached again, and bindings are told LoadedWorkOrders and
 * MostRecentWo changed.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class DispatchTripListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private TripPlanViewModel _parent;

        /// <summary>
        /// The parent is optional, but without it the collection handler returns at once, so added
        /// work orders create no tasks and the parent is not updated.
        /// </summary>
        public DispatchTripListDataViewModel(TripPlanViewModel parent = null)
        {
            _parent = parent;
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Yard = string.Empty;
            DriverId = Guid.Empty;
            TruckId = Guid.Empty;
            TruckTypeId = Guid.Empty;
            Driver = string.Empty;
            Truck = string.Empty;
            BeginDate = null;
            EndDate = null;
            TripNumber = 0;
            TripStatus = FenlaRa.Service.Contracts.BackOffice.TripStatus.Open;
            Approved = true;
            LoadedWorkOrders.CollectionChanged += LoadedWorkOrdersCollectionChanged;
        }

        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public string Yard { get; set; }
        public string Driver { get; set; }
        public string Truck { get; set; }
        public Guid? DriverId { get; set; }
        public Guid? TruckId { get; set; }
        public Guid TruckTypeId { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime? BeginDate { get; set; }
        public DateTime? EndDate { get; set; }
        public long TripNumber { get; set; }

        private TripStatus _tripStatus;
        public TripStatus TripStatus
        {
            get { return _tripStatus; }
            set { _tripStatus = value; NotifyChanged("TripStatus"); }
        }

        public bool Approved { get; set; }

        private string _priority;
        public string Priority { get { return _priority; }
            // Text4 is built from Priority, so it is raised here as well; otherwise a bound Text4
            // would keep showing the old priority.
            set { _priority = value; NotifyChanged("Priority"); NotifyChanged("Text4"); }
        }

        private List<DispatchTaskDataModel> _tasks = new List<DispatchTaskDataModel>();
        public List<DispatchTaskListInformation> SavedTasks = new List<DispatchTaskListInformation>(); 
        public List<DispatchTaskDataModel> Tasks { get { return _tasks; } set { _tasks = value; } }
        /// <summary>
        /// Picks the loaded work order with the latest WorkOrderDate, or null when none are loaded.
        /// </summary>
        public WorkOrderForTripListDataViewModel MostRecentWo { get { return this.LoadedWorkOrders.OrderByDescending(wo => wo.WorkOrderDate).FirstOrDefault();  } }

        private ObservableCollection<WorkOrderForTripListDataViewModel> _loadedWorkOrders = new ObservableCollection<WorkOrderForTripListDataViewModel>();
        public ObservableCollection<WorkOrderForTripListDataViewModel> LoadedWorkOrders
        {
            get
            {
                // The setter raises no notification and attaches no handler, so changes to a
                // collection assigned from outside are not processed by
                // LoadedWorkOrdersCollectionChanged.
                return _loadedWorkOrders;
            }
            set
            {
                _loadedWorkOrders = value;
            }
        }

        private void LoadedWorkOrdersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_parent == null)
                return;

            var woTrip = new List<WorkOrderTripQuickInformation>();

            // Only added items are processed; a removal still leads to the re-sort and
            // notifications below, but nothing is returned to the parent's AvailableWorkOrders
            // here.
            if (e.NewItems != null)
            {
                foreach (WorkOrderForTripListDataViewModel wo in e.NewItems)
                {
                    // Unapproved work orders stay in LoadedWorkOrders but produce no tasks and no
                    // trip info.
                    if (wo.Approved)
                    {
                        _parent.AvailableWorkOrders.Remove(wo);

                        var quickWo = new WorkOrderTripQuickInformation { Id = wo.Id, TripId = Id};

                        // For example, a work order with three task types adds three tasks that
                        // share this trip's Id and the work order's Id, each task taking its own
                        // type's Sequence.
                        foreach (DispatchTaskTypeInformation type in wo.TaskTypes)
                        {
                            Tasks.Add(new DispatchTaskDataModel(null)
                            {
                                DispatchTripId = Id,
                                WorkOrderId = quickWo.Id,
                                WorkOrderNumber = wo.WorkOrderNumber,
                                Sequence = type.Sequence,
                                TaskTypeId = type.Id,
                                Notes = string.Empty 
                            });
                        }

                        woTrip.Add(quickWo);
                    }
                }
            }

            // The parent is called only when at least one approved work order was added.
            if (woTrip.Any())
                _parent.UpdateWorkOrderTripInfo(woTrip);

            OrderWorkOrderCollection();
            NotifyChanged("LoadedWorkOrders");
            NotifyChanged("MostRecentWo");
        }

        private void OrderWorkOrderCollection()
        {
            // Sorts by WorkOrderStatus, then WorkOrderDate, then PriorityType; building a new
            // collection from a list raises no CollectionChanged, so the handler is not
            // re-entered.
            LoadedWorkOrders = new ObservableCollection<WorkOrderForTripListDataViewModel>(LoadedWorkOrders.OrderBy(c => c.WorkOrderStatus).ThenBy(c => c.WorkOrderDate).ThenBy(c => c.PriorityType).ToList());
            // The new instance has no subscribers, so the handler is attached again to keep
            // processing later additions.
            LoadedWorkOrders.CollectionChanged += LoadedWorkOrdersCollectionChanged;
        }

        public override string Number1 { get { return TripNumber.ToString(); } }

        public override string Text1 { get { return Driver; } }

        public override string Text2 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.Truck) + ": {0}", Truck); } }

        /// <summary>
        /// With BeginDate set and EndDate null, this shows the begin date followed by " - NA"; with
        /// BeginDate null, it shows only "NA", whatever EndDate holds.
        /// </summary>
        public override string Text3 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.DateFilter) + ": {0}", (BeginDate == null ? "NA" : BeginDate.Value.ToShortDateString() + " - " + (EndDate == null ? "NA" : EndDate.Value.ToShortDateString()))); } }

        public override string Text4 { get
        {
            if (!string.IsNullOrEmpty(Priority))
                return string.Format(Helper.GetTextOptionsText(TextBindingName.Priority) + ": {0}", Priority);

            // An empty string is returned when Priority is null or empty, so no label is shown.
            return "";
        } }

        public override string Text5 { get { return string.Format(Helper.GetTextOptionsText(TextBindingName.Status) + ": {0}", TripStatus); } }
    }
}
