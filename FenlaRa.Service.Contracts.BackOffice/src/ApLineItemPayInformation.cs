/*
 * Carries one payable line from a ticket: the ticket and payee keys and names, the yard name, the
 * amount due both plain and in an assigned currency, optional due and pay-after dates, a payment
 * method and a mail flag.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApLineItemPayInformation
    {
        /// <summary>
        /// Sets keys to Guid.Empty and names to empty strings for objects built in code;
        /// deserialization skips this constructor, so those values then come from the message.
        /// </summary>
        public ApLineItemPayInformation()
        {
            Id = Guid.Empty;
            TicketHeadId = Guid.Empty;
            PayToId = Guid.Empty;
            PayToCustomer = string.Empty;
            PayToCompany = string.Empty;
            PayToName = string.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PayToId { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCustomer { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public string PayToName { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDue { get; set; }

        [DataMember(IsRequired = true)]
        public decimal AmountDueInAssignedCurrency { get; set; }

        /// <summary>
        /// Required yet nullable: the member must appear in the message, but it may carry null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DueDate { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? PayAfterDate { get; set; }

        [DataMember(IsRequired = true)]
        public PaymentMethod PaymentMethod { get; set; }

        [DataMember(IsRequired = true)]
        public bool MailRequired { get; set; }
    }
}
