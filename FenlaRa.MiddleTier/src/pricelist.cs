/*
 * Names a price list that belongs to one yard. It holds its priced entries and the customer
 * assignments that use it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class PriceList
    {
        /// <summary>
        /// Both collections start empty instead of null.
        /// </summary>
        public PriceList()
        {
            this.CustomerPriceLists = new HashSet<CustomerPriceList>();
            this.PriceListValues = new HashSet<PriceListValue>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPopUpPrice { get; set; }
        public System.Guid YardId { get; set; }
    
        public virtual ICollection<CustomerPriceList> CustomerPriceLists { get; set; }
        public virtual Yard Yard { get; set; }
        public virtual ICollection<PriceListValue> PriceListValues { get; set; }
    }
}
