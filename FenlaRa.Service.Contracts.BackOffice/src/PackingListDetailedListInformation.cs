/*
 * Carries a packing list for detailed listing. It combines the header values (number, contract,
 * shipment, creation date, seal) with an inventory and pack summary carrying gross, tare and net
 * weights. It also holds the full item rows and a contract summary object. The constructor starts
 * the item list and the contract summary as new empty objects, so neither is null on an instance
 * built in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackingListDetailedListInformation
    {
        /// <summary>
        /// InventoryId and InventoryDescription are not set here, so they start as Guid.Empty and
        /// null. Id starts as Guid.Empty rather than a new Guid. ShipmentNumber is a plain long
        /// that starts at 0 instead of null.
        /// </summary>
        public PackingListDetailedListInformation()
        {
            PackListNumber = 0;
            ContractId = Guid.Empty;
            ContractInfo = new ContractListInformation();
            ShipmentNumber = 0;
            DateCreated = DateHelper.Now();
            SealNumber = string.Empty;
            Items = new List<PackListItemInformation>();
            Id = Guid.Empty;
            Units = 0;
            PackType = string.Empty;
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public int Units { get; set; }

        [DataMember(IsRequired = true)]
        public string PackType { get; set; }

        /// <summary>
        /// GrossWeight, TareWeight and NetWeight are each zeroed on their own. Nothing in this
        /// class derives NetWeight from the other two, so any relation between them comes from
        /// whoever fills the object.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractId { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListItemInformation> Items { get; set; }

        [DataMember(IsRequired = true)]
        public ContractListInformation ContractInfo { get; set; }

        [DataMember(IsRequired = true)]
        public long ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
    }
}
