/*
 * Carries the data for one inventory tag slip as a flat data contract: the tag and who closed it
 * and when, the inventory item and its unit and pack type, the yard's contact details, and the
 * weights and quantity, with defaults set in its constructor.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class InventoryTagSlipPrintInformation
    {
        /// <summary>
        /// Defaults every string to empty and every number to zero, so an instance built in code
        /// holds no null text. DataContractSerializer does not run this constructor when it reads a
        /// message, so a received instance holds only what the payload carried.
        /// </summary>
        public InventoryTagSlipPrintInformation()
        {
            TagNumber = string.Empty;
            Operator = string.Empty;
            DateClosed = DateHelper.Now();
            InventoryName = string.Empty;
            InventoryCode = string.Empty;
            UnitOfMeasure = string.Empty;
            PackType = string.Empty;
            YardName = string.Empty;
            Address = string.Empty;
            City = string.Empty;
            State = string.Empty;
            Zip = string.Empty;
            Phone = string.Empty;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            Quantity = 0;
        }

        /// <summary>
        /// Every member is marked IsRequired, so deserialization fails if any element is absent.
        /// Members have no explicit Order, so the serializer writes them alphabetically, not in
        /// declaration order.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string TagNumber { get; set; }
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime? DateClosed { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryName { get; set; }
        [DataMember(IsRequired = true)]
        public string InventoryCode { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public string PackType { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public string Address { get; set; }
        [DataMember(IsRequired = true)]
        public string City { get; set; }
        [DataMember(IsRequired = true)]
        public string State { get; set; }
        [DataMember(IsRequired = true)]
        public string Zip { get; set; }
        [DataMember(IsRequired = true)]
        public string Phone { get; set; }
        /// <summary>
        /// Gross, tare and net weight are set independently, and nothing here computes NetWeight
        /// from the other two.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Quantity { get; set; }
    }
}
