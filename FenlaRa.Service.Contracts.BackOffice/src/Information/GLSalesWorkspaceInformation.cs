/*
 * Carries one invoice's working row for general-ledger sales posting. It holds transaction type,
 * invoice id, number and date, company, amount, description and COGS, with an id, account text and
 * description for each of four account groups named GLARAcct, GLInvAcct, GLSalesAcct and
 * GLCOGSAcct. The constructor sets these to empty, zero or Guid.Empty and stamps the invoice date
 * with DateHelper.Now().
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class GLSalesWorkspaceInformation
    {
        public GLSalesWorkspaceInformation()
        {
            TransactionType = string.Empty;
            InvoiceHeadId = Guid.Empty;
            InvoiceNumber = 0L;
            InvoiceDate = DateHelper.Now();
            Company = string.Empty;
            // Amount and COGS are separate decimals, and the class does not compute one from the
            // other.
            Amount = decimal.Zero;
            Description = string.Empty;
            COGS = decimal.Zero;
            // Each account group is a triple of id, account text and description, all starting
            // empty, so the row carries an account's text as well as its key.
            GLARAcctId = Guid.Empty;
            GLARAcct = string.Empty;
            GLARAcctDesc = string.Empty;
            GLInvAcctId = Guid.Empty;
            GLARAcct = string.Empty;
            GLARAcctDesc = string.Empty;
            GLInvAcctId = Guid.Empty;
            GLInvAcct = string.Empty;
            GLInvAcctDesc = string.Empty;
            GLSalesAcctId = Guid.Empty;
            GLSalesAcct = string.Empty;
            GLSalesAcctDesc = string.Empty;
            GLCOGSAcctId = Guid.Empty;
            GLCOGSAcct = string.Empty;
            GLCOGSAcctDesc = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string TransactionType { get; set; }
        [DataMember(IsRequired = true)]
        public Guid InvoiceHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public long InvoiceNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime InvoiceDate { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public decimal COGS { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GLARAcctId { get; set; }
        [DataMember(IsRequired = true)]
        public string GLARAcct { get; set; }
        [DataMember(IsRequired = true)]
        public string GLARAcctDesc { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GLInvAcctId { get; set; }
        [DataMember(IsRequired = true)]
        public string GLInvAcct { get; set; }
        [DataMember(IsRequired = true)]
        public string GLInvAcctDesc { get; set; }
        /// <summary>
        /// The GLSalesAcctId and GLCOGSAcctId ids are nullable Guids, while GLARAcctId and
        /// GLInvAcctId are not, so only the first two can be null. The constructor starts all four
        /// at Guid.Empty, which is not null, so code testing for a missing account must check for
        /// both values.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? GLSalesAcctId { get; set; }
        [DataMember(IsRequired = true)]
        public string GLSalesAcct { get; set; }
        [DataMember(IsRequired = true)]
        public string GLSalesAcctDesc { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GLCOGSAcctId { get; set; }
        [DataMember(IsRequired = true)]
        public string GLCOGSAcct { get; set; }
        [DataMember(IsRequired = true)]
        public string GLCOGSAcctDesc { get; set; }

    }
}
