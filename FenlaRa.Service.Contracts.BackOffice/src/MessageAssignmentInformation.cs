using System.Runtime.Serialization;
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// The data contract for Frontend.Logic.Contract.BackOffice.MessageAssignment
    /// </summary>
    [DataContract]
    public class MessageAssignmentInformation
    {
        /// <summary>
        /// The default constructor of this class
        /// </summary>
        public MessageAssignmentInformation()
        {
            // A new Guid is the key for this message-to-customer link. MessageId and CustomerId
            // stay Guid.Empty until they are assigned.
            Id = Guid.NewGuid();
            MessageId = Guid.Empty;
            CustomerId = Guid.Empty;
            Viewed = false;
            // Null means the customer has not viewed the message yet, which matches Viewed being
            // false.
            LastViewed = null;
        }

        ///<summary>
        /// The Id representing MessageAssignment Head
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        ///<summary>
        /// The message id this messageAssignment
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid MessageId { get; set; }

        ///<summary>
        /// The customer id this messageAssignment
        ///</summary>
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        ///<summary>
        /// The viewed
        ///</summary>
        [DataMember(IsRequired = true)]
        public bool Viewed { get; set; }

        ///<summary>
        /// Indicates the last viewed was done
        ///</summary>
        [DataMember(IsRequired = true)]
        public DateTime? LastViewed { get; set; }
    }
}
