/*
 * Carries one checking account's settings as a WCF data contract: bank name, routing and account
 * numbers, the next check number, a priority, and the report form and print options used for its
 * checks. Every member is marked required, so DataContractSerializer rejects an incoming message
 * that omits any of them. The constructor's defaults apply only to objects built in code. A
 * deserialized instance gets its values from the message, because the serializer does not run the
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class CheckingAccountInformation
    {
        public CheckingAccountInformation()
        {
            // Id starts as a fresh Guid while YardId starts as Guid.Empty, so a new account has
            // its own key but no yard until the caller assigns one.
            Id = Guid.NewGuid();
            YardId = Guid.Empty;
            LastUpdate = DateHelper.Now();
            Name = string.Empty;
            Description = string.Empty;
            NextNo = 0;
            // GlAccountUdlvId, CurrencyId and CheckReportFormId are nullable and start as null
            // rather than Guid.Empty, so an unset link is told apart by null.
            GlAccountUdlvId = null;
            RouteNo = string.Empty;
            AcctNo = string.Empty;
            CurrencyId = null;
            PosiPay = false;
            AllowAchTransfer = false;
            IsDisabled = false;
            CheckNoChanges = false;
            CheckingAccountPriority = 0;
            CheckReportFormId = null;
            CheckReportName = string.Empty;
            ReportPrintCopies = 0;
            CheckReportListSequence = 0;
            CheckReportPrintIsPdf = false;
            BankName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime LastUpdate { get; set; }
        [DataMember(IsRequired = true)]
        public String Name { get; set; }
        [DataMember(IsRequired = true)]
        public String Description { get; set; }
        [DataMember(IsRequired = true)]
        public Int32 NextNo { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? GlAccountUdlvId { get; set; }
        [DataMember(IsRequired = true)]
        public String RouteNo { get; set; }
        [DataMember(IsRequired = true)]
        public String AcctNo { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CurrencyId { get; set; }
        [DataMember(IsRequired = true)]
        public Boolean PosiPay { get; set; }
        [DataMember(IsRequired = true)]
        public Boolean AllowAchTransfer { get; set; }
        [DataMember(IsRequired = true)]
        public Boolean IsDisabled { get; set; }
        [DataMember(IsRequired = true)] 
        public Boolean CheckNoChanges { get; set; }
        [DataMember(IsRequired = true)]
        public Int32 CheckingAccountPriority { get; set; }
        [DataMember(IsRequired = true)]
        public Int32 ReportPrintCopies { get; set; }
        [DataMember(IsRequired = true)]
        public Int32 CheckReportListSequence { get; set; }
        [DataMember(IsRequired = true)]
        public Boolean CheckReportPrintIsPdf { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CheckReportFormId { get; set; }
        [DataMember(IsRequired = true)]
        public String CheckReportName { get; set; }
        [DataMember(IsRequired = true)]
        public String BankName { get; set; }
    }
}
