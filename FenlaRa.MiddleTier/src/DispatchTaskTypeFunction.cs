/*
 * Groups task types under a named function that work orders select by id, with optional creating
 * and modifying user ids, a user created flag and a disabled flag.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class DispatchTaskTypeFunction
    {
        public DispatchTaskTypeFunction()
        {
            this.DispatchTaskTypes = new HashSet<DispatchTaskType>();
            this.DispatchWorkOrders = new HashSet<DispatchWorkOrder>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// Both user ids are optional; User and User1 are two separate references, and this class
        /// does not say which of them pairs with which id.
        /// </summary>
        public Nullable<System.Guid> CreatedByUserId { get; set; }
        public Nullable<System.Guid> LastModifiedUserId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool UserCreated { get; set; }
        public System.DateTime LastModified { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<DispatchTaskType> DispatchTaskTypes { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual ICollection<DispatchWorkOrder> DispatchWorkOrders { get; set; }
    }
}
