/*
 * Holds one row of a check register report: check number, amount, payee and address, check account
 * and GL account names, status, paid and void dates, and the ticket the check paid. Every member
 * is a required data member, so DataContractSerializer rejects incoming data that lacks any of
 * them. With no Order given, the serializer writes members alphabetically, not in declaration
 * order.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class CheckRegisterReportInformation
    {
        /// <summary>
        /// These defaults apply only to objects built in code, because DataContractSerializer
        /// creates deserialized instances without calling constructors, so the defaults never fill
        /// gaps in received data.
        /// </summary>
        public CheckRegisterReportInformation()
        {

            AccountPayableCheckId = Guid.Empty;
            // PaidDate is a non-nullable DateTime, so it starts at whatever DateHelper.Now()
            // returns rather than empty, while VoidDate starts null.
            PaidDate = DateHelper.Now();
            TicketNumber = 0;
            VoidTicketNumber = 0;
            CustomerNumber = string.Empty;
            CheckNumber = 0;
            Amount = 0;
            ExtendedAmount = 0;
            CommodityPrintDescription = string.Empty;
            TicketAmount = 0;
            PayToTheOrderOf = string.Empty;
            PayToId = Guid.Empty;
            Memo = string.Empty;
            Company = string.Empty;
            Address1 = string.Empty;
            Address2 = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            CheckStatus = string.Empty;
            VoidDate = null;
            CheckAccountName = string.Empty;
            GroupParameter = string.Empty;
            GlAccountName = string.Empty;
            CheckAccountId = Guid.Empty;
            ReceiptNumber = string.Empty;
            TicketItemId = Guid.Empty;
            TicketHeadId = Guid.Empty;
            Cleared = false;
            
        }
        [DataMember(IsRequired = true)]
        public int CheckNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true)]
        public string PayToTheOrderOf { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }
        [DataMember(IsRequired = true)]
        public string Memo { get; set; }
        [DataMember(IsRequired = true)]
        public string Company { get; set; }
        [DataMember(IsRequired = true)]
        public string Address1 { get; set; }
        [DataMember(IsRequired = true)]
        public string Address2 { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckStatus { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAccountName { get; set; }
        /// <summary>
        /// TicketNumber and VoidTicketNumber are long while CheckNumber is int, so a value above
        /// 2,147,483,647 fits a ticket number but not a check number.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public long VoidTicketNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime PaidDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TicketAmount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }
        /// <summary>
        /// Null here means no void date. CheckStatus is a separate string, and nothing in this
        /// class ties it to VoidDate.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }
        [DataMember(IsRequired = true)]
        public string GroupParameter { get; set; }
        [DataMember(IsRequired = true)]
        public string GlAccountName { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityPrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public Guid AccountPayableCheckId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CheckAccountId { get; set; }

        [DataMember(IsRequired = true)]
        public string ReceiptNumber { get; set; }
        /// <summary>
        /// TicketItemId and TicketHeadId start as Guid.Empty, as does every other Guid member here,
        /// so on a code-built instance Guid.Empty marks a link not yet assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }
        [DataMember(IsRequired = true)]
        public bool Cleared { get; set; }


    }
}
