/*
 * Describes a received transfer sent over WCF: a head record for one delivery to a yard, with the
 * accepting user, the weights, an integer status and shipment type, lock details and a list of
 * received items. Each item has its own inventory, weights, price and status, plus links back to
 * the head and to a sent item. Both classes fill in blank defaults and a fresh Id when built in
 * code, and all members are required when a message is deserialized.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.MiddleTier;
using FenlaRa.GeneralLedger.Objects;

namespace FenlaRa.Service.Contracts.BackOffice
{
    #region Data Contracts

    [DataContract]
    public class TransferReceivedHeadInformation
    {
        public TransferReceivedHeadInformation()
        {
            // Id is new for each constructed instance; TransferSentHeadId, YardId and
            // AcceptedByUserId start at Guid.Empty until the caller sets them.
            Id = Guid.NewGuid();
            TransferSentHeadId = Guid.Empty;
            YardId = Guid.Empty;
            AcceptedByUserId = Guid.Empty;
            DateDelivered = DateHelper.Now();
            // Gross, tare and net weights all start at zero and are stored independently; nothing
            // in this class derives NetWeight from the other two, so an update to one leaves the
            // others unchanged.
            GrossWeight = 0m;
            TareWeight = 0m;
            NetWeight = 0m;
            UnitOfMeasure = string.Empty;
            // Status and shipment type are plain ints that start at 0; the class places no limit
            // on which values they take.
            TransferReceivedStatus = 0;
            ShipmentType = 0;
            Items = new List<TransferReceivedItemInformation>();
            TransferNumber = 0;
            // All three lock fields start null, so a freshly built head carries no lock owner,
            // time or workstation.
            LockedByUserId = null;
            LockedOn = null;
            LockedWorkstation = null;
            InternalTransferNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid AcceptedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateDelivered { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        /// <summary>
        /// ScaleUnitOfMeasureId and ScaleUnitOfMeasure are the only head members the constructor
        /// leaves untouched, so both are null on a new head but still appear, as nil, in the
        /// serialized message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ScaleUnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public int TransferReceivedStatus { get; set; }

        [DataMember(IsRequired = true)]
        public List<TransferReceivedItemInformation> Items { get; set; }

        [DataMember(IsRequired = true)]
        public int ShipmentType { get; set; }

        // Helper properties
        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? LockedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? LockedOn { get; set; }

        [DataMember(IsRequired = true)]
        public string LockedWorkstation { get; set; }

        [DataMember(IsRequired = true)]
        public string InternalTransferNumber { get; set; }
    }

    [DataContract]
    public class TransferReceivedItemInformation
    {
        public TransferReceivedItemInformation()
        {
            // Each item built in code gets a fresh Id; TransferReceivedHeadId and
            // TransferSentItemId start empty and are not filled in from a head when the item is
            // added to its Items list.
            Id = Guid.NewGuid();
            TransferReceivedHeadId = Guid.Empty;
            TransferSentItemId = Guid.Empty;
            TransferNumber = 0;
            InventoryId = Guid.Empty;
            UnitOfMeasureId = Guid.Empty;
            DateCreated = DateHelper.Now();
            Price = 0m;
            GrossWeight = 0m;
            TareWeight = 0m;
            NetWeight = 0m;
            UnitOfMeasure = string.Empty;
            ItemStatus = 0;
            Description = string.Empty;
            // PackId starts null, unlike the non-nullable PackId on pack-list items, so a received
            // item can be recorded with no pack set.
            PackId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferReceivedHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }

        /// <summary>
        /// As on the head, the scale unit-of-measure fields are not set by the constructor and stay
        /// null until assigned.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid? ScaleUnitOfMeasureId { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public decimal GrossWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal TareWeight { get; set; }

        [DataMember(IsRequired = true)]
        public decimal NetWeight { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnitOfMeasure { get; set; }

        /// <summary>
        /// The item keeps its own TransferNumber, starting at 0; nothing here keeps it in step with
        /// the head's TransferNumber.
        /// </summary>
        [DataMember(IsRequired = true)]
        public long TransferNumber { get; set; }

        [DataMember(IsRequired = true)]
        public int ItemStatus { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? PackId { get; set; }
    }
    #endregion
}
