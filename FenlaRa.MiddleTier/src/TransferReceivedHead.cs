/*
 * Records receipt of a sent transfer at a yard: who accepted it, when it was delivered, its
 * weights and unit, status, type and numbers. It also holds lock fields and the received items,
 * which start as an empty set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TransferReceivedHead
    {
        public TransferReceivedHead()
        {
            this.TransferReceivedItems = new HashSet<TransferReceivedItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TransferSentHeadId { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid AcceptedByUserId { get; set; }
        public System.DateTime DateDelivered { get; set; }
        /// <summary>
        /// Weights are stored apart. 40,000 gross and 15,000 tare fit a net of 25,000, but nothing
        /// here checks it.
        /// </summary>
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public int TransferReceivedStatus { get; set; }
        public long TransferNumber { get; set; }
        public int ShipmentType { get; set; }
        /// <summary>
        /// The three lock fields are nullable or free text, and nothing here keeps them in step, so
        /// set or clear them together.
        /// </summary>
        public Nullable<System.Guid> LockedByUserId { get; set; }
        public Nullable<System.DateTime> LockedOn { get; set; }
        public string LockedWorkstation { get; set; }
        public string InternalTransferNumber { get; set; }
        /// <summary>
        /// The scale unit text and its nullable key sit beside UnitOfMeasure, and the class does
        /// not match them.
        /// </summary>
        public string ScaleUnitOfMeasure { get; set; }
        public Nullable<System.Guid> ScaleUnitOfMeasureId { get; set; }
    
        public virtual TransferSentHead TransferSentHead { get; set; }
        /// <summary>
        /// User and User1 share a type, so the compiler will not catch one used for the other.
        /// </summary>
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<TransferReceivedItem> TransferReceivedItems { get; set; }
    }
}
