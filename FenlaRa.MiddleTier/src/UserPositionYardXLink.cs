/*
 * Ties a User, a Position and a Yard together in one record, holding each Guid key and a reference
 * to each record.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class UserPositionYardXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid UserId { get; set; }
        /// <summary>
        /// The Position key is spelled PostionId, and the Position reference below is a separate
        /// property.
        /// </summary>
        public System.Guid PostionId { get; set; }
        public System.Guid YardId { get; set; }
    
        public virtual Position Position { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
