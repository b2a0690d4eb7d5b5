/*
 * Joins one FreightRate to one Customer by required ids, so a rate can reach many customers and a
 * customer many rates.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public partial class FreightRateCustomerXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid FreightRateId { get; set; }
        public System.Guid CustomerId { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual FreightRate FreightRate { get; set; }
    }
}
