/*
 * Contract linking one dispatch task to one container by their Ids, with display strings for both
 * and an entry date.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class DispatchTaskContainerXLinkInformation
    {
        /// <summary>
        /// Only Id is freshly generated; both foreign Ids start as Guid.Empty. Container and Task
        /// start null and EntryDate keeps DateTime.MinValue, the default for DateTime.
        /// </summary>
        public DispatchTaskContainerXLinkInformation()
        {
            Id = Guid.NewGuid();
            DispatchTaskId = Guid.Empty;
            ContainerId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid DispatchTaskId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContainerId { get; set; }

        [DataMember(IsRequired = true)]
        public string Container { get; set; }

        [DataMember(IsRequired = true)]
        public string Task { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
    }
}
