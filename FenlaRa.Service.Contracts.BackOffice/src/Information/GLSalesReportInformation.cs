/*
 * Carries one general-ledger line of a sales report: the transaction type, the invoice it comes
 * from, the company and item, a GL account, and a debit and a credit amount. The constructor fills
 * each member with an empty, zero or current-date value.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GLSalesReportInformation
    {
        public GLSalesReportInformation()
        {
            TransactionType = string.Empty;
            InvoiceId = Guid.Empty;
            InvoiceNumber = 0L;
            InvoiceDate = DateHelper.Now();
            Company = string.Empty;
            ItemDescription = string.Empty;
            GLAccountId = Guid.Empty;
            GLAccountNumber = string.Empty;
            GLAccountDescription = string.Empty;
            // Debit and credit are separate members that both start at zero. For example, a line
            // with debit 150 and credit 0 contributes 150 when debits minus credits are taken.
            DebitAmount = decimal.Zero;
            CreditAmount = decimal.Zero;
        }

        #region Data Members

        [DataMember(IsRequired = true)]
        public string TransactionType { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InvoiceId { get; set; }

        [DataMember(IsRequired = true)]
        public long InvoiceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime InvoiceDate { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string ItemDescription { get; set; }

        /// <summary>
        /// GLAccountId is a nullable Guid, so null is a valid value on the wire. The constructor
        /// starts it at Guid.Empty, which is a different value from null, so a check for a missing
        /// account must handle both.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GLAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string GLAccountNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string GLAccountDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal DebitAmount { get; set; }

        [DataMember(IsRequired = true)]
        public decimal CreditAmount { get; set; }


        #endregion
    }
}
