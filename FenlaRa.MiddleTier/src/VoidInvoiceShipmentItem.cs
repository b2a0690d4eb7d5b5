/*
 * Stores one shipment item's figures against an invoice head. It holds keys for the item, invoice
 * head, shipment head and unit of measure, plus a creation date, an integer status, a description
 * and a price. It also holds gross, tare and net weights for both the total and the mill, an
 * extended amount and two unit names.
 */
namespace FenlaRa.MiddleTier
{
    using System;
    
    public partial class VoidInvoiceShipmentItem
    {
        public System.Guid Id { get; set; }
        public System.Guid ShipmentItemId { get; set; }
        public System.Guid InvoiceHeadId { get; set; }
        public System.Guid ShipmentHeadId { get; set; }
        public System.Guid UnitOfMeasureId { get; set; }
        public System.DateTime DateCreated { get; set; }
        public int ShipmentItemStatus { get; set; }
        public string Description { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Gross, tare and net are each stored on their own, and nothing here computes net from
        /// gross minus tare. The three values can therefore disagree unless the caller keeps them
        /// matched.
        /// </summary>
        public decimal TotalGrossWeight { get; set; }
        public decimal TotalTareWeight { get; set; }
        public decimal TotalNetWeight { get; set; }
        public decimal MillGrossWeight { get; set; }
        public decimal MillTareWeight { get; set; }
        public decimal MillNetWeight { get; set; }
        /// <summary>
        /// ExtendedAmount is stored as given and is not derived from Price and a weight in this
        /// class.
        /// </summary>
        public decimal ExtendedAmount { get; set; }
        /// <summary>
        /// UnitOfMeasure and InvoiceUnitOfMeasure are free text, separate from UnitOfMeasureId and
        /// its UnitsOfMeasure reference.
        /// </summary>
        public string UnitOfMeasure { get; set; }
        public string InvoiceUnitOfMeasure { get; set; }
    
        public virtual InvoiceHead InvoiceHead { get; set; }
        public virtual ShipmentHead ShipmentHead { get; set; }
        public virtual ShipmentItem ShipmentItem { get; set; }
        public virtual UnitsOfMeasure UnitsOfMeasure { get; set; }
    }
}
