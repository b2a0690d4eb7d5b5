/*
 * Describes a sales invoice for transfer. Invoice is a group whose Items list holds the invoice
 * lines, with header, customer and currency data alongside. Each InvoiceItem carries its own list
 * of accounts, tagged by account type. CustomerInformation holds the customer's numbers, name,
 * address and phone.
 */
using System;
using System.Collections.Generic;
using FenlaRa.GeneralLedger.Objects.BaseClasses;
using FenlaRa.GeneralLedger.Objects.Enumerations;

namespace FenlaRa.GeneralLedger.Objects
{
    /// <summary>
    /// A sales invoice; its Items are InvoiceItems.
    /// </summary>
    public class Invoice : GeneralLedgerGroupObject
    {
        public Guid Id { get; set; }

        public string InvoiceNumber { get; set; }

        public InvoiceType InvoiceType { get; set; }

        public DateTime Date { get; set; }

        public string InvoiceTo { get; set; }

        public CustomerInformation CustomerInformation { get; set; }

        public string ContractNumber { get; set; }

        public string PONumber { get; set; }

        public string Memo { get; set; }

        public string TaxCode { get; set; }

        public string AccountsReceivableAccount { get; set; }

        public decimal CurrencyFactor { get; set; }

        public string DefaultCurrencyCode { get; set; }

        public string ReceivableCurrencyCode { get; set; }

        public decimal AdjustmentAmount { get; set; }
    }

    public class InvoiceItem : GeneralLedgerObjectBase
    {
        /// <summary>
        /// The new modifier hides the base class Id. Code that sees the item as
        /// GeneralLedgerObjectBase reads the base Id, not this one, so the two values can differ.
        /// </summary>
        public new Guid Id { get; set; }

        public string Item { get; set; }

        public string Description { get; set; }

        public decimal Quantity { get; set; }

        public decimal Weight { get; set; }

        public string UnitOfMeasure { get; set; }

        public string TaxCode { get; set; }

        public string ClassCodeId { get; set; }

        public string MillTicketNumber { get; set; }

        public decimal InventoryCost { get; set; }

        public string CommodityType { get; set; }

        /// <summary>
        /// No constructor creates this list, so it stays null until assigned, and callers must
        /// check before adding to it.
        /// </summary>
        public List<Account> AccountList { get; set; }
    }

    /// <summary>
    /// Pairs an account name with the role it plays for the item, as given by TransferAccountType.
    /// </summary>
    public class Account
    {
        public TransferAccountType AccountType { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// The customer an invoice is made out to.
    /// </summary>
    public class CustomerInformation
    {
        public string CustomerNumber { get; set; }

        public string AcctCustomerNumber { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Phone { get; set; }

        public bool IsRelated { get; set; }
    }
}
