/*
 * Holds one work order's fields for a trip-oriented list and turns them into labelled display
 * strings and a status brush through the Text and Number overrides from StandardViewModel. The
 * constructor gives every property a default: empty strings, empty Guids, nulls, zeros, the
 * current time, empty lists, and Approved set to true. Setting WorkOrderStatus or WorkOrderDate
 * raises change notifications for the read-only properties computed from them, so bound views
 * refresh Overdue, the brush and the status text. Plain auto-properties raise nothing. Label
 * prefixes come from Classes.Helper.GetTextOptionsText, keyed by TextBindingName.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    #region Data Classes
    public class WorkOrderForTripListDataViewModel : StandardViewModel
    {
        public WorkOrderForTripListDataViewModel()
        {
            Id = Guid.Empty;
            Customer = string.Empty;
            CustomerId = Guid.Empty;
            CustomerAddressId = null;
            TaskType = string.Empty;
            ContainerType = null;
            Commodity = null;
            ContainerId = null;
            ContainerDescription = null;
            RelatedAgreementNumber = null;
            WorkOrderNumber = 0;
            UserWorkOrderNumber = string.Empty;
            // This goes through the setter, so the status, brush, display and Overdue
            // notifications already fire during construction.
            WorkOrderStatus = 0;
            Contact = string.Empty;
            PriorityType = 0;
            // The default date is the moment of construction, so a new instance is not Overdue
            // until the end-of-day value computed for that date has passed.
            WorkOrderDate = DateTime.Now;
            SourceYard = string.Empty;
            TripId = null;
            TripNumber = null;
            TaskTypes = new List<DispatchTaskTypeInformation>();
            Approved = true;
            YardId = Guid.Empty;
            TruckTypeIds = new List<Guid>();
            WorkOrderType = 0;
        }

        public bool Approved { get; set; }

        public Guid Id { set; get; }
        public Guid YardId { set; get; }
        public Guid? TripId { set; get; }
        public List<Guid> TruckTypeIds { set; get; }
        public long? TripNumber { set; get; }
        public string Customer { set; get; }
        public Guid CustomerId { set; get; }
        public Guid? CustomerAddressId { set; get; }
        public string TaskType { set; get; }
        public string ContainerType { set; get; }
        public string Commodity { set; get; }
        public Guid? ContainerId { set; get; }
        public string ContainerDescription { set; get; }
        public long? RelatedAgreementNumber { set; get; }

        public long WorkOrderNumber { set; get; }

        private int _workOrderStatus;
        /// <summary>
        /// WorkOrderStatusBrushColor, WorkOrderStatusDisplay and Overdue have no setters of their
        /// own and read this value, so each is announced here whenever the status is assigned.
        /// </summary>
        public int WorkOrderStatus
        {
            set
            {
                _workOrderStatus = value;
                NotifyChanged("WorkOrderStatus");
                NotifyChanged("WorkOrderStatusBrushColor");
                NotifyChanged("WorkOrderStatusDisplay");
                NotifyChanged("Overdue");
            }
            get { return _workOrderStatus; }
        }

        public string Contact { set; get; }

        private DateTime _workOrderDate;
        /// <summary>
        /// Overdue is the only dependent property announced when the date is assigned.
        /// </summary>
        public DateTime WorkOrderDate
        {
            get { return _workOrderDate; }

            set
            {
                _workOrderDate = value;
                NotifyChanged("Overdue");
            }
        }

        /// <summary>
        /// True when the value DateHelper.GetEndOfDay returns for WorkOrderDate lies before the
        /// current time and the status is neither Closed nor Inactive. Because it reads
        /// DateTime.Now, the result can change without any property being set, yet notifications
        /// come only from the status and date setters.
        /// </summary>
        public bool Overdue
        {
            get
            {
                return (DateHelper.GetEndOfDay(WorkOrderDate) < DateTime.Now && WorkOrderStatus != (int)FenlaRa.Service.Contracts.BackOffice.WorkOrderStatus.Closed &&
                        WorkOrderStatus != (int)FenlaRa.Service.Contracts.BackOffice.WorkOrderStatus.Inactive);
            }
        }

        public int PriorityType { set; get; }

        public string UserWorkOrderNumber { set; get; }

        public string SourceYard { set; get; }

        public int WorkOrderType { set; get; }

        private bool _isSelected;
        public bool IsSelected
        {
            set
            {
                _isSelected = value;
                NotifyChanged("IsSelected");
            }
            get { return _isSelected; }
        }

        public List<DispatchTaskTypeInformation> TaskTypes { set; get; }


        public override string Text1
        {
            get { return Customer + "-" + TaskType; }
        }

        public override string Text4
        {
            // A null TripNumber formats as an empty string, so the label is followed by " #: " and
            // nothing after it.
            get { return String.Format(Classes.Helper.GetTextOptionsText(TextBindingName.Trip) + " #: {0}", TripNumber); }
        }

        public override string Text5
        {
            get { return WorkOrderDate.ToString(); }
        }

        public override string Text3
        {
            get { return String.Format(Classes.Helper.GetTextOptionsText(TextBindingName.Priority) + ": {0}", (PriorityType) PriorityType); }
        }

        public override string Text2
        {
            get
            {
                // A non-empty container description takes precedence over the container type. For
                // example, an empty description with type "X" yields the Type label followed by ":
                // X".
                if (!string.IsNullOrEmpty(ContainerDescription))
                {
                    return String.Format(Classes.Helper.GetTextOptionsText(TextBindingName.Container) + ": {0}", ContainerDescription);
                }
                return String.Format(Classes.Helper.GetTextOptionsText(TextBindingName.Type) + ": {0}", ContainerType);
            }
        }

        public override string Number1
        {
            // A user-entered number replaces the numeric one when present. An empty
            // UserWorkOrderNumber with WorkOrderNumber 1042 yields "# 1042".
            get { return "# " + (string.IsNullOrEmpty(UserWorkOrderNumber) ? WorkOrderNumber.ToString() : UserWorkOrderNumber); }
        }
        public SolidColorBrush WorkOrderStatusBrushColor
        {
            get
            {
                // The brush is looked up by the WorkOrderStatus enum type and the member name of
                // the current status value.
                return EnumeratedColorHelper.GetEnumeratedColor(typeof(WorkOrderStatus), Enum.GetName(typeof(WorkOrderStatus), WorkOrderStatus));
            }
        }

        public string WorkOrderStatusDisplay
        {
            get
            {
                // Underscores in the member name become spaces, so a member named A_B shows as "A
                // B".
                return Enum.GetName(typeof(WorkOrderStatus), WorkOrderStatus).Replace('_', ' ');
            }
        }
    }

    #endregion
}
