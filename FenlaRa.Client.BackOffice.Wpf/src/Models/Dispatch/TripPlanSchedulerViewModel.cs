namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip plan scheduler: the trip planning screen (the work orders to plan
    /// and the trips by day in a date range) opened from its own menu entry.
    /// </summary>
    public class TripPlanSchedulerViewModel : TripPlanViewModel
    {
        public TripPlanSchedulerViewModel() : base(false)
        {
        }
    }
}
