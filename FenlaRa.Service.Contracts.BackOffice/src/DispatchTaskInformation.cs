/*
 * Contract for a single dispatch task within a trip and work order. It carries type and function
 * Ids, status, sequence, from and to locations, coordinates, mileage and state readings, and the
 * containers on the task. Containers appear both as link records in ContainerXLinks and as plain
 * strings in ContainersDisplay, ContainerTypes and Commodities, and the class does not derive one
 * from the other. TaskType and TaskStatus are ints cast from FenlaRa.MiddleTier enumerations.
 */
using System;
using System.Runtime.Serialization;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskInformation
    {
        /// <summary>
        /// A new task gets its own Id, and most members are zeroed or emptied so the lists can be
        /// added to without null checks. RouteName and the customer and yard location strings are
        /// not set and start null. If DataContractSerializer creates the object, this constructor
        /// does not run, so these defaults hold only for instances made with new.
        /// </summary>
        public DispatchTaskInformation()
        {
            Id = Guid.NewGuid();
            DispatchTripId = Guid.Empty;
            TripNumber = 0;
            WorkOrderId = Guid.Empty;
            WorkOrderNumber = 0;
            DispatchTaskFunctionId = Guid.Empty;
            // Defaults are stored as the int value of the enumeration member, so the wire carries
            // numbers, not names; code reading TaskType or TaskStatus must cast back to the same
            // enumerations.
            TaskType = (int)DispatchTaskTypeEnumeration.Task;
            TaskTypeId = Guid.Empty;
            TaskStatus = (int)FenlaRa.MiddleTier.DispatchTaskStatusEnumeration.Assigned;
            Sequence = 0;
            FromLocationId = Guid.Empty;
            ToLocationId = Guid.Empty;
            FromLocation = string.Empty;
            ToLocation = string.Empty;
            Notes = string.Empty;
            Reason = string.Empty;
            // All four coordinates start at 0, which is also a valid latitude and longitude, so
            // the value alone cannot tell an unset position from a recorded one.
            StartingLatitude = 0;
            StartingLongitude = 0;
            EndingLatitude = 0;
            EndingLongitude = 0;
            ContainerXLinks = new List<DispatchTaskContainerXLinkInformation>();
            ContainersDisplay = new List<string>();
            ContainerTypes = new List<string>();
            Commodities = new List<string>();
            // RouteId is nullable, so null rather than Guid.Empty marks a task with no route,
            // unlike the non-nullable Ids above.
            RouteId = null;
            StartingMileage = 0;
            EndingMileage = 0;
            StartingState = 0;
            EndingState = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid DispatchTripId { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid WorkOrderId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TaskTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskFunctionId { get; set; } 

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; } 

        [DataMember(IsRequired = true)]
        public Guid FromLocationId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ToLocationId { get; set; }

        [DataMember(IsRequired = true)]
        public string FromLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string ToLocation { get; set; }

        [DataMember(IsRequired = true)]
        public int TaskStatus { get; set; } 

        [DataMember(IsRequired = true)]
        public int TaskType { get; set; } 

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }

        [DataMember(IsRequired = true)]
        public string Reason { get; set; }

        [DataMember(IsRequired = true)]
        public decimal StartingLatitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal StartingLongitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingLatitude { get; set; }

        [DataMember(IsRequired = true)]
        public decimal EndingLongitude { get; set; }

        [DataMember(IsRequired = true)]
        public  List<string> ContainersDisplay { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> ContainerTypes { get; set; }

        [DataMember(IsRequired = true)]
        public List<string> Commodities { get; set; }

        /// <summary>
        /// WorkOrderNumber and TripNumber are long numbers kept alongside the Guid keys WorkOrderId
        /// and DispatchTripId; both start at 0.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }
      
        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        /// <summary>
        /// Starts empty; each entry is a full link record with its own Id, DispatchTaskId,
        /// ContainerId and EntryDate.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DispatchTaskContainerXLinkInformation> ContainerXLinks { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? RouteId { get; set; }

        [DataMember(IsRequired = true)]
        public string RouteName { get; set; }

        [DataMember(IsRequired = true)]
        public string FromCustomerLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string FromYardLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string ToCustomerLocation { get; set; }

        [DataMember(IsRequired = true)]
        public string ToYardLocation { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays 0 until assigned; in DispatchTaskListInformation
        /// the matching duration is nullable instead.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal EstimatedDurationInMinutes { get; set; }

        [DataMember(IsRequired = true)]
        public int StartingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int EndingMileage { get; set; }

        [DataMember(IsRequired = true)]
        public int StartingState { get; set; }

        [DataMember(IsRequired = true)]
        public int EndingState { get; set; }
    }
}
