/*
 * Contract for one row listing a locked trip. It pairs the trip Id and number with the locking
 * user's name, the lock time, the workstation and the yard name.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TripUnlockViewerInformation
    {
        /// <summary>
        /// Id starts as Guid.Empty and LockedOn and LockedWorkstation start null, while LockedUser
        /// and YardName start as empty strings, so code reading these strings must check for null
        /// on one pair and for empty on the other.
        /// </summary>
        public TripUnlockViewerInformation()
        {
            Id = Guid.Empty;
            TripNumber = 0;
            LockedOn = null;
            LockedWorkstation = null;
            LockedUser = string.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long TripNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedUser { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
