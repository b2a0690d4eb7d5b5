/*
 * Holds one point of an inventory trend report as a serializable data contract: an inventory item
 * with its group and unit, its cumulative net, loose, packed and cost figures, and the dates they
 * relate to.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InventoryTrendsReportInformation
    {
        public InventoryTrendsReportInformation()
        {
            InventoryGroup = string.Empty;
            InventoryId = Guid.Empty;
            InventoryName = string.Empty;
            UnitOfMeasure = string.Empty;
            CurrentCumulativeNet = 0;
            DateOfAdjustment = DateHelper.Now();
            EntryDate = DateHelper.Now();
            CumulativeNet = 0;
            // Date is a double, kept apart from the DateTime members, and starts at zero; nothing
            // in this class converts between it and them.
            Date = 0;
            CumulativeLoose = 0;
            CumulativePacked = 0;
            CumulativeCost = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        /// <summary>
        /// CurrentCumulativeNet and CumulativeNet are separate values, and neither is derived here
        /// from the other or from the loose and packed totals.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CurrentCumulativeNet { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateOfAdjustment { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeNet { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGroup { get; set; }
        [DataMember(IsRequired = true)]
        public double Date { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeLoose { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativePacked { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeCost { get; set; }
    }
}
