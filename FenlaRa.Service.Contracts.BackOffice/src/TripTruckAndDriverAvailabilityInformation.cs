/*
 * TruckAndDriverForTripInformation names a trip, its begin date and a truck and driver Id. It
 * holds one AvailableForTripInformation for the driver and one for the truck. Each of those holds
 * an availability flag, an optional current trip number and a list of scheduled trip numbers.
 */
using FenlaRa.MiddleTier;
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TruckAndDriverForTripInformation
    {
        /// <summary>
        /// Creates two separate AvailableForTripInformation instances, so the driver and truck
        /// results never share one object; both start with IsAvailable false.
        /// </summary>
        public TruckAndDriverForTripInformation()
        {
            TripNumber = 0;
            TripBeginDate = null;
            TruckId = Guid.Empty;
            DriverId = Guid.Empty;
            DriverAvailability = new AvailableForTripInformation();
            TruckAvailability = new AvailableForTripInformation();
        }

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? TripBeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TruckId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DriverId { get; set; }

        [DataMember(IsRequired = true)]
        public AvailableForTripInformation DriverAvailability { get; set; }

        [DataMember(IsRequired = true)]
        public AvailableForTripInformation TruckAvailability { get; set; }
    }

    [DataContract]
    public class AvailableForTripInformation
    {
        /// <summary>
        /// IsAvailable starts false, so an availability never filled in reads as not available.
        /// CurrentTripNumber starts null and the scheduled list starts empty.
        /// </summary>
        public AvailableForTripInformation()
        {
            IsAvailable = false;
            CurrentTripNumber = null;
            ScheduledTripNumbers = new List<long>();
        }

        [DataMember(IsRequired = true)]
        public bool IsAvailable { get; set; }

        [DataMember(IsRequired = true)]
        public long? CurrentTripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public List<long> ScheduledTripNumbers { get; set; }
    }
}
