/*
 * Holds the figures of a buying activity report for one yard and date range. These are ticket
 * counts by state, paid and purchase amounts, and totals for each payment category split into
 * same-day and different-day parts. Every count and amount is nullable, yet the constructor sets
 * each one to 0, so null appears only when a sender sets it. No figure is computed here. Totals
 * are not checked against their same-day and different-day parts, so each value is only as
 * consistent as its producer made it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class BuyingActivityReportInformation
    {
        public BuyingActivityReportInformation()
        {
            // Zero rather than null is the default, so on an instance built in code an unset
            // figure cannot be told apart from a true zero.
            ClosedTickets = 0;
            HeldTickets = 0;
            PartialPaid = 0;
            FullyPaid = 0;
            TotalTickets = 0;
            PartialPaidTicketAmount = 0;
            FullyPaidTicketAmount = 0;
            TotalPaidAmount = 0;
            PurchaseAmountClosedTicket = 0;
            PurchaseAmountPartialTicket = 0;
            PurchaseAmountFullTicket = 0;
            TotalPurchaseAmount = 0;
            CheckPaymentTotal = 0;
            CheckPaidSameDay = 0;
            CheckPaidDifferentDay = 0;
            PrepaidPaymentsTotal = 0;
            PrepaidPaymentsSameDay = 0;
            // The data member name comes from the property name, so fixing the lowercase "day"
            // here would change the element name that peers read and write.
            PrepaidPaymentsDifferentday = 0;
            EzCashTotal = 0;
            EzCashSameDay = 0;
            EzCashDifferentDay = 0;
            CashTotal = 0;
            CashSameDay = 0;
            CashDifferentDay = 0;
            CreditCardTotal = 0;
            CreditCardSameDay = 0;
            CreditCardDifferentDay = 0;
            InvoiceTotal = 0;
            InvoiceSameDay = 0;
            InvoiceDifferentDay = 0;
            CashierTotalPaid = 0;
            CashierTotalSameDay = 0;
            CashierTotalDifferentDay = 0;
            // The write-off properties are declared in the opposite order to these assignments.
            // With no Order set, the serializer sorts members alphabetically, so neither order
            // affects the wire.
            WriteOffTotalPaid = 0;
            WriteOffSameDay = 0;
            WriteOffDifferentDay = 0;
            TransferredToAccountingTotal = 0;
            TransferredToAccountingSameDay = 0;
            TransferredToAccountingDifferentDay = 0;
            PayMethodDeductionTotal = 0;
            PayMethodDeductionSameDay = 0;
            PayMethodDeductionDifferentDay = 0;
            // Both dates default to the current local time, read in two separate calls. The
            // default range is therefore empty or a few ticks long until the caller sets real
            // start and end dates.
            StartDate = System.DateTime.Now;
            EndDate = System.DateTime.Now;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public int? ClosedTickets { get; set; }
        [DataMember(IsRequired = true)]
        public int? HeldTickets { get; set; }
        [DataMember(IsRequired = true)]
        public int? PartialPaid { get; set; }
        [DataMember(IsRequired = true)]
        public int? FullyPaid { get; set; }
        [DataMember(IsRequired = true)]
        public int? TotalTickets { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PartialPaidTicketAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? FullyPaidTicketAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TotalPaidAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PurchaseAmountClosedTicket { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PurchaseAmountPartialTicket { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PurchaseAmountFullTicket { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TotalPurchaseAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CheckPaymentTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CheckPaidSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CheckPaidDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PrepaidPaymentsTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PrepaidPaymentsSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PrepaidPaymentsDifferentday { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? EzCashTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? EzCashSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? EzCashDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CreditCardTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CreditCardSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CreditCardDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? InvoiceTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? InvoiceSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? InvoiceDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashierTotalPaid { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashierTotalSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? CashierTotalDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? WriteOffDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? WriteOffSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? WriteOffTotalPaid { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TransferredToAccountingTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TransferredToAccountingSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TransferredToAccountingDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PayMethodDeductionTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PayMethodDeductionSameDay { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? PayMethodDeductionDifferentDay { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
