using System;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Data object containing the data needed to determine peformance inside contract items.
    /// </summary>
    public class InventoryToleranceData
    {
        /// <summary>
        /// Standard constructor
        /// </summary>
        public InventoryToleranceData()
        {
            // These members carry no DataMember attributes. The item id starts as Guid.Empty and
            // the weight starts at zero.
            ContractItemId = Guid.Empty;
            GrossWeight = 0.0M;
            // InventoryId is nullable and starts as null, so a shipment item need not be tied to
            // an inventory item.
            InventoryId = null;
        }
        /// <summary>
        /// Unique id of item in the shipment
        /// </summary>
        public Guid ContractItemId { get; set; }

        /// <summary>
        /// Gross weight of item in the shipment
        /// </summary>
        public decimal GrossWeight { get; set; }

        /// <summary>
        /// Item id in the inventory
        /// </summary>
        public Guid? InventoryId { get; set; }
    }
}
