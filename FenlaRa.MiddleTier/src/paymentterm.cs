/*
 * Describes one payment term: its name, abbreviation, value, grace and rule, and whether it is the
 * default. It also exposes the contracts and the two separate sets of customers that refer to it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class PaymentTerm
    {
        /// <summary>
        /// Starts each collection empty rather than null, so a new instance can take added items
        /// without a null check.
        /// </summary>
        public PaymentTerm()
        {
            this.ContractHeads = new HashSet<ContractHead>();
            this.Customers = new HashSet<Customer>();
            this.Customers1 = new HashSet<Customer>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public int Value { get; set; }
        public int Grace { get; set; }
        public bool IsDefault { get; set; }
        public int PaymentRule { get; set; }
    
        public virtual ICollection<ContractHead> ContractHeads { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Customer> Customers1 { get; set; }
    }
}
