/*
 * Holds a named special price amount with its unit of measure, as both an id and display text, for
 * data-contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CommoditySpecialPriceInformation
    {
        public CommoditySpecialPriceInformation()
        {
            // Strings start empty and UomId starts as Guid.Empty, so no member is null on a new
            // instance.
            Name = string.Empty;
            Amount = 0.0M;
            UomId = Guid.Empty;
            Uom = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UomId { get; set; }
        [DataMember(IsRequired = true)]
        public string Uom { get; set; }
    }
}
