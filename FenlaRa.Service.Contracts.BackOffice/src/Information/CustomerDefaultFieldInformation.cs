/*
 * Describes one customer default field by Guid id, name and description. The constructor sets
 * Guid.Empty and empty strings, so a new instance has no identity until Id is set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class CustomerDefaultFieldInformation
    {
        public CustomerDefaultFieldInformation()
        {
            this.Id = Guid.Empty;
            this.Name = string.Empty;
            this.Description = string.Empty;
        }

        [DataMember(IsRequired=true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired=true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

    }
}
