/*
 * A small form of a user-defined list value with only its id, code and description. A new instance
 * gets a fresh Guid id and empty strings, so no member is null.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class UserDefinedListValueQuickDescInformation
    {
        public UserDefinedListValueQuickDescInformation()
        {
            this.Id = Guid.NewGuid();
            this.CodeValue = string.Empty;
            this.Description = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }
    }
}
