/*
 * One line of a ShipmentHead, drawn from a ContractItem, with its unit of measure, price, total
 * and mill weights, extended amount, recovery percentage and status; it can be linked to inventory
 * adjustments and void invoice records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenlaRa.MiddleTier
{
    public class ShipmentItem
    {
        public ShipmentItem()
        {
            // Both collections start empty, so adjustments and void records can be added to a new
            // item directly.
            this.InventoryAdjustments = new HashSet<InventoryAdjustment>();
            this.VoidInvoiceShipmentItems = new HashSet<VoidInvoiceShipmentItem>();
        }

        public System.Guid Id { get; set; }
        public System.Guid ShipmentHeadId { get; set; }
        public System.Guid ContractItemId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public int ShipmentItemStatus { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        public decimal TotalGrossWeight { get; set; }
        public decimal TotalTareWeight { get; set; }
        public decimal TotalNetWeight { get; set; }
        public decimal MillGrossWeight { get; set; }
        public decimal MillTareWeight { get; set; }
        public decimal MillNetWeight { get; set; }
        /// <summary>
        /// ExtendedAmount is stored as set and not computed here from Price and a weight, so
        /// changing Price leaves it as it was.
        /// </summary>
        public decimal ExtendedAmount { get; set; }
        public string UnitOfMeasure { get; set; }
        public string InvoiceUnitOfMeasure { get; set; }
        public decimal RecoveryPercentage { get; set; }
        public bool WasAddedManually { get; set; }
    
        public virtual ContractItem ContractItem { get; set; }
        public virtual ICollection<InventoryAdjustment> InventoryAdjustments { get; set; }
        public virtual ShipmentHead ShipmentHead { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
        public virtual ICollection<VoidInvoiceShipmentItem> VoidInvoiceShipmentItems { get; set; }
    }
}
