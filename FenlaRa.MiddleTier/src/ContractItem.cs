/*
 * One line of a contract: the inventory item, its sequence, status, description, unit, price,
 * extended amount, order weight, recovery percentage and optional expected shipment count. Its
 * shipment items start as an empty set.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    using System.Collections.Generic;
    
    public partial class ContractItem
    {
        public ContractItem()
        {
            this.ShipmentItems = new HashSet<ShipmentItem>();
        }
    
        public System.Guid Id { get; set; }
        public System.Guid ContractHeadId { get; set; }
        public System.Guid InventoryId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.Guid YardId { get; set; }
        public int Sequence { get; set; }
        public int ContractItemStatus { get; set; }
        public string Description { get; set; }
        public string UnitOfMeasure { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// ExtendedAmount is stored, not computed. Nothing here ties it to Price and OrderWeight,
        /// so a change to either must also set it.
        /// </summary>
        public decimal ExtendedAmount { get; set; }
        public decimal OrderWeight { get; set; }
        public decimal RecoveryPercentage { get; set; }
        public Nullable<int> ExpectedShipments { get; set; }
        public System.DateTime DateCreated { get; set; }
    
        public virtual ContractHead ContractHead { get; set; }
        public virtual Inventory Inventory { get; set; }
        public virtual ICollection<ShipmentItem> ShipmentItems { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
