/*
 * Carries one commodity image between tiers as a data object, together with the commodity it
 * belongs to, its timestamps, a name and notes.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class CommodityImageInformation
    {
        public CommodityImageInformation()
        {
            // Each new instance gets a fresh Guid, so code loading an existing image must
            // overwrite Id.
            Id = Guid.NewGuid();
            CommodityId = Guid.Empty;
            // Image starts null rather than an empty array, so readers must check for null before
            // using its bytes.
            Image = null;
            DateCreated = DateHelper.Now();
            LastModified = DateHelper.Now();
            Name = string.Empty;
            Notes = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime LastModified { get; set; }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        public string Notes { get; set; }
    }
}
