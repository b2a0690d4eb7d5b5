/*
 * Describes one contact number tied to a customer and a contact by Guid, with its type given by a
 * lookup Guid and the number itself kept as text.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Represents a Contact Number information for a contact information
    /// </summary>
    [DataContract]
    public class ContactNumberInformation
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public ContactNumberInformation()
        {
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            ContactId = Guid.Empty;
            ContactTypeUdlvId = Guid.Empty;
            Value = string.Empty;
        }
        /// <summary>
        /// DataContractSerializer skips the constructor when reading, so these defaults apply only
        /// to objects built in code; a message missing this required element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired=true)]
        public Guid ContactId { get; set; }
        [DataMember(IsRequired=true)]
        public Guid ContactTypeUdlvId { get; set; }
        [DataMember(IsRequired=true)]
        public string Value { get; set; }
    }
}
