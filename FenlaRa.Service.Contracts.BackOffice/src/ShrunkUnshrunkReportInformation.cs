using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Class Shrunk Unshrunk Report Information.
    /// </summary>
    [DataContract]
    public class ShrunkUnshrunkReportInformation
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="ShrunkUnshrunkReportInformation"/> class. 
        /// </summary>
        public ShrunkUnshrunkReportInformation()
        {
            // As with the other contracts, these defaults matter only for locally created
            // instances, because deserialization skips the constructor.
            CommodityId = Guid.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
            Cost = 0;
            UnshrunkNetWeightDefaultUnits = 0;
            UnshrunkNetWeightTonnageUnits = 0;
            // UnshrunkAverageCostPerTonnage is a double, while every other weight, cost and
            // percentage field here is a decimal. Mixing it into decimal arithmetic needs an
            // explicit conversion and can lose precision.
            UnshrunkAverageCostPerTonnage = 0;           
            // CurrentShrinkPercentage and ActualShrinkPercentage both start at zero. Zero means no
            // shrink has been applied, so the shrunk and unshrunk weights would be equal.
            CurrentShrinkPercentage = 0;
            ActualShrinkPercentage = 0;
            ShrunkNetWeightDefaultUnits = 0;
            ShrunkNetWeightTonnageUnits = 0;
            ShrunkAverageCostPerTonnage = 0;
            // Count starts at zero. Any per-row average derived from it must allow for a zero
            // count.
            Count = 0;
            YardId = Guid.Empty;
            YardName = string.Empty;
            // DefaultUnit is an int code, and zero is its starting value. Nothing in this contract
            // says what unit each number stands for.
            DefaultUnit = 0;
            // ParentId uses Guid.Empty for a commodity with no parent.
            ParentId = Guid.Empty;
            ParentDescription = string.Empty;
            TicketHeadId = Guid.Empty;
            // 00 is plain zero, meaning no ticket number has been assigned.
            TicketNumber = 00;
        }

        /// <summary>
        /// Gets or sets the Commodity Id.
        /// </summary>
        /// <value>
        /// The Commodity Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Gets or sets the print description.
        /// </summary>
        /// <value>
        /// The print description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the cost.
        /// </summary>
        /// <value>
        /// The cost.
        /// </value>
        [DataMember(IsRequired = true)]
        public decimal Cost { get; set; }

        /// <summary>
        /// Gets or sets the unshrunk net weight default units.
        /// </summary>
        /// <value>The unshrunk net weight default units</value>
        [DataMember(IsRequired = true)]
        public decimal UnshrunkNetWeightDefaultUnits { get; set; }

        /// <summary>
        /// Gets or sets the unshrunk net weight tonnage units.
        /// </summary>
        /// <value>The unshrunk net weight tonnage units.</value>
        [DataMember(IsRequired = true)]
        public decimal UnshrunkNetWeightTonnageUnits { get; set; }

        /// <summary>
        /// Gets or sets the unshrunk average cost per tonage.
        /// </summary>
        /// <value>The unshrunk average cost per tonage.</value>
        [DataMember(IsRequired = true)]
        public double UnshrunkAverageCostPerTonnage { get; set; }

        /// <summary>
        /// Gets or sets the current shrink percentage.
        /// </summary>
        /// <value>The current shrink percentage.</value>
        [DataMember(IsRequired = true)]
        public decimal CurrentShrinkPercentage { get; set; }

        /// <summary>
        /// Gets or sets the shrunk net weight default units
        /// </summary>
        /// <value>The shrunk net weight default units</value>
        [DataMember(IsRequired = true)]
        public decimal ShrunkNetWeightDefaultUnits { get; set; }
        
        /// <summary>
        /// Gets or sets the shrunk net weight tonnage units.
        /// </summary>
        /// <value>The shrunk net weight tonnage units.</value>
        [DataMember(IsRequired = true)]
        public decimal ShrunkNetWeightTonnageUnits { get; set; }

        /// <summary>
        /// Gets or sets the shrunk average cost per tonnage.
        /// </summary>
        /// <value>The shrunk average cost per tonnage.</value>
        [DataMember(IsRequired = true)]
        public decimal ShrunkAverageCostPerTonnage { get; set; }

        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        /// <value>
        /// The count.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the yard id.
        /// </summary>
        /// <value>
        /// The yard id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// Gets or sets the name of the yard.
        /// </summary>
        /// <value>
        /// The name of the yard.
        /// </value>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// Gets or sets the default unit.
        /// </summary>
        /// <value>
        /// The default unit.
        /// </value>
        [DataMember(IsRequired = true)]
        public int DefaultUnit { get; set; }

        /// <summary>
        /// Gets or sets the actual shrink percentage.
        /// </summary>
        /// <value>The actual shrink percentage.</value>
        [DataMember(IsRequired = true)]
        public decimal ActualShrinkPercentage { get; set; }

        /// <summary>
        /// Gets or sets the Parent CommodityId.
        /// </summary>
        /// <value>
        /// The Parent CommodityId.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// Gets or sets the Parent Description.
        /// </summary>
        /// <value>
        /// The Parent Description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ParentDescription { get; set; }

        /// <summary>
        /// Gets or sets the Inventory Id.
        /// </summary>
        /// <value>
        /// The Inventory Id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid? InventoryId { get; set; }

        /// <summary>
        /// Gets or sets whether to group by yard.
        /// </summary>
        /// <value>
        /// <c>true</c> to group by yard; otherwise, <c>false</c>.
        /// </value>
        [DataMember(IsRequired = true)]
        public bool GroupByYard { get; set; }

        /// <summary>
        /// Gets or sets the TicketItemId.
        /// </summary>
        /// <value>
        /// The TicketItemId.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid TicketItemId { get; set; }

        /// <summary>
        /// Gets or sets the Ticket Head Id.
        /// </summary>
        /// <value>The Ticket Head Id.</value>
        [DataMember(IsRequired = true)]
        public Guid TicketHeadId { get; set; }

        /// <summary>
        /// Gets or sets the Ticket Number.
        /// </summary>
        /// <value> The Ticket Number.</value>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
    }
}
