/*
 * Snapshot of a deduction at ActionDateTime, repeating its amounts, descriptions, type and
 * percentage. It holds keys to both the deduction and its ticket item.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketItemDeductionLog
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketItemDeductionId { get; set; }
        /// <summary>
        /// The item key is stored beside TicketItemDeductionId, so a log row reaches its item
        /// without going through the deduction, and the class does not check that both lead to the
        /// same item.
        /// </summary>
        public System.Guid TicketItemId { get; set; }
        public decimal DeductWeight { get; set; }
        public string DeductWeightDescription { get; set; }
        public decimal DeductDollarAmount { get; set; }
        public decimal DeductDollarAmountInAssignedCurrency { get; set; }
        public string DeductDollarAmountDescription { get; set; }
        public int DeductionType { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        public int PercentageAmount { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual TicketItem TicketItem { get; set; }
        public virtual TicketItemDeduction TicketItemDeduction { get; set; }
    }
}
