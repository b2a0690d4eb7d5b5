/*
 * Links one message to one customer and records whether and when that customer viewed it; Viewed
 * and LastViewed are set independently.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class MessageAssignment
    {
        public System.Guid Id { get; set; }
        public System.Guid MessageId { get; set; }
        public System.Guid CustomerId { get; set; }
        public bool Viewed { get; set; }
        public Nullable<System.DateTime> LastViewed { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual Message Message { get; set; }
    }
}
