/*
 * Joins one FreightRate to one Yard by required ids, so a rate can be offered at several yards.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class FreightRateYardXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid FreightRateId { get; set; }
        public System.Guid YardId { get; set; }
    
        public virtual FreightRate FreightRate { get; set; }
        public virtual Yard Yard { get; set; }
    }
}
