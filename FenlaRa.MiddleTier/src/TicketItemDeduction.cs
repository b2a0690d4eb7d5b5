/*
 * Holds one deduction on a ticket item, whether as a weight, a dollar amount in base and assigned
 * currency, or a percentage. Each amount has its own description, and the deduction keeps its
 * history in TicketItemDeductionLogs.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketItemDeduction
    {
        /// <summary>
        /// Starts the log set empty, so history rows can be added straight away.
        /// </summary>
        public TicketItemDeduction()
        {
            this.TicketItemDeductionLogs = new HashSet<TicketItemDeductionLog>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TicketItemId { get; set; }
        public decimal DeductWeight { get; set; }
        public string DeductWeightDescription { get; set; }
        public decimal DeductDollarAmount { get; set; }
        public decimal DeductDollarAmountInAssignedCurrency { get; set; }
        public string DeductDollarAmountDescription { get; set; }
        public int TicketItemDeductionStatus { get; set; }
        /// <summary>
        /// DeductionType and TicketItemDeductionStatus are plain ints, and no set of allowed values
        /// is enforced here.
        /// </summary>
        public int DeductionType { get; set; }
        /// <summary>
        /// An int holds whole percentages only, and nothing here bounds it to 0 through 100.
        /// </summary>
        public int PercentageAmount { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual TicketItem TicketItem { get; set; }
        public virtual ICollection<TicketItemDeductionLog> TicketItemDeductionLogs { get; set; }
    }
}
