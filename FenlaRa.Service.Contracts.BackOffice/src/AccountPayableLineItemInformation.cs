/*
 * Represents one payable line on a ticket. It holds the amount due and the amount paid, each both
 * as-is and in an assigned currency, plus the payee's name and address and the payment method and
 * status. It also holds the due, pay-after, paid and void timestamps, with the user and cashier
 * ids beside them. Nullable dates and Guids start as null; only Id and CreatedDate get real values
 * at construction. Two subclasses extend it with customer fields and a currency conversion log
 * item.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AccountPayableLineItemInformation
    {
        public AccountPayableLineItemInformation()
        {
            Id = Guid.NewGuid();
            TicketHeadId = Guid.Empty;
            CashierId = null;
            PayToId = Guid.Empty;
            PayToName = string.Empty;
            PayToFirstName = string.Empty;
            PayToLastName = string.Empty;
            PayToCompany = string.Empty;
            PayToAddr1 = string.Empty;
            PayToAddr2 = string.Empty;
            PayToCity = string.Empty;
            PayToState = string.Empty;
            PayToZip = string.Empty;
            PaidDate = null;
            AmountDue = 0;
            // Each amount has a twin in the assigned currency. Both start at zero, and nothing
            // here keeps them in step, so code that sets one must set the other itself.
            AmountDueInAssignedCurrency = 0;
            PaidAmount = 0;
            PaidAmountInAssignedCurrency = 0;
            // The this qualifier marks the property being assigned. The right-hand
            // PaymentMethod.None still resolves to the enum member, because C# binds a member
            // access through a name that is both a property and its type to the type's static
            // member.
            this.PaymentMethod = PaymentMethod.None;
            PaidByUserId = null;
            YardId = null;
            // PaymentStatus starts at Unknown rather than at any paid or due state.
            this.PaymentStatus = PaymentStatus.Unknown;
            DueDate = null;
            VoidDate = null;
            VoidedByUserId = null;
            PayAfterDate = null;
            // CreatedDate is non-nullable and is set from DateHelper at construction, so every
            // instance built in code carries a creation time.
            CreatedDate = DateHelper.Now();
            // RequirePayMethod starts at -1, unlike the other integer members, which start at 0,
            // so a test against zero does not match this default.
            RequirePayMethod = -1;
            this.UserId = Guid.Empty;
            VoidCashierId = null;
            this.TicketNumber = 0;
            CurrencyId = null;
            CurrencyCode = string.Empty;
            MailRequired = false;
            // ReceiptNumber and CheckNumber start as null, so readers must handle null rather than
            // an empty string or 0.
            ReceiptNumber = null;
            CheckNumber = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentStatus PaymentStatus { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CreatedDate { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDueInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal PaidAmountInAssignedCurrency { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PaidByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PayAfterDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToFirstName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToLastName { get; set; }

        [DataMember(IsRequired = true)]
        public String PayToCompany { get; set; }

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
        public Guid? YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? CashierId { get; set; }

        [DataMember(IsRequired = true)]
        public int RequirePayMethod { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }


        [DataMember(IsRequired = true)]
        public Guid? VoidCashierId { get; set; }
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }


        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        [DataMember(IsRequired = true)]
        public string CurrencyCode { get; set; }

        [DataMember(IsRequired = true)]
        public bool MailRequired { get; set; }
        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }
        [DataMember(IsRequired = true)]
        public int? CheckNumber { get; set; }
    }
}
