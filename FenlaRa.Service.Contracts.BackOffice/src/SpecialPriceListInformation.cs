/*
 * Carries one special price list as a data contract: its name, description, pop-up flag, owning
 * yard id and name, and its values, each a SpecialPriceListValueInformation. A new instance gets a
 * fresh Id, empty strings, Guid.Empty for the yard and a false flag.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [System.Runtime.Serialization.DataContract]
    public class SpecialPriceListInformation
    {
        public SpecialPriceListInformation()
        {
            // Each new list gets its own Id from Guid.NewGuid().
            Id = System.Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            IsPopUpPrice = false;
            YardId = Guid.Empty;
            YardName = string.Empty;
            // Values starts null, not as an empty list, so callers must assign it or check for
            // null before iterating or adding to it.
            Values = null;
            

        }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public bool IsPopUpPrice { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public string YardName { get; set; }

        [System.Runtime.Serialization.DataMember(IsRequired = true)]
        public List<SpecialPriceListValueInformation> Values { get; set; }
    }
}
