/*
 * Flat record for one accounts-payable line of a ticket: the payee's name and address, the amounts
 * due and paid, the payment method and status codes, and the dates and users for paying, voiding
 * and due times. Each amount is held twice, once as a plain value and once in the assigned
 * currency. The class stores both as given and converts nothing.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice.Information.TicketHead.Api
{
    public class ApiAccountsPayableLineItem
    {
        public ApiAccountsPayableLineItem()
        {
            // Unlike the other ticket shapes, a new line item gets a fresh random Id here rather
            // than Guid.Empty.
            Id = Guid.NewGuid();
            TicketHeadId = Guid.Empty;
            CashierId = null;
            PayToId = Guid.Empty;

            PayToName = String.Empty;
            PayToFirstName = String.Empty;
            PayToLastName = String.Empty;
            PayToCompany = String.Empty;

            PayToAddr1 = String.Empty;
            PayToAddr2 = String.Empty;
            PayToCity = String.Empty;
            PayToState = String.Empty;
            PayToZip = String.Empty;

            // PaidDate, DueDate, VoidDate and PayAfterDate start null on a new instance, and so do
            // the paying, voiding and cashier ids.
            PaidDate = null;

            AmountDue = 0;
            AmountDueInAssignedCurrency = 0;

            PaidAmount = 0;
            PaidAmountInAssignedCurrency = 0;

            PaymentMethod = 0;
            PaidByUserId = null;

            YardId = null;

            PaymentStatus = 0;
            DueDate = null;
            VoidDate = null;
            VoidedByUserId = null;
            PayAfterDate = null;

            CreatedDate = DateHelper.Now();

            // RequirePayMethod starts at -1 rather than 0, so an unset value differs from a zero
            // that was assigned.
            RequirePayMethod = -1;

            UserId = Guid.Empty;

            VoidCashierId = null;

            TicketNumber = 0;

            CurrencyId = null;
            CurrencyCode = String.Empty;

            MailRequired = false;

            // ReceiptNumber starts null, while the other strings set here start empty; CheckNumber
            // is a nullable int that also starts null.
            ReceiptNumber = null;

            CheckNumber = null;
        }

        #region Properties

        public Guid Id { get; set; }
        public Guid TicketHeadId { get; set; }
        public int PaymentStatus { get; set; }
        public Guid PayToId { get; set; }
        public int PaymentMethod { get; set; }
        public DateTime CreatedDate { get; set; }
        public Decimal AmountDue { get; set; }
        public Decimal AmountDueInAssignedCurrency { get; set; }
        public DateTime? PaidDate { get; set; }
        public Decimal PaidAmount { get; set; }
        public Decimal PaidAmountInAssignedCurrency { get; set; }
        public Guid? PaidByUserId { get; set; }
        public DateTime? DueDate { get; set; }
        public DateTime? PayAfterDate { get; set; }
        public DateTime? VoidDate { get; set; }
        public Guid? VoidedByUserId { get; set; }
        public String PayToName { get; set; }
        public String PayToFirstName { get; set; }
        public String PayToLastName { get; set; }
        public String PayToCompany { get; set; }
        public String PayToAddr1 { get; set; }
        public String PayToAddr2 { get; set; }
        public String PayToCity { get; set; }
        public String PayToState { get; set; }
        public String PayToZip { get; set; }
        public Guid? YardId { get; set; }
        public Guid? CashierId { get; set; }
        public Int32 RequirePayMethod { get; set; }
        public Guid UserId { get; set; }
        public Guid? VoidCashierId { get; set; }
        public Int64 TicketNumber { get; set; }
        public Guid? CurrencyId { get; set; }
        public String CurrencyCode { get; set; }
        public Boolean MailRequired { get; set; }
        public String ReceiptNumber { get; set; }
        public Int32? CheckNumber { get; set; }
        /// <summary>
        /// CustomerNumber, CustomerName and Company get no default in the constructor, so each
        /// holds null on a new instance.
        /// </summary>
        public String CustomerNumber { get; set; }
        public String CustomerName { get; set; }
        public String Company { get; set; }
        #endregion
    }
}
