/*
 * Data contract that pairs a Guid Id with a Language string.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class LanguageInformation
    {
        public LanguageInformation()
        {
            // Both members start at empty values, so a new instance never has a null Language.
            Id = Guid.Empty;
            Language = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public string Language { get; set; }
    }
}
