/*
 * Pairs a user entry with one ticket approval entry.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApprovalListUserAndTicketInformation
    {
        public ApprovalListUserAndTicketInformation()
        {
            User = new ApprovalListUserInformation();
        }

        [DataMember(IsRequired = true)]
        public ApprovalListUserInformation User { get; set; }

        /// <summary>
        /// Unlike User, TicketApproval is not created in the constructor, so it stays null until it
        /// is assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ApprovalListTicketInformation TicketApproval { get; set; }
    }
}
