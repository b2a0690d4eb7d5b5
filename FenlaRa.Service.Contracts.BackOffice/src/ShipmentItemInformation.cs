using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This is a line item of a shipment, linked to its header through ShipmentHeadId. Every member
    /// except WasAddedManually is marked IsRequired, so a payload that omits one of them fails to
    /// deserialize.
    /// </summary>
    [DataContract]
    public class ShipmentItemInformation
    {
        /// <summary>
        /// A fresh Guid makes each new item uniquely keyed before it is saved. ShipmentHeadId and
        /// ContractItemId start as Guid.Empty until they are linked.
        /// </summary>
        public ShipmentItemInformation()
        {
            Id = Guid.NewGuid();
            ShipmentHeadId = Guid.Empty;
            ContractItemId = Guid.Empty;
            // A blank ContractItemInformation is created so callers can read its members without a
            // null check. It is not tied to ContractItemId; the two must be set together.
            ContractItemInformation = new ContractItemInformation();

            UnitOfMeasureId = Guid.Empty;
            // The creation time is stamped when the object is built and can be overwritten by
            // incoming data.
            DateCreated = DateHelper.Now();
            ShipmentItemStatus = 0;
            Description = string.Empty;
            Price = decimal.Zero;
            // Total and mill weights are held separately and none are derived here. With a gross
            // of 1200 and a tare of 200, the net stays 0 until a caller sets it to 1000.
            TotalGrossWeight = decimal.Zero;
            TotalTareWeight = decimal.Zero;
            TotalNetWeight = decimal.Zero;
            MillGrossWeight = decimal.Zero;
            MillTareWeight = decimal.Zero;
            MillNetWeight = decimal.Zero;

            // ExtendedAmount is not computed from Price and weight here. It stays zero until a
            // caller fills it in.
            ExtendedAmount = decimal.Zero;
            UnitOfMeasure = string.Empty;

            Material = string.Empty;
            // The invoice unit is kept apart from UnitOfMeasure, so an item can be weighed in one
            // unit and invoiced in another.
            InvoiceUnitOfMeasure = string.Empty;

            InventoryCost = decimal.Zero;
            // The recovery percentage defaults to zero. The scale it uses, such as 0 to 1 or 0 to
            // 100, is set by the code that reads it.
            RecoveryPercentage = decimal.Zero;
        }
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the shipment head id.
        /// </summary>
        /// <value>The shipment head id.</value>
        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure id.
        /// </summary>
        /// <value>The unit of measure id.</value>
        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>The date created.</value>
        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the shipment item status.
        /// </summary>
        /// <value>The shipment item status.</value>
        [DataMember(IsRequired = true)]
        public int ShipmentItemStatus { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the price.
        /// </summary>
        /// <value>The price.</value>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// Gets or sets the total gross weight.
        /// </summary>
        /// <value>The total gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal TotalGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the total tare weight.
        /// </summary>
        /// <value>The total tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal TotalTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the total net weight.
        /// </summary>
        /// <value>The total net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal TotalNetWeight { get; set; }

        /// <summary>
        /// Gets or sets the mill gross weight.
        /// </summary>
        /// <value>The mill gross weight.</value>
        [DataMember(IsRequired = true)]
        public decimal MillGrossWeight { get; set; }

        /// <summary>
        /// Gets or sets the mill tare weight.
        /// </summary>
        /// <value>The mill tare weight.</value>
        [DataMember(IsRequired = true)]
        public decimal MillTareWeight { get; set; }

        /// <summary>
        /// Gets or sets the mill net weight.
        /// </summary>
        /// <value>The mill net weight.</value>
        [DataMember(IsRequired = true)]
        public decimal MillNetWeight { get; set; }

        /// <summary>
        /// Gets or sets the extended amount.
        /// </summary>
        /// <value>The extended amount.</value>
        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        /// <summary>
        /// Gets or sets the unit of measure (text value).
        /// </summary>
        /// <value>The unit of measure.</value>
        /// <remarks>This value is used to get/save newly created materials.</remarks>
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the yard contract item.
        /// </summary>
        /// <value>The yard contract item.</value>
        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        /// <summary>
        /// Gets or sets the material.
        /// </summary>
        /// <value>The material.</value>
        [DataMember(IsRequired = true)]
        public string Material { get; set; }

        /// <summary>
        /// Gets or sets the invoice unit of measure.
        /// </summary>
        /// <value>The invoice unit of measure.</value>
        [DataMember(IsRequired = true)]
        public string InvoiceUnitOfMeasure { get; set; }

        /// <summary>
        /// Gets or sets the inventory cost.
        /// </summary>
        /// <value>The inventory cost.</value>
        [DataMember(IsRequired = true)]
        public decimal InventoryCost { get; set; }

        /// <summary>
        /// Gets or sets the recovery percentage.
        /// </summary>
        /// <value>The recovery percentage.</value>
        [DataMember(IsRequired = true)]
        public decimal RecoveryPercentage { get; set; }

        /// <summary>
        /// Gets or sets the contract item information.
        /// </summary>
        /// <value>The contract item information.</value>
        [DataMember(IsRequired = true)]
        public ContractItemInformation ContractItemInformation { get; set; }

        /// <summary>
        /// Gets or sets whether or not the item was added manually.
        /// </summary>
        /// <value>The was added flag.</value>
        [DataMember]
        public bool WasAddedManually { get; set; }
    }
}
