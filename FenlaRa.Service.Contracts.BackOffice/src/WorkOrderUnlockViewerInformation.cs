/*
 * Carries the lock details of one work order as a WCF data contract: its Id and number, the
 * locking user as text, the lock time and workstation, and the yard name, all marked required for
 * DataContractSerializer.
 */
using System;
using System.ServiceModel;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts;
using FenlaRa.Service;


namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class WorkOrderUnlockViewerInformation
    {
        public WorkOrderUnlockViewerInformation()
        {
            Id = Guid.Empty;
            WorkOrderNumber = 0;
            // LockedOn and LockedWorkstation start null, while LockedUser and YardName start as
            // String.Empty, so these fields differ in how they show "not set".
            LockedOn = null;
            LockedWorkstation = null;
            LockedUser = String.Empty;
            YardName = String.Empty;
            
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public long WorkOrderNumber { get; set; }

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
