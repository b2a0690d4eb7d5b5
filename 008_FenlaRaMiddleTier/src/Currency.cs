namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class Currency
    {
        public Currency()
        {
            this.AccountPayableLineItems = new HashSet<AccountPayableLineItem>();
            this.AccountsPayableCashiers = new HashSet<AccountsPayableCashier>();
            this.AccountsPayableChecks = new HashSet<AccountsPayableCheck>();
            this.CheckAccounts = new HashSet<CheckAccount>();
            this.CurrencyConversions = new HashSet<CurrencyConversion>();
            this.CurrencyConversions1 = new HashSet<CurrencyConversion>();
            this.Customers = new HashSet<Customer>();
            this.Denominations = new HashSet<Denomination>();
            this.Drawers = new HashSet<Drawer>();
            this.GeneralLedgerAccountNumbers = new HashSet<GeneralLedgerAccountNumber>();
            this.GeneralLedgerVendors = new HashSet<GeneralLedgerVendor>();
            this.GeneralOptions = new HashSet<GeneralOption>();
            this.TicketHeadCurrencyConversionLogs = new HashSet<TicketHeadCurrencyConversionLog>();
            this.TicketHeadCurrencyConversionLogs1 = new HashSet<TicketHeadCurrencyConversionLog>();
            this.TicketHeads = new HashSet<TicketHead>();
            this.TicketItemDeductionLogs = new HashSet<TicketItemDeductionLog>();
            this.TicketItemDeductions = new HashSet<TicketItemDeduction>();
            this.TicketItemLogs = new HashSet<TicketItemLog>();
            this.TicketItemTaxLogs = new HashSet<TicketItemTaxLog>();
            this.TicketItemTaxes = new HashSet<TicketItemTax>();
            this.TicketItems = new HashSet<TicketItem>();
        }
    
        public System.Guid Id { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool IsDisabled { get; set; }
    
        public virtual ICollection<AccountPayableLineItem> AccountPayableLineItems { get; set; }
        public virtual ICollection<AccountsPayableCashier> AccountsPayableCashiers { get; set; }
        public virtual ICollection<AccountsPayableCheck> AccountsPayableChecks { get; set; }
        public virtual ICollection<CheckAccount> CheckAccounts { get; set; }
        public virtual ICollection<CurrencyConversion> CurrencyConversions { get; set; }
        public virtual ICollection<CurrencyConversion> CurrencyConversions1 { get; set; }
        public virtual ICollection<Customer> Customers { get; set; }
        public virtual ICollection<Denomination> Denominations { get; set; }
        public virtual ICollection<Drawer> Drawers { get; set; }
        public virtual ICollection<GeneralLedgerAccountNumber> GeneralLedgerAccountNumbers { get; set; }
        public virtual ICollection<GeneralLedgerVendor> GeneralLedgerVendors { get; set; }
        public virtual ICollection<GeneralOption> GeneralOptions { get; set; }
        public virtual ICollection<TicketHeadCurrencyConversionLog> TicketHeadCurrencyConversionLogs { get; set; }
        public virtual ICollection<TicketHeadCurrencyConversionLog> TicketHeadCurrencyConversionLogs1 { get; set; }
        public virtual ICollection<TicketHead> TicketHeads { get; set; }
        public virtual ICollection<TicketItemDeductionLog> TicketItemDeductionLogs { get; set; }
        public virtual ICollection<TicketItemDeduction> TicketItemDeductions { get; set; }
        public virtual ICollection<TicketItemLog> TicketItemLogs { get; set; }
        public virtual ICollection<TicketItemTaxLog> TicketItemTaxLogs { get; set; }
        public virtual ICollection<TicketItemTax> TicketItemTaxes { get; set; }
        public virtual ICollection<TicketItem> TicketItems { get; set; }
    }
}
