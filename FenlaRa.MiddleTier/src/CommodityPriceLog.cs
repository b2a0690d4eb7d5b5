/*
 * Logs one price entry for a commodity. It records who entered it, an optional customer and unit
 * of measure, the price type as an int, the price, the unit's name as text, and an optional begin
 * and end date. ReferenceId is required, while CustomerId and UnitOfMeasureId may be null.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class CommodityPriceLog
    {
        public System.Guid Id { get; set; }
        public System.Guid CommodityId { get; set; }
        public System.Guid UserId { get; set; }
        public Nullable<System.Guid> CustomerId { get; set; }
        public System.Guid ReferenceId { get; set; }
        public Nullable<System.Guid> UnitOfMeasureId { get; set; }
        public int CommodityPriceType { get; set; }
        public decimal Price { get; set; }
        public string UnitOfMeasure { get; set; }
        public System.DateTime EntryDate { get; set; }
        public Nullable<System.DateTime> BeginDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Customer Customer { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual User User { get; set; }
    }
}
