/*
 * Carries one named system variable as a data contract: an id, a name, its value as a string, the
 * variable type as an int, and who last changed it and when.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SystemVariablesInformation
    {
        public SystemVariablesInformation()
        {
            Id = Guid.Empty;
            Name = string.Empty;
            Value = string.Empty;
            LastModified = DateHelper.Now();
            // ModifiedByUserId is the only nullable member and starts null, so a new object
            // records no modifying user.
            ModifiedByUserId = null;
            VariableType = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Value { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModified { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ModifiedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public int VariableType { get; set; }
    }
}
