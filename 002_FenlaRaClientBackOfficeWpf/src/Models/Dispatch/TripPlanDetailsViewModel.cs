using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip plan details: the trips shown and the one selected. The first
    /// commit holds no view for it.
    /// </summary>
    public class TripPlanDetailsViewModel : ViewModel
    {
        public TripPlanDetailsViewModel(List<Guid> trips, Guid selectedId)
        {
            TripIds = trips ?? new List<Guid>();
            SelectedId = selectedId;
        }

        public TripPlanDetailsViewModel(Guid id) : this(new List<Guid> { id }, id)
        {
        }

        public List<Guid> TripIds { get; }
        public Guid SelectedId { get; }
    }
}
