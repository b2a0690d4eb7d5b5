/*
 * Records an action by a user on a ticket item at ActionDateTime. It repeats the item's commodity,
 * price, weights, quantity, amounts and reward figures, plus keys for the ticket, pay-to customer,
 * quote and general ledger transfer. The constructor starts TicketItemTaxLogs empty, and tax log
 * rows written with this entry go in that set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketItemLog
    {
        public TicketItemLog()
        {
            this.TicketItemTaxLogs = new HashSet<TicketItemTaxLog>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid UserId { get; set; }
        public System.Guid TicketItemId { get; set; }
        public System.Guid TicketHeadId { get; set; }
        public System.Guid CommodityId { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        /// <summary>
        /// Action is free text, and no fixed set of values is enforced here.
        /// </summary>
        public string Action { get; set; }
        public int Sequence { get; set; }
        public string PrintDescription { get; set; }
        public decimal Price { get; set; }
        public decimal PriceInAssignedCurrency { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal GrossWeight { get; set; }
        public decimal TareWeight { get; set; }
        public decimal NetWeight { get; set; }
        public decimal ExtendedAmount { get; set; }
        public decimal ExtendedAmountInAssignedCurrency { get; set; }
        public decimal Quantity { get; set; }
        /// <summary>
        /// Both values are nullable, so a log row can exist with neither a transfer date nor a
        /// ledger transfer log.
        /// </summary>
        public Nullable<System.DateTime> TransferDate { get; set; }
        public Nullable<System.Guid> GeneralLedgerTransferLogId { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
        public Nullable<System.Guid> QuoteCommodityId { get; set; }
        /// <summary>
        /// PayToCustomerId is only a key, since this class has no Customer reference to go with it.
        /// </summary>
        public Nullable<System.Guid> PayToCustomerId { get; set; }
        /// <summary>
        /// Decimal, matching TicketItem.PointsAwarded.
        /// </summary>
        public decimal PointsAwarded { get; set; }
        public int RewardPerUnit { get; set; }
    
        public virtual Commodity Commodity { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual GeneralLedgerTransferLog GeneralLedgerTransferLog { get; set; }
        public virtual QuoteCommodityXLink QuoteCommodityXLink { get; set; }
        public virtual TicketHead TicketHead { get; set; }
        public virtual TicketItem TicketItem { get; set; }
        public virtual User User { get; set; }
        public virtual ICollection<TicketItemTaxLog> TicketItemTaxLogs { get; set; }
    }
}
