/*
 * Pairs a yard and a user by Guid key, with navigations to both.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class ScannedPack
    {
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        public System.Guid UserId { get; set; }
    
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
