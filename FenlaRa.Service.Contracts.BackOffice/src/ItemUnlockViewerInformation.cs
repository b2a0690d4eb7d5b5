/*
 * Describes one locked item for an unlock viewer: the item's id and number, who locked it, when,
 * from which workstation, and in which yard. DataContractSerializer does not run constructors when
 * deserializing, so these defaults apply only to instances built in code.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ItemUnlockViewerInformation
    {
        public ItemUnlockViewerInformation()
        {
            this.Id = Guid.Empty;
            this.ItemNumber = string.Empty;
            // LockedOn and LockedWorkstation start null while the other strings start as
            // string.Empty, so readers must check these two for null before use.
            this.LockedOn = null;
            this.LockedWorkstation = null;
            this.LockedByUser = string.Empty;
            this.YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string ItemNumber { get; set; }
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
