/*
 * A view-model for one trip row in a dispatch list. The constructor sets blank defaults, and
 * `TripStatus` raises change notices for itself and for the display properties that depend on it.
 * The overridden `Number1` and `Text1`–`Text6` turn trip number, driver, truck, yard and dates
 * into list text. The `isForDriver` flag, fixed at construction, switches `Text1` and `Text2`
 * between a driver-focused layout and a dispatcher one.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class TripListDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        /// <summary>
        /// Defaults make a blank row: empty ids and strings, creation time now, no dates, an empty
        /// work-order list and no tasks. The driver flag cannot change after this.
        /// </summary>
        public TripListDataViewModel(bool isForDriver = false)
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Yard = String.Empty;
            Driver = String.Empty;
            Truck = String.Empty;
            DateCreated = DateHelper.Now();
            BeginDate = null;
            EndDate = null;
            TripNumber = 0;
            TripStatus = 0;
            Priority = string.Empty;
            RelatedWorkOrders = new List<QuickIdLabelInformation>();
            RelatedTasks = null;
            _isForDriver = isForDriver;
            Approved = true;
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

        /// <summary>
        /// Backing field, so the setter can also refresh the text and brush that depend on the
        /// status.
        /// </summary>
        private int _tripStatus;
        public int TripStatus
        {
            get { return _tripStatus; }
            set
            {
                _tripStatus = value;
                NotifyChanged("TripStatus");
                NotifyChanged("TripStatusDisplay");
                NotifyChanged("TripStatusBrushColor");
            }
        }

        public bool Approved { get; set; }


        /// <summary>
        /// Looks up the enum member name of the current status and passes it with the `TripStatus`
        /// enum type to the colour helper.
        /// </summary>
        public System.Windows.Media.SolidColorBrush TripStatusBrushColor
        {
            get
            {
                return
                    Classes.Helpers.EnumeratedColorHelper.GetEnumeratedColor(typeof(TripStatus),
                        Enum.GetName(typeof(TripStatus), TripStatus));
            }
        }

        public string Priority { get; set; }

        public List<QuickIdLabelInformation> RelatedWorkOrders { get; set; }
        public List<DispatchTaskListInformation> RelatedTasks { get; set; }

        public string TripStatusDisplay { get; set; }


        public override string Number1 { get { return string.Format("#{0}", TripNumber); } }
        /// <summary>
        /// In driver mode the status is cast to the enum, so it prints as its member name, e.g.
        /// "#42 - " followed by that name.
        /// </summary>
        public override string Text1 { get { return string.Format("#{0}", TripNumber) + (_isForDriver ? string.Format(" - {0}", (TripStatus) TripStatus) : ""); } }
        /// <summary>
        /// Driver mode shows a time range that starts at `BeginDate`, or `DateCreated` when there
        /// is no begin date, and leaves the end blank while `EndDate` is null. Other mode shows
        /// only the driver name.
        /// </summary>
        public override string Text2 { get { return !_isForDriver ? string.Format("{0}", Driver) : string.Format("{0} - {1}", (BeginDate ?? DateCreated).ToShortTimeString(), (EndDate == null) ? "" : EndDate.Value.ToShortTimeString()); } }
        public override string Text3 { get { return string.Format("{0}", Truck); } }
        public override string Text4 { get { return string.Format("{0}", Yard); } }
        /// <summary>
        /// Shows a localized label, a colon, then the short begin date, or "--/--" if the trip has
        /// not started.
        /// </summary>
        public override string Text5 { get { return string.Format("{0}:{1}", Helper.GetTextOptionsText(TextBindingName.DateStarted), BeginDate == null ? "--/--" :  BeginDate.Value.ToShortDateString()); } }
        /// <summary>
        /// Both ends use MM/dd/yy, and a missing end prints as "--/--", so an open trip reads
        /// "MM/dd/yy to --/--".
        /// </summary>
        public override string Text6 { get { return (BeginDate == null ? "--/--" : string.Format("{0:MM/dd/yy}", BeginDate.Value)) + " to " + (EndDate == null ? "--/--" : string.Format("{0:MM/dd/yy}", EndDate.Value)); } }
        private bool _isForDriver;
    }
}
