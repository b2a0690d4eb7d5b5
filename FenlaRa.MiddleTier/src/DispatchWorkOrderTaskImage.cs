/*
 * Stores one image as a byte array for a task within a work order, with its creation time; the ids
 * and the references are held separately.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class DispatchWorkOrderTaskImage
    {
        public System.Guid Id { get; set; }
        public System.Guid WorkOrderId { get; set; }
        public System.Guid TaskId { get; set; }
        public byte[] Image { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual DispatchTask DispatchTask { get; set; }
        public virtual DispatchWorkOrder DispatchWorkOrder { get; set; }
    }
}
