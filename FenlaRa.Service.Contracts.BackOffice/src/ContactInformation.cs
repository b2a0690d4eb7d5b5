using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Represent a Contact information for the Customer
    /// </summary>
    [DataContract]
    public class ContactInformation
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public ContactInformation()
        {
            // All Guid keys start as Guid.Empty, not null, because they are non-nullable. Code
            // that checks whether a contact is new or linked has to compare against Guid.Empty.
            Id = Guid.Empty;
            CustomerId = Guid.Empty;
            RoleUdlvId = Guid.Empty;
            // Strings start empty so that display code never sees null on a locally built
            // instance. Deserialized instances skip this constructor and take whatever values the
            // message carries.
            FirstName = string.Empty;
            LastName = string.Empty;
            // Every member is IsRequired, so a sender must include all six fields. A missing field
            // fails deserialization on the receiving side.
            Position = string.Empty;
        }
        /// <summary>
        /// Refers to the Contact Id used in database
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Refers to the Corrisponding Customer Id, as it is used in the Database
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid CustomerId { get; set; }
        /// <summary>
        /// Refers to the User Defined Values for the Role Id that can be expected on 
        /// retrival of contacts.
        /// </summary>
        [DataMember(IsRequired=true)]
        public Guid RoleUdlvId { get; set; }
        /// <summary>
        /// Refers to the contacts first name
        /// </summary>
        [DataMember(IsRequired=true)]
        public string FirstName { get; set; }
        /// <summary>
        /// Refers to the contacts last name
        /// </summary>
        [DataMember(IsRequired=true)]
        public string LastName { get; set; }
        /// <summary>
        /// Refers to the contacts position at this specified company
        /// </summary>
        [DataMember(IsRequired=true)]
        public string Position { get; set; }
    }
}
