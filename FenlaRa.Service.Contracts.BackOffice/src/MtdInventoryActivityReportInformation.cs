/*
 * Carries one row of the inventory activity report as a data contract. For an inventory item in a
 * yard between StartDate and EndDate, it holds weight, cost and average cost for each activity
 * bucket. The buckets are Beginning, Purchased, Processed, Shipped, Adjustments and Transfers,
 * each with loose, pack and net weight plus cost and average cost. These are followed by a net and
 * cost pair for ShipAdjust and a Cumulative set. Nothing here adds buckets together or divides
 * cost by weight, so every figure, including each average and cumulative value, is exactly what
 * the producer sets.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class MtdInventoryActivityReportInformation
    {
        /// <summary>
        /// Every bucket figure starts at zero, and StartDate and EndDate each take DateHelper.Now()
        /// until the caller sets the report period. DataContractSerializer does not run this
        /// constructor when reading.
        /// </summary>
        public MtdInventoryActivityReportInformation()
        {
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            GroupId = Guid.Empty;
            InventoryGroup = string.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
            StartDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            BeginningLooseWeight = 0M;
            BeginningPackWeight = 0M;
            BeginningNetWeight = 0M;
            BeginningCost = 0M;
            BeginningAverageCost = 0M;
            PurchasedLooseWeight = 0M;
            PurchasedPackWeight = 0M;
            PurchasedNetWeight = 0M;
            PurchasedCost = 0M;
            PurchasedAverageCost = 0M;
            ProcessedLooseWeight = 0M;
            ProcessedPackWeight = 0M;
            ProcessedNetWeight = 0M;
            ProcessedCost = 0M;
            ProcessedAverageCost = 0M;
            ShippedLooseWeight = 0M;
            ShippedPackWeight = 0M;
            ShippedNetWeight = 0M;
            ShippedCost = 0M;
            ShippedAverageCost = 0M;
            AdjustmentsLooseWeight = 0M;
            AdjustmentsPackWeight = 0M;
            AdjustmentsNetWeight = 0M;
            AdjustmentsCost = 0M;
            AdjustmentsAverageCost = 0M;
            TransfersLooseWeight = 0M;
            TransfersPackWeight = 0M;
            TransfersNetWeight = 0M;
            TransfersCost = 0M;
            TransfersAverageCost = 0M;
            ShipAdjustNetWeight = 0M;
            ShipAdjustCost = 0M;
            CumulativeLoose = 0M;
            CumulativePack = 0M;
            CumulativeNet = 0M;
            CumulativeCost = 0M;
            CumulativeAverageCost = 0M;
            UnitOfMeasure = string.Empty;
            // InventoryTypeId is a plain Guid here, so it can never be null and starts as
            // Guid.Empty. InventoryType starts as an empty string.
            InventoryTypeId = Guid.Empty;
            InventoryType = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryGroup { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        /// <summary>
        /// The constructor does not assign GrossWeight, TareWeight or NetWeight, so they start at
        /// 0. They are separate from the bucket figures and nothing links them to those figures.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public Guid GroupId { get; set; }
        /// <summary>
        /// The constructor does not assign this, so it starts as false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool GroupedByInventoryGroup { get; set; }
        /// <summary>
        /// The class does not check that StartDate falls on or before EndDate; any pair of values
        /// is accepted.
        /// </summary>
        [DataMember(IsRequired = true)]
        public DateTime StartDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
        /// <summary>
        /// The Beginning bucket opens a fixed pattern that every later bucket repeats: LooseWeight,
        /// PackWeight, NetWeight, Cost, AverageCost. Changing one of these does not update its
        /// neighbours. For example, raising BeginningCost leaves BeginningAverageCost unchanged.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal BeginningLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal BeginningPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal BeginningNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal BeginningCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal BeginningAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PurchasedLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PurchasedPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PurchasedNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PurchasedCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PurchasedAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ProcessedLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ProcessedPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ProcessedNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ProcessedCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ProcessedAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShippedLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShippedPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShippedNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShippedCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShippedAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AdjustmentsLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AdjustmentsPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AdjustmentsNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AdjustmentsCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AdjustmentsAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TransfersLooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TransfersPackWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TransfersNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TransfersCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TransfersAverageCost { get; set; }
        /// <summary>
        /// ShipAdjust has only a net weight and a cost, with no loose, pack or average cost member.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ShipAdjustNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ShipAdjustCost { get; set; }
        /// <summary>
        /// The Cumulative members drop the Weight suffix but keep the same loose, pack, net, cost
        /// and average cost order. They are stored values, not running sums of the buckets above.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal CumulativeLoose { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativePack { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeNet { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CumulativeAverageCost { get; set; }
        /// <summary>
        /// Like every member in this class, this carries IsRequired, so a message must include a
        /// Guid for it or reading fails.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryType { get; set; }
    }
}
