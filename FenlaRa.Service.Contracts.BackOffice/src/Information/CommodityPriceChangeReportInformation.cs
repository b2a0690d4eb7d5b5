/*
 * Carries one row of a commodity price change report: the commodity's id, code, print description
 * and current price with its unit, the user who made the entry, and the entered price with its
 * price type number and description, unit, and begin, end and sort dates.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class CommodityPriceChangeReportInformation
    {
        /// <summary>
        /// All date members start null rather than at a current time, unlike the other report rows
        /// here, and CommodityPriceType starts at 0, a plain int whose values are not named in this
        /// class.
        /// </summary>
        public CommodityPriceChangeReportInformation()
        {
            CommodityId = Guid.Empty;
            CommodityCode = string.Empty;
            PrintDescription = string.Empty;
            CurrentPrice = 0.0M;
            CurrentPriceUOM = string.Empty;
            UserId = Guid.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            EntryDate = null;
            Price = 0.0M;
            CommodityPriceType = 0;
            CommodityPriceTypeDescription = string.Empty;
            UnitOfMeasure = string.Empty;
            BeginDate = null;
            EndDate = null;
            // SortDate is a separate nullable member, not computed from EntryDate, BeginDate or
            // EndDate; whoever fills the row sets its value.
            SortDate = null;
        }

        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityCode { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CurrentPrice { get; set; }
        [DataMember(IsRequired = true)]
        public string CurrentPriceUOM { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }
        [DataMember(IsRequired = true)]
        public string FirstName { get; set; }
        [DataMember(IsRequired = true)]
        public string LastName { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? EntryDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }
        [DataMember(IsRequired = true)]
        public int CommodityPriceType { get; set; }
        [DataMember(IsRequired = true)]
        public string CommodityPriceTypeDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? BeginDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? EndDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? SortDate { get; set; }
    }
}
