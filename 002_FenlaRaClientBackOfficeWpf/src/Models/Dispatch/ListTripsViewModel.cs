using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip list, also used as a merge picker that leaves out one trip. The
    /// first commit holds no view for it.
    /// </summary>
    public class ListTripsViewModel : ViewModel
    {
        public ListTripsViewModel(Guid? excludeTripId)
        {
            ExcludeTripId = excludeTripId;
        }

        public Guid? ExcludeTripId { get; }
    }
}
