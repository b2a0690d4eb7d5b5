/*
 * Holds one row for viewing locked packing lists: the list's Id and number, the lock time and
 * workstation, the locking user as a display string rather than an id, and the yard name. The
 * constructor starts the two nullable lock fields as null and the strings as empty. Id starts as
 * Guid.Empty, not as a new Guid.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackListUnlockViewerInformation
    {
        public PackListUnlockViewerInformation()
        {
            Id = Guid.Empty;
            PackListNumber = 0;
            LockedOn = null;
            LockedWorkstation = null;
            LockedByUser = string.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedByUser { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
