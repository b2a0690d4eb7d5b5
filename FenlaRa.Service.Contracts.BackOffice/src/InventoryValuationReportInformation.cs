/*
 * Carries one row of the inventory valuation report as a data contract. The row holds an inventory
 * item's weights, costs, sell price and value in a yard, plus optional customer and pack details.
 * ParentId and IsParent are carried as given; the class keeps no link between rows. No totals are
 * computed here, so WeightTotal, TotalValue, SellValue and the other figures hold whatever the
 * producer sets. The constructor gives most text empty strings, ids Guid.Empty and amounts zero,
 * and sets both DateOfAdjustment and EntryDate from DateHelper.Now().
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InventoryValuationReportInformation
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when reading, so these defaults
        /// hold only for rows created in code.
        /// </summary>
        public InventoryValuationReportInformation()
        {
            ParentId = System.Guid.Empty;
            IsParent = false;
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            GroupId = Guid.Empty;
            InventoryGroup = string.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;

            // LooseWeight and PackedWeight are stored separately. Nothing here sums them into
            // WeightTotal or converts them into WeightTotalDefaultUnit.
            LooseWeight = 0M;
            PackedWeight = 0M;
            
            WeightTotal = 0M;
            WeightTotalDefaultUnit = 0M;
            AverageCost = 0M;
            TotalValue = 0M;
            SellPrice = 0M;
            SellValue = 0M;
            DefaultUnitOfMeasure = string.Empty;
            PriceUnitOfMeasure = string.Empty;
            
            DefaultUnitOfMeasure = string.Empty;
            // InventoryType and InventoryTypeId start as null, unlike the other text members and
            // ids, which start as empty values.
            InventoryType = null;
            InventoryTypeId = null;
            DateOfAdjustment = DateHelper.Now();
            EntryDate = DateHelper.Now();
            // CustomerId is nullable but starts as Guid.Empty rather than null, so HasValue is
            // true on a freshly built row.
            CustomerId = System.Guid.Empty;
            Customer = string.Empty;
            PackList = string.Empty;
            TagNumber = string.Empty;
            PackStatus = string.Empty;
            // PackDate is the only date left null at construction; both other dates get
            // DateHelper.Now().
            PackDate = null;
            PackNet = 0M;
            PackDescription = string.Empty;
            PackItemDescription = string.Empty;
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
        [DataMember(IsRequired = true)]
        public Guid GroupId { get; set; }
        [DataMember(IsRequired = true)]
        public decimal WeightTotal { get; set; }
        [DataMember(IsRequired = true)]
        public decimal WeightTotalDefaultUnit { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TotalValue { get; set; }
        [DataMember(IsRequired = true)]
        public decimal SellPrice { get; set; }
        [DataMember(IsRequired = true)]
        public decimal SellValue { get; set; }
        /// <summary>
        /// The constructor does not assign UnitOfMeasure, so it starts as null rather than an empty
        /// string. IsRequired still makes the element mandatory when a message is read.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string PriceUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string DefaultUnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryType { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? InventoryTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsParent { get; set; }
        /// <summary>
        /// The constructor also leaves TotalCost unassigned, so it starts at 0, the default for
        /// decimal. It is kept separate from TotalValue and AverageCost.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal TotalCost { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateOfAdjustment { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal LooseWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackedWeight { get; set; }
        [DataMember(IsRequired = true)]
        public Guid? CustomerId { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public string PackList { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string PackStatus { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? PackDate { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PackNet { get; set; }
        [DataMember(IsRequired = true)]
        public string PackDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string PackItemDescription { get; set; }
    }
}
