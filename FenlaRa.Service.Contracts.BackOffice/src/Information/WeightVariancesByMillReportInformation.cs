/*
 * One report row comparing a shipment's shipped weight with the weight a mill recorded. It holds
 * shipment and customer details, the ship date, the mill ticket, the inventory item, the two
 * weights, their unit and the yard.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class WeightVariancesByMillReportInformation
    {
        public WeightVariancesByMillReportInformation()
        {
            ShipmentHeadId = Guid.Empty;
            ShipmentNumber = 0;
            ShipToId = Guid.Empty;
            ShipToCustomerNumber = string.Empty;
            ShipToCompany = string.Empty;
            // DateShipped is nullable, yet it starts with a value from DateHelper.Now(), so a
            // default row never has it null.
            DateShipped = DateHelper.Now();
            ShipmentDescription = string.Empty;
            MillTicket = string.Empty;
            InventoryId = Guid.Empty;
            InventoryCode = string.Empty;
            PrintDescription = string.Empty;
            // Both weights are stored as given, and no variance is computed here. For a ShipWeight
            // of 20000 and a MillWeight of 19850, the consumer must work out the 150 difference.
            ShipWeight = Decimal.Zero;
            MillWeight = Decimal.Zero;
            // UnitofMeasureId and UnitOfMeasure hold the unit's Id and its text separately, and
            // nothing keeps them in step.
            UnitofMeasureId = Guid.Empty;
            UnitOfMeasure = string.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid ShipmentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ShipToId { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipToCompany { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public string ShipmentDescription { get; set; }

        [DataMember(IsRequired = true)]
        public string MillTicket { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public decimal ShipWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal MillWeight { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitofMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

        /// <summary>
        /// The constructor does not set ContainerNumber, so unlike the other strings it starts
        /// null.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ContainerNumber { get; set; }
    }
}
