using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Summary description for PurchasesByInventoryItemInformation
    /// </summary>
    [DataContract]
    public class PurchasesByInventoryItemInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public PurchasesByInventoryItemInformation()
        {
            // InventoryId gets a new Guid for every instance, unlike every other id in these
            // records. Two records built in code never share it unless a caller overwrites it.
            InventoryId = Guid.NewGuid();
            InventoryTransactionId = Guid.Empty;
            // The enum defaults here are TicketTransaction and Closed, not the enums' zero values.
            // A caller that does not set them reports a closed ticket transaction.
            AdjustmentType = AdjustmentType.TicketTransaction;
            AdjustmentStatus = AdjustmentStatus.Closed;
            AdjustmentDescription = string.Empty;
            LooseWeight = 0.00M;
            PackWeight = 0.00M;
            NetWeight = 0.00M;
            UnitOfMeasure = string.Empty;
            Cost = 0.00M;
            // DateofAdjustment and EntryDate each take their own DateHelper.Now() call. VoidDate
            // stays null, meaning not voided.
            DateofAdjustment = DateHelper.Now();
            EntryDate = DateHelper.Now();
            VoidDate = null;
            // Cost and Price are separate amounts, and PriceUnitOfMeasure may differ from
            // UnitOfMeasure.
            Price = 0.00M;
            PriceUnitOfMeasure = string.Empty;
            ExtendedAmount = 0.00M;
            InventoryPrintDescription = string.Empty;
            // InventoryGlId is a string, not a Guid, so it starts empty rather than as Guid.Empty.
            InventoryGlId = string.Empty;
            TicketNumber = 0;
            YardName = string.Empty;
            YardId = Guid.Empty;
            CommodityId = Guid.Empty;
            CommodityDescription = string.Empty;
            // WeightPercentage and CostPercentage are not computed here. They start at zero, so a
            // record nobody filled in shows 0% rather than failing on a division by zero.
            WeightPercentage = 0.00M;
            CostPercentage = 0.00M;
            // TicketAmount and TicketWeight hold the whole ticket's totals, separate from this
            // item's NetWeight and ExtendedAmount. They are the natural denominators for the two
            // percentages.
            TicketAmount = 0.00M;
            TicketWeight = 0.00M;
        }

        /// <summary>
        /// Gets or sets InventoryId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid InventoryId { get; set; }

        /// <summary>
        /// Gets or sets InventoryTransactionId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid InventoryTransactionId { get; set; }

        /// <summary>
        /// Gets or sets AdjustmentDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string AdjustmentDescription { get; set; }

        /// <summary>
        /// Gets or sets LooseWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal LooseWeight { get; set; }

        /// <summary>
        /// Gets or sets PackWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal PackWeight { get; set; }

        /// <summary>
        /// Gets or sets NetWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal NetWeight { get; set; }

        /// <summary>
        /// Gets or sets UnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets Cost
        /// </summary>
        [DataMember(IsRequired = true)]public decimal Cost { get; set; }

        /// <summary>
        /// Gets or sets DateofAdjustment
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime DateofAdjustment { get; set; }

        /// <summary>
        /// Gets or sets EntryDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime EntryDate { get; set; }

        /// <summary>
        /// Gets or sets VoidDate
        /// </summary>
        [DataMember(IsRequired = true)]public DateTime? VoidDate { get; set; }

        /// <summary>
        /// Gets or sets Price
        /// </summary>
        [DataMember(IsRequired = true)]public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets PriceUnitOfMeasure
        /// </summary>
        [DataMember(IsRequired = true)]public string PriceUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets ExtendedAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets InventoryPrintDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string InventoryPrintDescription { get; set; }

        /// <summary>
        /// Gets or sets InventoryGlId
        /// </summary>
        [DataMember(IsRequired = true)]public string InventoryGlId { get; set; }

        /// <summary>
        /// Gets or sets AdjustmentType
        /// </summary>
        [DataMember(IsRequired = true)]public AdjustmentType AdjustmentType { get; set; }

        /// <summary>
        /// Gets or sets AdjustmentStatus
        /// </summary>
        [DataMember(IsRequired = true)]public AdjustmentStatus AdjustmentStatus { get; set; }

        /// <summary>
        /// Gets or sets TicketNumber
        /// </summary>
        [DataMember(IsRequired = true)]public long TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets YardName
        /// </summary>
        [DataMember(IsRequired = true)]public string YardName { get; set; }

        /// <summary>
        /// Gets or sets YardId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets CommodityId
        /// </summary>
        [DataMember(IsRequired = true)]public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets CommodityDescription
        /// </summary>
        [DataMember(IsRequired = true)]public string CommodityDescription { get; set; }

        /// <summary>
        /// Gets or sets WeightPercentage
        /// </summary>
        [DataMember(IsRequired = true)]public decimal WeightPercentage { get; set; }

        /// <summary>
        /// Gets or sets CostPercentage
        /// </summary>
        [DataMember(IsRequired = true)]public decimal CostPercentage { get; set; }

        /// <summary>
        /// Gets or sets TicketAmount
        /// </summary>
        [DataMember(IsRequired = true)]public decimal TicketAmount { get; set; }

        /// <summary>
        /// Gets or sets TicketWeight
        /// </summary>
        [DataMember(IsRequired = true)]public decimal TicketWeight { get; set; }
    }
}
