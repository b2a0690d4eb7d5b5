/*
 * Describes one line of a packing list for the service contract. It holds the contract item and
 * header it links to, the inventory and pack it draws on, its units, price and units of measure,
 * and the yard. PackInfo holds a single pack, while PacksInInventory holds a list of the same
 * type. The constructor starts both as new, non-null objects, so callers can read PackInfo or add
 * to PacksInInventory at once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackListItemInformation
    {
        /// <summary>
        /// PackId, PackType and UnitOfMeasureId are not set here, so they keep the language
        /// defaults: Guid.Empty for the two Guids and null for PackType. The other strings start
        /// empty instead.
        /// </summary>
        public PackListItemInformation()
        {
            Id = Guid.NewGuid();
            ContractItemId = Guid.Empty;
            // PackListHeadId starts as Guid.Empty, so nothing here ties a new row to any header
            // until the code building the row assigns it.
            PackListHeadId = Guid.Empty;
            Units = 0;
            InventoryId = Guid.Empty;
            InventoryDescription = string.Empty;

            PackInfo = new PackListPackInformation();
            PacksInInventory = new List<PackListPackInformation>();
            Price = decimal.Zero;
            PriceUom = string.Empty;
            UnitOfMeasure = string.Empty;

            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PackListHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        [DataMember(IsRequired = true)]
        public int Units { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string PackType { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListPackInformation> PacksInInventory { get; set; }

        [DataMember(IsRequired = true)]
        public PackListPackInformation PackInfo { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string PriceUom { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
