/*
 * Ties a commodity and a unit of measure to a count of reward points and a reward level, with
 * navigations to both.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CommodityReward
    {
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        public System.Guid UomId { get; set; }
        public int Points { get; set; }
        public int RewardLevel { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
