/*
 * Describes one ticket's approval on a list: the ticket, the list and its name, the approver, a
 * numeric status and the approval date.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApprovalListTicketInformation
    {
        public ApprovalListTicketInformation()
        {
            TicketHeadId = Guid.Empty;
            ListId = Guid.Empty;
            ListName = string.Empty;
            ApproverId = Guid.Empty;
            ApproverName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ListId { get; set; }

        [DataMember(IsRequired = true)]
        public string ListName { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ApproverId { get; set; }

        [DataMember(IsRequired = true)]
        public string ApproverName { get; set; }

        /// <summary>
        /// Status is a plain int with no enum in this contract, so nothing here limits which values
        /// it may carry.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Status { get; set; }

        /// <summary>
        /// The date is nullable and required, so the element must appear in the message but may be
        /// nil.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime? DateApproved { get; set; }
    }
}
