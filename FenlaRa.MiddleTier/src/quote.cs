/*
 * Holds a price quote for a customer at a yard. It carries its number, expiry, creator, review and
 * disabled flags, and its quoted commodities.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class Quote
    {
        public Quote()
        {
            this.QuoteCommodityXLinks = new HashSet<QuoteCommodityXLink>();
        }
        public System.Guid Id { get; set; }
        public System.Guid CustomerId { get; set; }
        public System.Guid YardId { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Expiration is not nullable, so every quote carries an expiry date.
        /// </summary>
        public System.DateTime Expiration { get; set; }
        public long QuoteNumber { get; set; }
        public System.Guid CreatedByUserId { get; set; }
        public bool IsReviewed { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual Customer Customer { get; set; }
        public virtual User User { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<QuoteCommodityXLink> QuoteCommodityXLinks { get; set; }
    }
}
