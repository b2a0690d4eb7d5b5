/*
 * Carries one row of customer report data: customer and company details, a ranking, and a price
 * entry with dates, code, scale price and unit, special price type and unit, and a calculated
 * price.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AlphaCustomerReportInformation
    {
        /// <summary>
        /// Members are plain DataMember, not required, so one missing from a message is left at
        /// null, 0 or DateTime.MinValue on reading.
        /// </summary>
        [DataMember] public string CustomerNumber { get; set; }
        [DataMember] public string Company { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string Zip { get; set; }
        [DataMember] public decimal Amount { get; set; }
        [DataMember] public DateTime BeginDate { get; set; }
        [DataMember] public string Code { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public DateTime EndDate { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Operator { get; set; }
        [DataMember] public string PrintDescription { get; set; }
        [DataMember] public int Ranking { get; set; }
        [DataMember] public decimal ScalePrice { get; set; }
        [DataMember] public string ScaleUom { get; set; }
        [DataMember] public int SpecialPriceTypeId { get; set; }
        [DataMember] public string SpecialPriceUom { get; set; }
        [DataMember] public decimal CalculatedPrice { get; set; }
    }
}
