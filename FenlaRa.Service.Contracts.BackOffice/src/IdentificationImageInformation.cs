/*
 * Holds one identification image for a customer as a byte array, with its own fresh id, a creation
 * time from DateHelper.Now() and an optional expiration date. Image and ExpirationDate start null
 * until assigned.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class IdentificationImageInformation
    {
        public IdentificationImageInformation()
        {
            Id = Guid.NewGuid();
            CustomerId = Guid.Empty;
            DateCreated = DateHelper.Now();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }
        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? ExpirationDate { get; set; }
    }
}
