/*
 * Stores a NextNumber counter for a Type and an optional yard; the class only holds the value, so
 * calling code does any advancing of it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class UniqueNumber
    {
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> YardId { get; set; }
        public string Type { get; set; }
        public long NextNumber { get; set; }
        public int NumberType { get; set; }
    
        public virtual Yard Yard { get; set; }
    }
}
