/*
 * Stores one sales tax on an invoice head, with its decimal amount and percent and a SalesTax
 * navigation.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class InvoiceHeadSalesTaxXLink
    {
        public System.Guid Id { get; set; }
        public System.Guid InvoiceHeadId { get; set; }
        public System.Guid SalesTaxId { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal TaxPercent { get; set; }
    
        public virtual SalesTax SalesTax { get; set; }
    }
}
