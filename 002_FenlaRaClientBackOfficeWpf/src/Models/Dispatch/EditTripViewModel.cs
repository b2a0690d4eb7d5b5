using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Screen model of the trip editor, opened by id (with an optional preset yard) or from a
    /// loaded schedule entry. The first commit holds no view for it.
    /// </summary>
    public class EditTripViewModel : IdentifiableViewModel
    {
        public EditTripViewModel(Guid id, Guid? yardId, bool skipLock, CurrentSession session)
        {
            ModelId = id;
            YardId = yardId;
            SkipLock = skipLock;
            if (session != null) CurrentSession = session;
        }

        public EditTripViewModel(DispatchTripInformation trip) : this(trip.Id, trip.YardId, false, null)
        {
            Trip = trip;
        }

        public Guid? YardId { get; }
        public bool SkipLock { get; }
        public DispatchTripInformation Trip { get; }
    }
}
