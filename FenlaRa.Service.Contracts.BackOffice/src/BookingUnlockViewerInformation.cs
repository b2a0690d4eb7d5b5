/*
 * Carries one locked booking's details for display: its id, number, yard name, lock time and
 * workstation. The locking user is plain text here, where BookingInformation holds a Guid?
 * LockedByUserId.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class BookingUnlockViewerInformation
    {
        public BookingUnlockViewerInformation()
        {
            // Id starts as Guid.Empty, not a generated Guid, so a caller must copy in the real
            // booking id.
            Id = Guid.Empty;
            BookingNumber = string.Empty;
            LockedOn = null;
            LockedWorkstation = null;
            LockedByUser = string.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string BookingNumber { get; set; }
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
