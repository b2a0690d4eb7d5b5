/*
 * Summarizes one ticket for payables: its status and number, operator, receipt numbers and
 * creation time, default pay method, customer and pay-to identity and address. It also carries
 * money totals, each paired with its assigned-currency amount. It is a flat data contract in which
 * every member is required on the wire, and the constructor supplies in-code defaults.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableTicketHeadInformation
    {
        public AccountPayableTicketHeadInformation()
        {
            TicketHeadId = Guid.Empty;
            // A newly built ticket head starts Open, with ticket number 0 and Guid.Empty for its
            // ids.
            TicketHeaderStatus = TicketHeaderStatus.Open;
            TicketNumber = 0;
            OperatorId = Guid.Empty;
            // ReceiptNumbers is allocated here so callers can add to it without a null check on
            // constructed instances. After deserialization, the list comes from the message
            // instead.
            ReceiptNumbers = new List<string>();
            // DateCreated is non-nullable and is stamped from DateHelper at construction.
            DateCreated = DateHelper.Now();
            // The default pay method here starts as Cash, whereas a line item's PaymentMethod
            // starts as None, so a ticket head and its line items do not share a default.
            DefaultPayMethod = PaymentMethod.Cash;
            CustomerId = Guid.Empty;
            CustomerCompany = string.Empty;
            CustomerFirstName = string.Empty;
            CustomerLastName = string.Empty;
            PayToId = Guid.Empty;
            PayToCompany = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            PayToAddr1 = string.Empty;
            PayToAddr2 = string.Empty;
            PayToCity = string.Empty;
            PayToState = string.Empty;
            PayToZip = string.Empty;
            // The totals, paid amounts, CashPaidToday and ApBalance all start at zero. No member
            // here is computed from another, so any relation between them is left to the code that
            // fills them.
            TotalAmount = 0;
            TotalAmountInAssignedCurrency = 0;
            AmountPaid = 0;
            AmountPaidInAssignedCurrency = 0;
            CashPaidToday = 0;
            ApBalance = 0;
            CurrencyCode = string.Empty;
            // CurrencyId is nullable and starts as null, while CurrencyCode starts empty, so no
            // currency is chosen by default.
            CurrencyId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public TicketHeaderStatus TicketHeaderStatus { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid OperatorId { get; set; }

        [DataMember(IsRequired = true)]
        public List<String> ReceiptNumbers { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentMethod DefaultPayMethod { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public String CustomerFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public String CustomerCompany { get; set; }

        [DataMember(IsRequired = true)]
        public String CustomerLastName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToLastName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToAddr1 { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToAddr2 { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToCity { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToState { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToZip { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TotalAmountInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CashPaidToday { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ApBalance { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountPaid { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountPaidInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public String CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
    }
}
