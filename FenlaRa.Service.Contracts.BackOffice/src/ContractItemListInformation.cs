/*
 * Describes a contract line as a list row. It has the same item, unit, price and weight fields as
 * the full line contract plus ShippedWeight, but no creation date, yard or expected shipments. All
 * members are required by the data contract, and the constructor only supplies defaults for
 * instances made in code.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractItemListInformation
    {
        public ContractItemListInformation()
        {
            // Id starts empty rather than fresh, so whoever fills a list row must copy the stored
            // line's Id into it.
            Id = Guid.Empty;
            ContractHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            Price = decimal.Zero;
            ExtendedAmount = decimal.Zero;
            Sequence = 0;
            OrderWeight = decimal.Zero;
            // Weight already shipped against this line. Nothing here ties it to OrderWeight, so
            // any remaining quantity is left for the consumer to work out.
            ShippedWeight = decimal.Zero;
            RecoveryPercentage = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public int ContractItemStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ExtendedAmount { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OrderWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShippedWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RecoveryPercentage { get; set; }
    }
}
