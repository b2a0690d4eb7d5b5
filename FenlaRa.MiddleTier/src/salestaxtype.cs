/*
 * Names a category of sales tax with a description, and collects the sales taxes that use it. The
 * collection starts empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class SalesTaxType
    {
        public SalesTaxType()
        {
            this.SalesTaxes = new HashSet<SalesTax>();
        }
        public System.Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    
        public virtual ICollection<SalesTax> SalesTaxes { get; set; }
    }
}
