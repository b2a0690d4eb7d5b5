/*
 * Carries one packing list header across the service boundary as a data contract. It holds the
 * header's identity, the contract and user it belongs to, its status, seal and unit count, its
 * item rows, and optional shipment, invoice and lock details. The constructor gives each new
 * instance a fresh Id and fills the rest with empty, zero or null values. DataContractSerializer
 * does not run this constructor when it rebuilds an instance from a message, so those defaults
 * hold only for objects created in code.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class PackListHeadInformation
    {
        /// <summary>
        /// ShipmentHeadId and InvoiceHeadId are not assigned here, but because they are nullable
        /// they start null, like the other shipment, invoice and lock fields.
        /// </summary>
        public PackListHeadInformation()
        {
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            PackListNumber = 0;
            DateCreated = DateHelper.Now();
            SealNumber = string.Empty;
            Units = 0;
            // The enum is qualified with its namespace because the property PackListStatus hides
            // the type name inside this class. The status travels as its int value, so a new
            // header starts with the int of Held.
            PackListStatus = (int) BackOffice.PackListStatus.Held;
            Items = new List<PackListItemInformation>();
            ShipmentNumber = null;
            DateShipped = null;
            InvoiceDate = null;
            InvoiceNumber = null;
            LockedByUserId = null;
            LockedWorkstation = null;
            LockedOn = null;
        }

        /// <summary>
        /// Every member is marked IsRequired, so deserializing a message that leaves out any of
        /// them throws instead of falling back to a default.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid ContractHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public long PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int PackListStatus { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListItemInformation> Items { get; set; }

        [DataMember(IsRequired = true)]
        public int Units { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? ShipmentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public long? ShipmentNumber { get; set; }

        [DataMember(IsRequired = true)]
        public long? InvoiceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? DateShipped { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? InvoiceDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? InvoiceHeadId { get; set; }

        /// <summary>
        /// The constructor sets LockedByUserId, LockedOn and LockedWorkstation to null together, so
        /// a new header carries no lock details.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }
    }
}
