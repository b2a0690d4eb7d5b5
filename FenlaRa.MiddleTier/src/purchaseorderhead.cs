/*
 * Holds the header of a purchase order for a customer at a yard. It carries the order's number,
 * dates, status and notes, its void and lock details, its items and the tickets linked to it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class PurchaseOrderHead
    {
        public PurchaseOrderHead()
        {
            this.PurchaseOrderItems = new HashSet<PurchaseOrderItem>();
            this.TicketHeads = new HashSet<TicketHead>();
        }
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// OrderNumber is a long and is separate from the Guid Id. It is also separate from the
        /// customer-supplied CustomerOrderNumber and ShipToOrderNumber strings.
        /// </summary>
        public long OrderNumber { get; set; }
        public System.DateTime DateCreated { get; set; }
        /// <summary>
        /// BeginDate and EndDate may be null, unlike DateCreated and LastModified, which always
        /// hold a value.
        /// </summary>
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public bool IsFinished { get; set; }
        public bool AllowAddMaterials { get; set; }
        public int Status { get; set; }
        public string Notes { get; set; }
        public bool PrintNotes { get; set; }
        public string CustomerOrderNumber { get; set; }
        public string ShipToOrderNumber { get; set; }
        public System.DateTime LastModified { get; set; }
        public Nullable<System.Guid> CarrierId { get; set; }
        public Nullable<System.Guid> SellToId { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        /// <summary>
        /// LockedByUserId, LockedOn and LockedWorkstation are three separate nullable fields.
        /// Nothing in this class sets or clears them together, so a caller changing the lock
        /// updates all three.
        /// </summary>
        public Nullable<System.Guid> LockedByUserId { get; set; }
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
    
        /// <summary>
        /// There are three Customer references and three User references. The numbered names do not
        /// say which of the Guid keys above each one follows, so do not assume an order when using
        /// them.
        /// </summary>
        public virtual Customer Customer { get; set; }
        public virtual Customer Customer1 { get; set; }
        public virtual Customer Customer2 { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual User User2 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<PurchaseOrderItem> PurchaseOrderItems { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
    }
}
