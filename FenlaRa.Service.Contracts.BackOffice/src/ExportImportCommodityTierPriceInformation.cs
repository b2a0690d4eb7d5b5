/*
 * Holds one tier of a commodity's tiered price for export and import. It carries the price record
 * id, the commodity's id, code and ticket description, the yard, a minimum weight as a whole
 * number, and a price with a Plus amount. All ids start as Guid.Empty and all numbers at zero, so
 * a tier built in code points at nothing until it is filled.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class ExportImportCommodityTierPriceInformation
    {
        public ExportImportCommodityTierPriceInformation()
        {
            CommodityPriceId = Guid.Empty;
            CommodityId = Guid.Empty;
            CommodityCode = string.Empty;
            TicketDescription = string.Empty;
            MinWeight = 0;
            Price = 0;
            Plus = 0;
            YardId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CommodityPriceId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        [DataMember(IsRequired = true)]
        public string TicketDescription { get; set; }
        [DataMember(IsRequired = true)]
        public int MinWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Plus { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
