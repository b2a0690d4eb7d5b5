/*
 * Carries one row of the tickets by inventory pack report as a data contract. The row holds a
 * pack's tag, gross, tare and net weights, amount and average cost, tied to a ticket number,
 * customer and yard. It also carries InventoryPackCount, InventoryGroupNetWeight and
 * InventoryGroupAverageCost. The class holds data only and derives none of these figures from the
 * others.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class TicketsByInventoryPackReportInformation
    {
        /// <summary>
        /// DataContractSerializer does not call this constructor when reading, so these defaults
        /// apply only to rows built in code.
        /// </summary>
        public TicketsByInventoryPackReportInformation()
        {
            InventoryId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
            Description = string.Empty;
            PackId = Guid.Empty;
            TagNumber = string.Empty;
            GrossWeight = 0M;
            TareWeight = 0M;
            NetWeight = 0M;
            Amount = 0M;
            AverageCost = 0M;
            // DateClosed is a non-nullable DateTime here and starts at DateHelper.Now(), so a row
            // always carries a closing date.
            DateClosed = DateHelper.Now();
            Customer = string.Empty;
            InventoryPackCount = 0;
            InventoryGroupNetWeight = 0M;
            InventoryGroupAverageCost = 0M;
            UnitOfMeasure = string.Empty;
            // PackUnitOfMeasure is kept apart from UnitOfMeasure, and nothing here converts
            // weights between the two.
            PackUnitOfMeasure = string.Empty;
            TicketNumber = 0;
        }
        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal AverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public string Customer { get; set; }
        [DataMember(IsRequired = true)]
        public int InventoryPackCount { get; set; }
        [DataMember(IsRequired = true)]
        public decimal InventoryGroupNetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal InventoryGroupAverageCost { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string PackUnitOfMeasure { get; set; }
        /// <summary>
        /// TicketNumber is a long that starts at 0 from the constructor. Every member carries
        /// IsRequired, so a message without this element fails to deserialize.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TicketNumber { get; set; }
    }
}
