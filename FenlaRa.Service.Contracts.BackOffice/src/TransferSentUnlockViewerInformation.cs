/*
 * Reports who holds the lock on a sent transfer and where: the transfer's Id and number, the
 * locking user, the lock time and workstation, and the yard name. In a new instance LockedOn and
 * LockedWorkstation start null while LockedByUser and YardName start empty, so a null check alone
 * does not cover every lock field.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TransferSentUnlockViewerInformation
    {
        public TransferSentUnlockViewerInformation()
        {
            // set initial values here...
            Id = Guid.Empty;
            TransferNumber = 0;
            LockedOn = null;
            LockedWorkstation = null;
            LockedByUser = String.Empty;
            YardName = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }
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
