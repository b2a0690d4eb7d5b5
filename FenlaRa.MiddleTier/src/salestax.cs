/*
 * Defines one tax for a yard: its name, its percent, whether it is paid or collected, an optional
 * type and account value, and an optional link to another tax it is applied on top of. It also
 * collects the customer, invoice and ticket item records that use it.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.MiddleTier
{
    public class SalesTax
    {
        public SalesTax()
        {
            this.CustomerSalesTaxes = new HashSet<CustomerSalesTax>();
            this.InvoiceHeadSalesTaxXLinks = new HashSet<InvoiceHeadSalesTaxXLink>();
            // Like every collection here, this one starts empty rather than null.
            this.SalesTax1 = new HashSet<SalesTax>();
            this.TicketItemTaxes = new HashSet<TicketItemTax>();
        }
        public System.Guid Id { get; set; }
        public System.Guid YardId { get; set; }
        /// <summary>
        /// A nullable key to another SalesTax, so one tax can be applied on top of another. Nothing
        /// here prevents a chain that leads back to the same tax.
        /// </summary>
        public Nullable<System.Guid> TaxOnPreviousTaxId { get; set; }
        public bool PayTax { get; set; }
        public bool CollectTax { get; set; }
        public decimal TaxPercent { get; set; }
        public string TaxName { get; set; }
        public Nullable<System.Guid> GlAccountUdlvId { get; set; }
        public Nullable<System.Guid> SalesTaxTypeId { get; set; }
    
        public virtual ICollection<CustomerSalesTax> CustomerSalesTaxes { get; set; }
        public virtual ICollection<InvoiceHeadSalesTaxXLink> InvoiceHeadSalesTaxXLinks { get; set; }
        public virtual Yard Yard { get; set; }
        /// <summary>
        /// SalesTax1 and SalesTax2 are a collection and a single reference of this same type. The
        /// numbered names do not state which one follows TaxOnPreviousTaxId.
        /// </summary>
        public virtual ICollection<SalesTax> SalesTax1 { get; set; }
        public virtual SalesTax SalesTax2 { get; set; }
        public virtual SalesTaxType SalesTaxType { get; set; }
        public virtual UserDefinedListValue UserDefinedListValue { get; set; }
        public virtual ICollection<TicketItemTax> TicketItemTaxes { get; set; }
    }
}
