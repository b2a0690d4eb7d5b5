/*
 * Describes one container in a container status report: where it sits and whether that location is
 * a customer. It also carries the container's type, service agreement and commodity, and its last
 * recorded trip, work order, task and move date, plus a DaysSince count. The constructor leaves
 * the numeric and date fields null and most text empty. Nothing here computes DaysSince from
 * LastMoveDate, so the two are set independently by whoever builds the row.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ContainerStatusReportInformation
    {
        public ContainerStatusReportInformation()
        {
            TitleDisplay = string.Empty;
            ContainerId = Guid.Empty;
            LocationId = Guid.Empty;
            // LocationIsCustomer starts false, so an unset row reads as a non-customer location.
            LocationIsCustomer = false;
            LocationName = string.Empty;
            LocationType = string.Empty;
            LocationAddress = string.Empty;
            FullAddress = string.Empty;
            // CustomerNumber and YardLocationNumber start null, unlike the empty-string defaults
            // around them, so code reading them must handle null.
            CustomerNumber = null;
            YardLocationNumber = null;
            ContainerNumber = string.Empty;
            ContainerType = string.Empty;
            ServiceAgreement = null;
            Commodity = string.Empty;
            LastTripNumber = null;
            LastWorkOrderNumber = null;
            LastTask = string.Empty;
            LastMoveDate = null;
            // DaysSince is a nullable int that starts null, as does LastMoveDate. The class does
            // not tie one to the other, so a caller can set either alone.
            DaysSince = null;
        }

        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public bool LocationIsCustomer { get; set; }
        [DataMember(IsRequired = true)]
        public string LocationName { get; set; }
        [DataMember(IsRequired = true)]
        public string LocationType { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string YardLocationNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }
        [DataMember(IsRequired = true)]
        public long? ServiceAgreement { get; set; }
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
        [DataMember(IsRequired = true)]
        public long? LastTripNumber { get; set; }
        [DataMember(IsRequired = true)]
        public long? LastWorkOrderNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string LastTask { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastMoveDate { get; set; }
        [DataMember(IsRequired = true)]
        public int? DaysSince { get; set; }
        [DataMember(IsRequired = true)]
        public string LocationAddress { get; set; }
        [DataMember(IsRequired = true)]
        public string FullAddress { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleDisplay { get; set; }
    }
}
