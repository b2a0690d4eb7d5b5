/*
 * Holds one tax on a ticket item: the SalesTax it came from, its name, code and percent as stored
 * at DateApplied, and the amount in base and assigned currency. Its history goes in
 * TicketItemTaxLogs, which the constructor starts empty.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class TicketItemTax
    {
        public TicketItemTax()
        {
            this.TicketItemTaxLogs = new HashSet<TicketItemTaxLog>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid TicketItemId { get; set; }
        public System.Guid SalesTaxId { get; set; }
        public string TaxName { get; set; }
        /// <summary>
        /// TaxPercent and TaxAmount are stored apart, and nothing here recomputes the amount when
        /// the percent changes.
        /// </summary>
        public decimal TaxPercent { get; set; }
        public System.DateTime DateApplied { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxAmountInAssignedCurrency { get; set; }
        /// <summary>
        /// Plain flag, and this class gives it no effect on any other field.
        /// </summary>
        public bool CustomerRateOverride { get; set; }
        public string TaxCode { get; set; }
        public Nullable<System.Guid> CurrencyId { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual TicketItem TicketItem { get; set; }
        public virtual ICollection<TicketItemTaxLog> TicketItemTaxLogs { get; set; }
        public virtual SalesTax SalesTax { get; set; }
    }
}
