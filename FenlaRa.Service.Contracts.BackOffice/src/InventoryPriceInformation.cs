namespace FenlaRa.Service.Contracts.BackOffice
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The data used to represent the inventory price report row and data contract.
    /// </summary>
    [DataContract]
    public class InventoryPriceInformation
    {
        /// <summary>
        /// Constructs the class.
        /// </summary>
        public InventoryPriceInformation()
        {
            // The row starts with an empty inventory id and empty strings.
            this.InventoryId = Guid.Empty;
            this.InventoryCode = string.Empty;
            this.PrintDescription = string.Empty;
            // Both prices start at zero with empty unit strings. A zero price with no unit reads
            // as "not priced".
            this.Price = 0m;
            this.PriceUnitOfMeasure = string.Empty;
            this.MinPrice = 0m;
            this.MinPriceUnitOfMeasure = string.Empty;
            // Guid.Empty and an empty name mean the row is tied to no yard.
            this.YardId = Guid.Empty;
            this.YardName = string.Empty;
        }

        /// <summary>
        /// The Id associated to an inventory item.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        /// <summary>
        /// The code that represents an inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        /// <summary>
        /// The description of the inventory.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        /// <summary>
        /// The inventory price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// The inventory price unit of measure.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string PriceUnitOfMeasure { get; set; }

        /// <summary>
        /// The inventory minimum price.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal MinPrice { get; set; }

        /// <summary>
        /// The inventory minimum price unit of measure.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MinPriceUnitOfMeasure { get; set; }

        /// <summary>
        /// The yard Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The yard name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
