/*
 * List-row contract for a trip, with display strings for yard, driver and truck beside their Ids,
 * plus truck type, dates, status, priority and three collections. Work orders appear twice, as
 * QuickIdLabelInformation Id and description pairs and as WorkOrderTripRelatedListInformation
 * records, and tasks appear as DispatchTaskListInformation rows. TripStatus and TripStatusDisplay
 * are separate members, so the display text is not computed from the number here.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTripListInformation
    {
        /// <summary>
        /// Id and YardId start as Guid.Empty rather than a new Guid, so a row built with new has no
        /// identity until filled. DateCreated is stamped with DateHelper.Now() at construction.
        /// </summary>
        public DispatchTripListInformation()
        {
         Id = Guid.Empty;
         YardId = Guid.Empty;
         Yard = string.Empty;
         Driver = string.Empty;
         DriverId = null;
         TruckId = null;
         Truck = string.Empty;
         // TruckTypeId is non-nullable and starts as Guid.Empty, even though TruckId is nullable
         // and starts null.
         TruckTypeId = Guid.Empty;
         DateCreated = DateHelper.Now();
         BeginDate = null;
         EndDate = null;
         TripNumber = 0;
         TripStatus = (int)FenlaRa.MiddleTier.LoadStatusEnumeration.Undefined;
         Priority = string.Empty;
         // All three collections start empty, not null, so callers can add to them directly.
         RelatedWorkOrders = new List<QuickIdLabelInformation>();
         FullWorkOrders = new List<WorkOrderTripRelatedListInformation>();
         RelatedTasks = new List<DispatchTaskListInformation>();
         TripStatusDisplay = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; } 

        [DataMember(IsRequired = true)]
        public  string Yard { get; set; }

        [DataMember(IsRequired = true)]
        public string Driver { get; set; }

        [DataMember(IsRequired = true)]
        public string Truck { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? DriverId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? TruckId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TruckTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public  DateTime DateCreated { get; set; } 

        [DataMember(IsRequired = true)]
        public  DateTime? BeginDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; } 

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int TripStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string Priority { get; set; }

        [DataMember(IsRequired = true)]
        public List<WorkOrderTripRelatedListInformation> FullWorkOrders { get; set; }

        [DataMember(IsRequired = true)]
        public List<QuickIdLabelInformation> RelatedWorkOrders { get; set; }

        [DataMember(IsRequired = true)]
        public List<DispatchTaskListInformation> RelatedTasks { get; set; }

        [DataMember(IsRequired = true)]
        public string TripStatusDisplay { get; set; }
    }
}
