/*
 * Holds one entry of a price list: an amount and operator for one commodity in one unit of
 * measure, valid between a begin date and an end date.
 */
using System;

namespace FenlaRa.MiddleTier
{
    public class PriceListValue
    {
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        public string Description { get; set; }
        public System.Guid PriceListId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public string Operator { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// BeginDate and EndDate are not nullable, so every entry carries both dates even when
        /// NoExpiration is set. The class leaves readers to decide which of them applies.
        /// </summary>
        public System.DateTime BeginDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public bool NoExpiration { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual PriceList PriceList { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
