/*
 * Describes one denomination of a currency with a decimal Factor, and gathers the cash drawer
 * counts that refer to it.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Denomination
    {
        /// <summary>
        /// Starts with an empty set, so a fresh instance can enumerate or add cash drawer counts
        /// without a null check.
        /// </summary>
        public Denomination()
        {
            this.CashDrawerCounts = new HashSet<CashDrawerCount>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid CurrencyId { get; set; }
        public string Description { get; set; }
        public decimal Factor { get; set; }
    
        public virtual ICollection<CashDrawerCount> CashDrawerCounts { get; set; }
        public virtual Currency Currency { get; set; }
    }
}
