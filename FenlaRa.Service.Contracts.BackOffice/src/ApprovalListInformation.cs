/*
 * Bundles an approval list's basic details with its users, customers and related tickets into one
 * serializable record.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ApprovalListInformation
    {
        /// <summary>
        /// Info and all three lists are created here, so callers can add items at once.
        /// Deserialization skips this constructor and instead requires each member to be present in
        /// the message.
        /// </summary>
        public ApprovalListInformation()
        {
            Info = new ApprovalListBasicInformation();
            Users = new List<ApprovalListUserInformation>();
            Customers = new List<ApprovalListCustomerInformation>();
            RelatedTickets = new List<ApprovalListTicketInformation>();
        }

        [DataMember(IsRequired = true)]
        public ApprovalListBasicInformation Info { get; set; }

        [DataMember(IsRequired = true)]
        public List<ApprovalListUserInformation> Users { get; set; }

        [DataMember(IsRequired = true)]
        public List<ApprovalListCustomerInformation> Customers { get; set; }

        [DataMember(IsRequired = true)]
        public List<ApprovalListTicketInformation> RelatedTickets { get; set; }
    }
}
