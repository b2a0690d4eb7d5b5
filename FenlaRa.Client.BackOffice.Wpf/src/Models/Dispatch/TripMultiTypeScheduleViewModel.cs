namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the driver/truck (multi-type) trip scheduler: the trip planning screen,
    /// whose trips show their driver and truck, opened from its own menu entry.
    /// </summary>
    public class TripMultiTypeScheduleViewModel : TripPlanViewModel
    {
        public TripMultiTypeScheduleViewModel() : base(false)
        {
        }
    }
}
