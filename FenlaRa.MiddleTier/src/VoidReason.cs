/*
 * Records a void reason: a reference key, an optional user list value key, a description, an
 * integer void type and an entry date. A reason can point to another through
 * AssociatedVoidReasonId and a self-typed reference, and it holds a set of reasons of its own
 * type.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class VoidReason
    {
        /// <summary>
        /// Creates only the self-typed collection, so the single VoidReason2 reference starts null.
        /// </summary>
        public VoidReason()
        {
            this.VoidReason1 = new HashSet<VoidReason>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid ReferenceId { get; set; }
        public Nullable<System.Guid> UserListValueId { get; set; }
        public string Description { get; set; }
        public int VoidType { get; set; }
        public System.DateTime EntryDate { get; set; }
        public Nullable<System.Guid> AssociatedVoidReasonId { get; set; }
    
        public virtual ICollection<VoidReason> VoidReason1 { get; set; }
        public virtual VoidReason VoidReason2 { get; set; }
    }
}
