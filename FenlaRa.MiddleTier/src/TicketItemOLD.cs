/*
 * Flat ticket item record with deductions held inline as DeductWeight and DeductDollarAmount
 * fields, not in separate rows. It has no currency fields and no related objects, and its
 * PointsAwarded is an int where TicketItem uses a decimal.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketItemOLD
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.Guid CommodityId { get; set; }
        public int Sequence { get; set; }
        public string PrintDescription { get; set; }
        public decimal Price { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal DeductWeight { get; set; }
        public string DeductWeightDescription { get; set; }
        public decimal DeductDollarAmount { get; set; }
        public string DeductDollarAmountDescription { get; set; }
        public decimal ExtendedAmount { get; set; }
        public string ScaleUsed { get; set; }
        public int PointsAwarded { get; set; }
        public int RewardPerUnit { get; set; }
        public System.DateTime DateCreated { get; set; }
    }
}
