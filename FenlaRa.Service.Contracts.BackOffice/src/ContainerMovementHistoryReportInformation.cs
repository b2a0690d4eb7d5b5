/*
 * Holds one entry of a container movement history report: when the entry was made, the trip and
 * work order it belongs to, the task, the customer and where the container was. The location is
 * kept both as separate address parts and as a single FullAddress string. The constructor sets
 * text fields to empty, coordinates to zero and EntryDate from DateHelper.Now(). Nothing here
 * derives FullAddress from the address parts, so each is set on its own.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ContainerMovementHistoryReportInformation
    {
        public ContainerMovementHistoryReportInformation()
        {
            Id = Guid.Empty;
            Description = string.Empty;
            ContainerNumber = string.Empty;
            TitleDisplay = "";
            Location = string.Empty;
            // Latitude and Longitude are decimals starting at 0, so an entry with no position
            // reads as 0, 0 rather than as missing.
            Latitude = 0;
            Longitude = 0;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Country = string.Empty;
            FullAddress = string.Empty;
            ContainerStatus = "";
            EntryDate = DateHelper.Now();
            // Task, TripNumber and Customer start null. WorkOrderNumber is also a nullable long
            // but starts at 0, so a null check for a missing work order does not match a fresh
            // instance.
            Task = null;
            TripNumber = null;
            WorkOrderNumber = 0;
            Customer = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
        [DataMember(IsRequired = true)]
        public long? TripNumber { get; set; }
        [DataMember(IsRequired = true)]
        public long? WorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Task { get; set; }
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string Country { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Latitude { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Longitude { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public string FullAddress { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
    }
}
