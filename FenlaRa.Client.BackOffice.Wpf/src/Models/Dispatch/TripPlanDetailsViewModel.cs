using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip plan details: the trip planning screen for the trips given by id,
    /// with the one given selected.
    /// </summary>
    public class TripPlanDetailsViewModel : TripPlanViewModel
    {
        public TripPlanDetailsViewModel(List<Guid> trips, Guid selectedId) : base(false, trips ?? new List<Guid>(), selectedId)
        {
        }

        public TripPlanDetailsViewModel(Guid id) : this(new List<Guid> { id }, id)
        {
        }
    }
}
