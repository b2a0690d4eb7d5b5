/*
 * List-row contract for a dispatch task, with display strings, type, status, sequence, route and
 * work order and trip numbers. Its containers appear both as Guids in Containers and as strings in
 * ContainerNumbers. Unlike DispatchTaskInformation, its Id starts as Guid.Empty rather than a new
 * Guid, so a row built with new has no identity until Id is assigned.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;
using System.Collections.Generic;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskListInformation
    {
        public DispatchTaskListInformation()
        {
            Id = Guid.Empty;
            TripNumber = 0;
            WorkOrderNumber = 0;
            // TaskType starts at a plain 0 rather than an enumeration member, while TaskStatus
            // below starts at the int of DispatchTaskStatusEnumeration.Assigned.
            TaskType = 0;
            TaskDescription = string.Empty;
            Sequence = 0;
            FromLocation = string.Empty;
            ToLocation = string.Empty;
            Containers = new List<Guid>();
            ContainerNumbers = new List<string>();
            Notes = string.Empty;
            RouteId = null;
            // Nullable, so null stays distinct from a 0-minute estimate; it starts null.
            ExpectedDurationInMinutes = null;
            TaskStatus = (int)FenlaRa.MiddleTier.DispatchTaskStatusEnumeration.Assigned;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public string FromLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string ToLocation { get; set; }

        [DataMember(IsRequired = true)]
        public int TaskType { get; set; }

        [DataMember(IsRequired = true)]
        public string TaskDescription { get; set; }

        /// <summary>
        /// TaskTypeId and WorkOrderId are not assigned in the constructor, so they hold Guid.Empty,
        /// the default for Guid.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TaskTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public List<Guid> Containers { get; set; }

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RouteId { get; set; }

        [DataMember(IsRequired = true)]
        public decimal? ExpectedDurationInMinutes { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public int TaskStatus { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> ContainerNumbers { get; set; }
    }
}
