/*
 * Compact trip contract with yard, driver, truck, route, dates, number, status and priority, but
 * no tasks, work orders or lock fields. Unlike DispatchTripInformation, DriverId and TruckId are
 * non-nullable and start as Guid.Empty, so Guid.Empty rather than null marks a missing driver or
 * truck.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class QuickTripInformation
    {
        /// <summary>
        /// Only Id is freshly generated. Route is not assigned and starts null, CreatedBy starts
        /// empty, and DateCreated takes DateHelper.Now() at construction.
        /// </summary>
        public QuickTripInformation()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            DriverId = Guid.Empty;
            TruckId = Guid.Empty;
            CreatedBy = string.Empty;
            BeginDate = null;
            EndDate = null;
            TripNumber = 0;
            // TripStatus holds the int of LoadStatusEnumeration.Undefined until another status is
            // set.
            TripStatus = (int)FenlaRa.MiddleTier.LoadStatusEnumeration.Undefined;
            DateCreated = DateHelper.Now();
            IsCompleted = false;
            Priority = string.Empty;
            RouteId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid DriverId { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid TruckId { get; set; } 

        [DataMember(IsRequired = true)]
        public  string CreatedBy { get; set; } 

        [DataMember(IsRequired = true)]
        public  string Route { get; set; } 

        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int TripStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsCompleted { get; set; }

        [DataMember(IsRequired = true)]
        public string Priority { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RouteId { get; set; }
    }
}
