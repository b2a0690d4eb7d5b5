/*
 * A tier row for a commodity, pairing an int ThresholdQuantity with a TierPrice and an AddPrice.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CommodityPricing
    {
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        public int ThresholdQuantity { get; set; }
        public decimal AddPrice { get; set; }
        public decimal TierPrice { get; set; }
    
        public virtual Commodity Commodity { get; set; }
    }
}
