/*
 * One line of a pack list, linking a contract item and an inventory record to a unit count, a
 * price and units of measure. PackInfo holds one pack and PacksInInventory holds a list of packs,
 * both created empty by the constructor.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class PackListItemDataModel : ViewModelLite
    {
        public PackListItemDataModel()
        {
            Id = Guid.NewGuid();
            ContractItemId = Guid.Empty;
            PackListHeadId = Guid.Empty;
            Units = 0;
            InventoryId = Guid.Empty;
            InventoryDescription = string.Empty;
            PackInfo = new PackListPackModel();
            PacksInInventory = new List<PackListPackModel>();
        }

        public Guid ContractItemId { get; set; }
        public Guid Id { get; set; }
        public string InventoryDescription { get; set; }
        public Guid InventoryId { get; set; }
        /// <summary>
        /// The constructor leaves this at its default Guid.Empty; PackType, PriceUom and
        /// UnitOfMeasure likewise start as null.
        /// </summary>
        public Guid PackId { get; set; }
        public PackListPackModel PackInfo { get; set; }
        public Guid PackListHeadId { get; set; }
        public List<PackListPackModel> PacksInInventory { get; set; }
        public string PackType { get; set; }
        public decimal Price { get; set; }
        public string PriceUom { get; set; }
        public string UnitOfMeasure { get; set; }

        public Guid UnitOfMeasureId { get; set; }
        public int Units { get; set; }
    }
}
