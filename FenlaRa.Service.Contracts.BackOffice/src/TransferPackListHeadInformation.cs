/*
 * Describes a transfer pack list sent over WCF: a head record with number, seal number, status and
 * creation details, linked to a sent-transfer head and holding a list of item records. Each item
 * ties inventory, a pack, a price and a unit of measure back to its head and to a sent item. A
 * derived head class adds an internal transfer number, and all members are required when a message
 * is deserialized.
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
    public class TransferPackListHeadInformation
    {
        public TransferPackListHeadInformation()
        {
            // Each head built in code gets a fresh, non-empty Id, while every link field starts at
            // Guid.Empty until the caller sets it.
            Id = Guid.NewGuid();
            TransferSentHeadId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            PackListNumber = 0;
            DateCreated = DateHelper.Now();
            SealNumber = string.Empty;
            // New heads start in the Held status.
            PackListStatus = PackListStatus.Held;
            // Items starts as an empty list rather than null, so items can be added straight away
            // to a constructed head.
            Items = new List<TransferPackListItemInformation>();
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public Int64 PackListNumber { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime DateCreated { get; set; }

        [DataMember(IsRequired = true)]
        public string SealNumber { get; set; }

        [DataMember(IsRequired = true)]
        public PackListStatus PackListStatus { get; set; }

        [DataMember(IsRequired = true)]
        public List<TransferPackListItemInformation> Items { get; set; }
    }

    [DataContract]
    public class TransferPackListItemInformation
    {
        public TransferPackListItemInformation()
        {
            // As on the head, a constructed item gets its own new Id, while all of its link fields
            // start at Guid.Empty.
            Id = Guid.NewGuid();
            InventoryId = Guid.Empty;
            TransferSentItemId = Guid.Empty;
            TransferPackListHeadId = Guid.Empty;
            PackId = Guid.Empty;
            InventoryDescription = string.Empty;
            // PackInfo and PacksInInventory are created up front, so a constructed item never
            // holds null for either one; PackInfo is a single pack, while PacksInInventory is a
            // list of them.
            PackInfo = new PackListPackInformation();
            PacksInInventory = new List<PackListPackInformation>();
            Price = 0m;
            PriceUom = string.Empty;
            UnitOfMeasure = string.Empty;
            UnitOfMeasureId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Links the item back to its head's Id. Adding an item to a head's Items list does not
        /// fill this in, so it must be set on each item separately.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid TransferPackListHeadId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid InventoryId { get; set; }

        [DataMember(IsRequired = true)]
        public string InventoryDescription { get; set; }

        [DataMember(IsRequired = true)]
        public PackListPackInformation PackInfo { get; set; }

        [DataMember(IsRequired = true)]
        public List<PackListPackInformation> PacksInInventory { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Price { get; set; }

        [DataMember(IsRequired = true)]
        public string PriceUom { get; set; }

        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }

        [DataMember(IsRequired = true)]
        public Guid TransferSentItemId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }
    }

    /// <summary>
    /// Both classes carry DataContract, so the serialized form holds every base member plus
    /// InternalTransferNumber. The base constructor runs first and supplies the new Id, the Held
    /// status and the empty Items list, so this constructor only defaults the added field.
    /// </summary>
    [DataContract]
    public class TransferPackListHeadWithSentHeadInformation : TransferPackListHeadInformation
    {
        public TransferPackListHeadWithSentHeadInformation()
        {
            InternalTransferNumber = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string InternalTransferNumber { get; set; }
    }
    #endregion
}
