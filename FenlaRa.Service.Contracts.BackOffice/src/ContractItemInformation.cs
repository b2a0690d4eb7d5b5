/*
 * Carries one contract line as a WCF data contract: the contract head it belongs to, the inventory
 * item and unit of measure, price and extended amount, order weight, yard, recovery percentage and
 * expected shipment count. Every member is marked required, so DataContractSerializer rejects a
 * message that leaves any of them out. That serializer does not run constructors when it reads a
 * message, so the defaults below apply only to instances built in code.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class ContractItemInformation
    {
        public ContractItemInformation()
        {
            // A new line gets its own fresh Id at once, unlike the list and notes contracts, which
            // start at Guid.Empty. A deserialized instance keeps the Id it was sent.
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasureId = Guid.Empty;
            ContractItemStatus = 0;
            UnitOfMeasure = string.Empty;
            Description = string.Empty;
            Price = decimal.Zero;
            ExtendedAmount = decimal.Zero;
            DateCreated = DateHelper.Now();
            Sequence = 0;
            OrderWeight = decimal.Zero;
            YardId = Guid.Empty;
            // Null means no expected shipment count is given. The member stays valid as required
            // because a null is written out as an explicit nil element.
            ExpectedShipments = null;
            RecoveryPercentage = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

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
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        [DataMember(IsRequired = true)]
        public decimal OrderWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public decimal RecoveryPercentage { get; set; }

        [DataMember(IsRequired = true)]
        public int? ExpectedShipments { get; set; }
    }
}
