/*
 * Stores one fingerprint image as a byte array, optionally tied to a customer.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class Fingerprint
    {
        public System.Guid Id { get; set; }
        public Nullable<System.Guid> CustomerId { get; set; }
        public byte[] Image { get; set; }
    
        public virtual Customer Customer { get; set; }
    }
}
