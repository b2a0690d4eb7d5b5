/*
 * Stores a block of XML text tied to a yard, a user and a reference id, along with its own id.
 * Every Guid starts as Guid.Empty and XmlString as empty, so an unassigned record carries
 * all-empty ids.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class GenericPropertiesInformation
    {
        public GenericPropertiesInformation()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            UserId = Guid.Empty;
            XmlString = string.Empty;
            ReferenceId = Guid.Empty;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired=true)]
        public Guid UserId { get; set; }

        [DataMember(IsRequired=true)]
        public string XmlString { get; set; }

        [DataMember(IsRequired=true)]
        public Guid ReferenceId { get; set; }
    }
}
