/*
 * A container at a yard, optionally tied to a customer and an inventory item. It holds its system
 * and user-assigned numbers, status as an int, weights and unit, and creation, close and void
 * dates, which stay null until set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class Container
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public Nullable<System.Guid> CustomerId { get; set; }
        public Nullable<System.Guid> InventoryId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public Nullable<System.Guid> VoidedByUserId { get; set; }
        public long ContainerNumber { get; set; }
        public string UserAssignedNumber { get; set; }
        public string Description { get; set; }
        public string VehicleIdNumber { get; set; }
        public int ContainerStatus { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        /// <summary>
        /// NetWeight is stored separately. Nothing here keeps it equal to GrossWeight minus
        /// TareWeight, so code that changes one weight must update the others.
        /// </summary>
        public decimal NetWeight { get; set; }
        public string UnitOfMeasure { get; set; }
        public System.DateTime DateCreated { get; set; }
        public Nullable<System.DateTime> DateClosed { get; set; }
        public Nullable<System.DateTime> VoidDate { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Inventory Inventory { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
