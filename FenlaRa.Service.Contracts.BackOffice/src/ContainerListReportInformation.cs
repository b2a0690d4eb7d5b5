/*
 * Carries one row of a container list report as a flat set of properties, each marked with a
 * required DataMember attribute. The constructor sets every string to empty text except LastTask,
 * which starts null. The GUIDs start as Guid.Empty and InServiceDate takes DateHelper.Now(). The
 * optional move, trip and tag values start null. No method here fills or reads the values, so
 * whoever builds the report sets them after construction.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ContainerListReportInformation
    {
        public ContainerListReportInformation()
        {
            // GroupId is typed object, so it can hold a value of any type; it starts null.
            GroupId = null;
            ContainerId = Guid.Empty;
            ContainerTypeId = Guid.Empty;
            ContainerType = string.Empty;
            // InServiceDate is a non-nullable DateTime and cannot be blank, so it holds whatever
            // DateHelper.Now() returned until a caller overwrites it.
            InServiceDate = DateHelper.Now();
            TitleDisplay = string.Empty;
            GroupName = string.Empty;
            GroupedBy = string.Empty;
            CustomerNumber = string.Empty;
            Company = string.Empty;
            Location = string.Empty;
            Commodity = string.Empty;
            TagNumber = string.Empty;
            Yard = string.Empty;
            ContainerNumber = string.Empty;
            Description = string.Empty;
            Status = string.Empty;
            // LastMove, LastTrip, LastTask, TagExpiration and TagRenewalDate start null. LastTask
            // is a string, yet unlike the other strings above it is not set to empty, so readers
            // must handle null for it.
            LastMove = null;
            LastTrip = null;
            LastTask = null;
            TagExpiration = null;
            TagRenewalDate = null;
        }

        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ContainerTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public object GroupId { get; set; }
        [DataMember(IsRequired = true)]
        public string LastTask { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string Location { get; set; }
        [DataMember(IsRequired = true)]
        public string Commodity { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public string Status { get; set; }
        [DataMember(IsRequired = true)]
        public string GroupName { get; set; }
        [DataMember(IsRequired = true)]
        public string GroupedBy { get; set; }
        [DataMember(IsRequired = true)]
        public string TitleDisplay { get; set; }
        [DataMember(IsRequired = true)]
        public string Yard { get; set; }
        /// <summary>
        /// OrderByString, OrderByDate and DispatchContainerStatus are not set in the constructor,
        /// so a new instance holds null, null and 0 for them.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string OrderByString { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime InServiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? OrderByDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TagExpiration { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? TagRenewalDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastMove { get; set; }
        [DataMember(IsRequired = true)]
        public long? LastTrip { get; set; }
        [DataMember(IsRequired = true)]
        public string ContainerType { get; set; }
        [DataMember(IsRequired = true)]
        public int DispatchContainerStatus { get; set; }

    }
}
