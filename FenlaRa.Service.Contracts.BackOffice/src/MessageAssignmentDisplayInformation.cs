/*
 * Describes one message's assignment to one customer for display: which message and customer it
 * links, whether and when it was viewed, and the customer's company, first, last and sort names. A
 * new instance gets a fresh Id, Guid.Empty for both links, empty strings for the names and null
 * for LastViewed.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class MessageAssignmentDisplayInformation
    {
        public MessageAssignmentDisplayInformation()
        {
            Id = Guid.NewGuid();
            MessageId = Guid.Empty;
            CustomerId = Guid.Empty;
            // Viewed false and LastViewed null together form the starting state. The two are set
            // independently, and nothing here keeps them consistent.
            Viewed = false;
            LastViewed = null;
            Company = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            SortName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid MessageId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public bool Viewed { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? LastViewed { get; set; }
        [DataMember(IsRequired = true)]
        public String Company { get; set; }
        [DataMember(IsRequired = true)]
        public String FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public String LastName { get; set; }
        [DataMember(IsRequired = true)]
        public String SortName { get; set; }

    }
}
