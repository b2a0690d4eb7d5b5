/*
 * Holds one named memo attached to a contract head, with a flag for whether it has been printed.
 * Every member is a required data-contract field, and an instance built in code starts with empty
 * ids and text and unprinted.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractNotesInformation
    {
        public ContractNotesInformation()
        {
            Id = Guid.Empty;
            ContractHeadId = Guid.Empty;
            Name = string.Empty;
            Memo = string.Empty;
            IsPrinted = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Memo { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsPrinted { get; set; }
    }
}
