/*
 * Holds one trip for a driver trips report: trip and driver ids, driver name, truck type and
 * number, and begin and end dates. It also holds the trip's tasks as a list of
 * DriverTripTaskInformation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DriverTripsReportInformation
    {
        public DriverTripsReportInformation()
        {
            TripId = Guid.Empty;
            TripNumber = null;
            // DriverId is nullable but starts as Guid.Empty rather than null, so a check for a
            // missing driver must test both.
            DriverId = Guid.Empty;
            Driver = string.Empty;
            // TruckType and TruckNumber start null rather than empty, unlike Driver.
            TruckType = null;
            TruckNumber = null;
            // TripBeginDate and TripEndDate are nullable yet start from DateHelper.Now(), so null
            // appears only if a caller sets it.
            TripBeginDate = DateHelper.Now();
            TripEndDate = DateHelper.Now();
            // TripTasks starts as an empty list, so code can add to it or iterate it without a
            // null check unless the property is replaced with null.
            TripTasks = new List<DriverTripTaskInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid TripId { get; set; }
        [DataMember(IsRequired = true)]
        public long? TripNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? DriverId { get; set; }
        [DataMember(IsRequired = true)]
        public string Driver { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckType { get; set; }
        [DataMember(IsRequired = true)]
        public string TruckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TripBeginDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TripEndDate { get; set; }
        [DataMember(IsRequired = true)]
        public List<DriverTripTaskInformation> TripTasks { get; set; }
    }
}
