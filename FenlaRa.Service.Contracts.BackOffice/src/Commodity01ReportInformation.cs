/*
 * Holds one commodity row for a report: codes, print description, type, scale price and unit,
 * shrink, sell-as unit, a whole-number GovValue and two grouping strings. All members are required
 * data members. The constructor sets every string to empty and every number to zero, so a report
 * row built in code has no null fields.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class Commodity01ReportInformation
    {
        public Commodity01ReportInformation()
        {
            // Id starts as Guid.Empty, not a new Guid, so an instance built in code carries no key
            // until one is assigned.
            Id = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            CodeValue = string.Empty;
            CommodityType = string.Empty;
            ScalePrice = 0;
            Shrink = 0;
            SellAs = string.Empty;
            ScaleUnit = string.Empty;
            GovValue = 0; 
            ReptGroup = string.Empty;
            SpecialGroup = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string CodeValue { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }
        [DataMember(IsRequired = true)]
        public string SellAs { get; set; }
        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }
        [DataMember(IsRequired = true)]
        public int GovValue { get; set; }
        [DataMember(IsRequired = true)]
        public string ReptGroup { get; set; }
        [DataMember(IsRequired = true)]
        public string SpecialGroup { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityType { get; set; }
    }
}
