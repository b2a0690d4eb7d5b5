/*
 * Holds one accounts payable payment as an API object. It carries the payee's id and name fields,
 * the amount, method, rounding, drawer, yard, currency and accounting-transfer state. A check and
 * a list of line items hang off it. The constructor seeds each member, so a new instance has empty
 * strings for the payee fields, zero amounts, null optional ids, a non-null Check and an empty
 * item list.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.Information.Check.Api;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api;


namespace FenlaRa.Service.Contracts.BackOffice.Information.AccountsPayableCashier.Api
{
    public class ApiAccountsPayableCashier
    {
        public ApiAccountsPayableCashier()
        {
            // Each new instance gets a fresh Guid, so two objects built here never share an Id
            // unless a caller overwrites one.
            Id = Guid.NewGuid();
            PayToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToCustomerName = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            // PaidDate is nullable but starts at whatever DateHelper.Now() returns, so a new
            // record always carries a date until a caller clears or replaces it.
            PaidDate = DateHelper.Now();
            AmountPaid = 0;
            PaymentMethod = 0;
            UserId = Guid.Empty;
            CashDrawerId = null;
            YardId = null;
            ReceiptNumber = string.Empty;
            TransferredToAccounting = false;
            DateTransferredToAccounting = null;
            RoundAmount = 0;
            RoundAction = 0;
            // Operator and Drawer start null, unlike the payee name strings, which start empty, so
            // code reading them must allow for null.
            Operator = null;
            Drawer = null;
            CashRemainderPaid = 0;
            CurrencyId = null;
            // The factor starts at 0, not 1, so an amount multiplied by the default becomes 0 (100
            // × 0 = 0) until a real factor is set.
            CurrencyConversionFactor = 0;
            InvoiceHeadId = null;
            IsVoid = false;
            // Check and the item list start non-null, so callers can set check fields or call Add
            // right away.
            Check = new ApiAccountsPayableCheck();
            AccountesPayableLineItemCollection = new List<ApiAccountsPayableLineItem>();
        }

        public Guid Id { get; set; }
        public decimal AmountPaid { get; set; }
        public DateTime? PaidDate { get; set; }
        public string ReceiptNumber { get; set; }
        public decimal RoundAmount { get; set; }
        public int RoundAction { get; set; }
        public Guid PayToId { get; set; }
        public string PayToCompany { get; set; }
        public string PayToCustomerName { get; set; }
        public string PayToFirstName { get; set; }
        public string PayToLastName { get; set; }
        public Guid? CashDrawerId { get; set; }
        public Guid UserId { get; set; }
        public int PaymentMethod { get; set; }
        public Guid? YardId { get; set; }
        public bool TransferredToAccounting { get; set; }
        public DateTime? DateTransferredToAccounting { get; set; }
        public string Operator { get; set; }
        public string Drawer { get; set; }
        public decimal CashRemainderPaid { get; set; }
        public Guid? CurrencyId { get; set; }
        public decimal CurrencyConversionFactor { get; set; }
        public Guid? InvoiceHeadId { get; set; }
        public bool IsVoid { get; set; }
        public ApiAccountsPayableCheck Check { get; set; }

        public List<ApiAccountsPayableLineItem> AccountesPayableLineItemCollection { get; set; }

    }
}
