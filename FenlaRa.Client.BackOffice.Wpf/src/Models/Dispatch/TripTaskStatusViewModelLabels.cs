/*
 * Provides the display strings for the trip task status screen. Each property looks up its text
 * through Helper.GetTextOptionsText on every read, so nothing is cached and a changed text option
 * shows on the next read.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class TripTaskStatusViewModelLabels
    {
        public string AssignedTasksDisplay { get { return Helper.GetTextOptionsText(TextBindingName.AssignedTasks); } }
        public string DetailsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Details); } }
        /// <summary>
        /// Field captions get a trailing ": " so the text can sit in front of its value. Headings
        /// such as AssignedTasksDisplay and DetailsDisplay have no suffix.
        /// </summary>
        public string DriverDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Driver) + ": "; } }
        public string EndDateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.EndDate) + ": "; } }
        public string FilterDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Filter) + ": "; } }
        public string PicturesDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Pictures) + ": "; } }
        public string QuickDateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Quick) + ": "; } }
        public string StartDateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.StartDate) + ": "; } }
        public string StatusDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Status) + ": "; } }
        /// <summary>
        /// Joins two separate text options with a space and then adds the colon, so both parts
        /// change independently.
        /// </summary>
        public string TripDurationDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Trip) + " " + Helper.GetTextOptionsText(TextBindingName.Duration) + ": "; } }
        public string TripsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Trips); } }
        public string TruckDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Truck) + ": "; } }
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.TripScheduleViewTitle); } }
        public string WorkOrderDisplay { get { return Helper.GetTextOptionsText(TextBindingName.WorkOrder); } }
        /// <summary>
        /// WorkOrderNumberDisplay ends in " #" without a colon. WorkOrdersDisplay uses the plural
        /// text and ends in " #: ".
        /// </summary>
        public string WorkOrderNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.WorkOrder) + " #"; } }
        public string WorkOrdersDisplay { get { return Helper.GetTextOptionsText(TextBindingName.WorkOrders) + " #: "; } }
        public string YardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Yard) + ": "; } }
    }
}
