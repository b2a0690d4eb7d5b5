/*
 * Pairs a hold description's Id with its text as a data contract. A new instance starts with
 * Guid.Empty rather than a fresh Guid, so the Id must be assigned before it identifies anything.
 */
using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    // ReSharper disable once InconsistentNaming
    public class HoldDescriptionInformation
    {
        public HoldDescriptionInformation()
        {
            Id = System.Guid.Empty;
            Description = string.Empty;
        }


        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Description { get; set; }
    }
}
