/*
 * Header of a numbered pack list under a contract, with its creator, creation date, seal number
 * and int status, holding its items and related shipment heads. The three Locked fields record who
 * holds a lock, when, and from which workstation. They are nullable or strings and are set
 * independently, so this class does not keep them consistent.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class PackListHead
    {
        public PackListHead()
        {
            this.PackListItems = new HashSet<PackListItem>();
            this.ShipmentHeads = new HashSet<ShipmentHead>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid ContractHeadId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public long PackListNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        public string SealNumber { get; set; }
        public int PackListStatus { get; set; }
        public Nullable<System.Guid> LockedByUserId { get; set; }
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
    
        public virtual ContractHead ContractHead { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual ICollection<PackListItem> PackListItems { get; set; }
        public virtual ICollection<ShipmentHead> ShipmentHeads { get; set; }
    }
}
