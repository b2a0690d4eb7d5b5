/*
 * Entity for one currency: its code, description and a disabled flag, plus nine collections of
 * rows that reference it, from payable line items and customers to ticket heads and ticket item
 * taxes.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Currency
    {
        public Currency()
        {
            // The constructor starts every collection as an empty HashSet, so a new currency can
            // have related rows added at once without a null check.
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.Customers = new HashSet<Customer>();
            this.Denominations = new HashSet<Denomination>();
            this.Drawers = new HashSet<Drawer>();
            this.GeneralLedgerVendors = new HashSet<GeneralLedgerVendor>();
            this.GeneralOptions = new HashSet<GeneralOption>();
            this.TicketHeadCurrencyConversionLogs = new HashSet<TicketHeadCurrencyConversionLog>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketItemTaxes = new HashSet<TicketItemTax>();
        }
    
        public System.Guid Id { get; set; }
        /// <summary>
        /// Code is a plain string, with no length or uniqueness check in this class.
        /// </summary>
        public string Code { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// IsDisabled is only a flag; the related collections stay reachable whether or not it is
        /// set.
        /// </summary>
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Denomination> Denominations { get; set; }
        public virtual ICollection<Drawer> Drawers { get; set; }
        public virtual ICollection<GeneralLedgerVendor> GeneralLedgerVendors { get; set; }
        public virtual ICollection<GeneralOption> GeneralOptions { get; set; }
        public virtual ICollection<TicketHeadCurrencyConversionLog> TicketHeadCurrencyConversionLogs { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketItemTax> TicketItemTaxes { get; set; }
    }
}
