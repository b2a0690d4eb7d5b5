/*
 * Holds a flat packing list summary row: its number, contract, shipment, creation date and seal,
 * with a unit count and gross, tare and net weights. It has the same header fields as
 * PackingListDetailedListInformation but no items, inventory, pack type or contract object. The
 * constructor starts the Guids at Guid.Empty, the numbers at zero and the seal as an empty string.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackingListListInformation
    {
        public PackingListListInformation()
        {
            PackListNumber = 0;
            ContractId = Guid.Empty;
            ShipmentNumber = 0;
            DateCreated = DateHelper.Now();
            SealNumber = string.Empty;
            Id = Guid.Empty;
            Units = 0;
            GrossWeight = decimal.Zero;
            TareWeight = decimal.Zero;
            NetWeight = decimal.Zero;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int Units { get; set; }

        /// <summary>
        /// The three weights are separate values; the constructor zeroes each, and nothing in this
        /// class derives one from the others.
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
        public long ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }
    }
}
