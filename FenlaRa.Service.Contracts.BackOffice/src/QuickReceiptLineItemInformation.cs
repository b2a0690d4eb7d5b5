/*
 * Carries one paid ticket line of a quick receipt as a WCF data contract; the constructor zeroes
 * the number and amount and stamps TicketDate from DateHelper.Now().
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class QuickReceiptLineItemInformation
    {
        public QuickReceiptLineItemInformation()
        {
            TicketNumber = 0;
            TicketDate = DateHelper.Now();
            PaidAmount = 0;
        }
        [DataMember(IsRequired=true)]
        public long TicketNumber { get; set; }
        [DataMember(IsRequired=true)]
        public DateTime? TicketDate { get; set; }
        [DataMember(IsRequired=true)]
        public decimal PaidAmount { get; set; }
    }
}
