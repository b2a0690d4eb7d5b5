/*
 * Full contract for a dispatch trip: its yard, optional driver, truck and route, dates, number,
 * status and priority, plus its tasks and work orders. LockedByUserId, LockedOn and
 * LockedWorkstation together record a lock on the trip, and all three start null. TripStatus
 * carries the int of a LoadStatusEnumeration member rather than the enumeration itself.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTripInformation
    {
        /// <summary>
        /// A new trip gets its own Id, while YardId and CreatedByUserId start as Guid.Empty.
        /// DataContractSerializer skips this constructor when reading, so these defaults hold only
        /// for objects made with new.
        /// </summary>
        public DispatchTripInformation()
        {
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            // DriverId and TruckId are nullable, so an unassigned driver or truck is null, not
            // Guid.Empty; QuickTripInformation uses Guid.Empty for the same members.
            DriverId = null;
            TruckId = null;
            CreatedByUserId = Guid.Empty;
            CreatedBy = string.Empty;
            BeginDate = null;
            EndDate = null;
            TripNumber = 0;
            TripStatus = (int)FenlaRa.MiddleTier.LoadStatusEnumeration.Undefined;
            // DateCreated is taken from DateHelper.Now() at construction, so an object built early
            // and sent later records the earlier moment.
            DateCreated = DateHelper.Now();
            IsCompleted = false;
            Priority = string.Empty;
            Tasks = new List<DispatchTaskInformation>();
            WorkOrders = new List<WorkOrderTripRelatedListInformation>();
            RouteId = null;
            Route = null;
            LockedOn = null;
            LockedWorkstation = null;
            LockedByUserId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid? DriverId { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid? TruckId { get; set; } 

        [DataMember(IsRequired = true)]
        public  Guid CreatedByUserId { get; set; } 

        [DataMember(IsRequired = true)]
        public  string CreatedBy { get; set; } 

        /// <summary>
        /// Route is a string kept next to RouteId; both start null and nothing here keeps them in
        /// step.
        /// </summary>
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

        /// <summary>
        /// A separate flag from TripStatus; the class does not derive one from the other.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsCompleted { get; set; }

        [DataMember(IsRequired = true)]
        public string Priority { get; set; }

        [DataMember(IsRequired = true)]
        public List<DispatchTaskInformation> Tasks { get; set; }

        [DataMember(IsRequired = true)]
        public List<WorkOrderTripRelatedListInformation> WorkOrders { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RouteId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }
    }
}
