/*
 * Holds one row of a commodity price list report: the commodity's code and print description,
 * scale, tier and add prices, unit of measure and weight, its yard, and the parent commodity it is
 * grouped under, with sort order and grouping number.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class CommodityPriceListReportInformation
    {
        public CommodityPriceListReportInformation()
        {
            // m is a decimal zero, so the nullable prices start at a non-null 0 rather than null.
            // A HasValue test on a fresh instance is true for AddPrice, ScalePrice and TierPrice,
            // and likewise for Weight.
            decimal m=0;
            AddPrice =  m;
            Code = string.Empty;
            CodeValue = string.Empty;
            Weight = 0;
            PrintDescription = string.Empty;
            ScalePrice = m;
            TierPrice = m;
            UnitofMeasure = string.Empty;
            YardName = string.Empty;
            // new Guid() yields the same value as Guid.Empty, so YardId, CommodityId and ParentId
            // start unset in the same way Guid.Empty members do elsewhere.
            YardId = new Guid();
            SortOrder = 0;
            CommodityId = new Guid();
            ParentId = new Guid();
            Grouping = 0;
            ParentPrintDescription = string.Empty;
            ParentCode = string.Empty;
            // IsParent is a stored flag independent of ParentId, and nothing in the class sets one
            // from the other.
            IsParent = false;
        }
        [DataMember(IsRequired = true)]
        public decimal? AddPrice { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public int? Weight { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? ScalePrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal? TierPrice { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitofMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public int SortOrder { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
        [DataMember(IsRequired = true)]
        public int Grouping { get; set; }
        [DataMember(IsRequired = true)]
        public string ParentPrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string ParentCode { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsParent { get; set; }
        
        

    }


}
