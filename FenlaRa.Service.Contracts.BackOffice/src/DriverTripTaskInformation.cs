/*
 * Describes one task within a driver's trip, as held in DriverTripsReportInformation.TripTasks. It
 * records the trip, description, position in the trip, optional work order and the from and to
 * locations.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DriverTripTaskInformation
    {
        public DriverTripTaskInformation()
        {
            TripId = Guid.Empty;
            TaskDescription = string.Empty;
            // Sequence starts at 0. Nothing here orders tasks by it, so any ordering is up to the
            // code that reads the list.
            Sequence = 0;
            WorkOrderNumber = null;
            ToLocation = string.Empty;
            FromLocation = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
        [DataMember(IsRequired = true)]
        public string TaskDescription { get; set; }
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }
        [DataMember(IsRequired = true)]
        public long? WorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ToLocation { get; set; }
        [DataMember(IsRequired = true)]
        public string FromLocation { get; set; }

    }
}
