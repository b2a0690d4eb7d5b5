/*
 * Snapshot of an item tax at ActionDateTime. It is tied both to the TicketItemTax it records and
 * to the TicketItemLog entry it was written with.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class TicketItemTaxLog
    {
        public System.Guid Id { get; set; }
        public System.Guid TicketItemTaxId { get; set; }
        public System.Guid SalesTaxId { get; set; }
        public string TaxName { get; set; }
        public decimal TaxPercent { get; set; }
        public System.DateTime DateApplied { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxAmountInAssignedCurrency { get; set; }
        public bool CustomerRateOverride { get; set; }
        public System.DateTime ActionDateTime { get; set; }
        /// <summary>
        /// A required Guid, so every tax log row carries the key of an item log entry.
        /// </summary>
        public System.Guid TicketItemLogId { get; set; }
        public string TaxCode { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual TicketItemLog TicketItemLog { get; set; }
        public virtual TicketItemTax TicketItemTax { get; set; }
    }
}
