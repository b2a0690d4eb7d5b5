/*
 * Carries one check payment row for a cleared and uncleared payments report: amount, check status,
 * number, date and account, yard, customer, payee, receipt and ticket.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ClearedUnClearedPaymentsInformation
    {
        public ClearedUnClearedPaymentsInformation()
        {
            Amount = 0.0M;
            // CheckStatus is a plain int starting at 0; nothing in this class gives names to its
            // values.
            CheckStatus = 0;
            // PaidDate is nullable yet starts at DateHelper.Now() rather than null, like
            // CheckDate, so a row built in code has a paid date until a caller clears it.
            PaidDate = DateHelper.Now();
            CheckDate = DateHelper.Now();
            CheckNumber = 0;
            CheckAccountId = Guid.Empty;
            CheckAccountName = string.Empty;
            // YardId is a Guid? but starts as Guid.Empty, so HasValue is true on a new row; code
            // testing for no yard must check for Guid.Empty as well as null.
            YardId = Guid.Empty;
            YardName = string.Empty;
            CustomerNumber = string.Empty;
            PayToCustomerName = string.Empty;
            PayToTheOrderOf = string.Empty;
            ReceiptNumber = string.Empty;
            TicketNumber = 0L;
        }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckStatus { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PaidDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime CheckDate { get; set; }

        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string CheckAccountName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomerName { get; set; }


        [DataMember(IsRequired = true)]
        public string PayToTheOrderOf { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
    }
}
