/*
 * Holds one commodity price row for export and import. It carries the price list name and an
 * optional price list value id, the commodity's id, code and ticket description, the price and its
 * unit, a maximum price and its unit, the yard, and the dates the price applies. BeginDate and
 * EndDate are nullable and start null, and IsPerpetual is a separate flag, so a row may carry no
 * dates at all.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class ExportImportCommodityPriceInformation
    {
        public ExportImportCommodityPriceInformation()
        {
            // PriceListValueId starts null, while CommodityId and YardId start as Guid.Empty, so a
            // row built in code links to no existing price list value.
            PriceListValueId = null;
            CommodityId = Guid.Empty;
            CommodityCode = string.Empty;
            TicketDescription = string.Empty;
            PriceList = string.Empty;
            Price = 0;
            UnitOfMeasure = string.Empty;
            BeginDate = null;
            EndDate = null;
            MaxPrice = 0;
            MaxUnitOfMeasure = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            IsPerpetual = false;
        }

        [DataMember(IsRequired = true)] 
        public Guid? PriceListValueId { get; set; }
        [DataMember(IsRequired = true)] 
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)] 
        public string CommodityCode { get; set; }
        [DataMember(IsRequired = true)] 
        public string TicketDescription { get; set; }
        [DataMember(IsRequired = true)] 
        public string PriceList { get; set; }
        [DataMember(IsRequired = true)] 
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)] 
        public DateTime? BeginDate { get; set; }
        [DataMember(IsRequired = true)] 
        public DateTime? EndDate { get; set; }
        [DataMember(IsRequired = true)] 
        public decimal MaxPrice { get; set; }
        [DataMember(IsRequired = true)] 
        public string MaxUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPerpetual { get; set; }
    }
}
