/*
 * Pairs a commodity type id with its name for report lists, and supports cloning.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    [DataContract]
    public class ReportCommodityTypeListInformation : ICloneable
    {
        public ReportCommodityTypeListInformation()
        {
            CommodityTypeId = Guid.Empty;
            CommodityType = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityTypeId { get; set; }

        [DataMember(IsRequired = true)]
        public string CommodityType { get; set; }

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy, but with only a Guid and an immutable string
            // the copy shares no mutable state with the original.
            return MemberwiseClone();
        }
    }
}
